/*
 * 2D batsman on the Player2D base. A key press hops the body with a random spin, adding an extra
 * sideways push on the first press only. Holding the key keeps rotating the arm and body, and the
 * Play methods switch which held item is active.
 */
using UnityEngine;

public class Batsman2D : Player2D
{
	public float alwaysAdvanceForce=0;
	public float randomBounceTorque=2;
	public float bounceForce=10;
	public float advanceForce=-0.5f;
	protected bool firstPress=true;


	public Rigidbody2D armRigidbody;

	public float armRotateSpeed=360;
	public float bodyRotateSpeed;
	
	
	public GameObject armCricketHolder;
	public GameObject armGolfHolder;
	public GameObject armUmbrellaHolder;
	

	protected override void Start ()
	{
		


		base.Start ();
		
	}
	
	protected override void PressKey()
	{
		base.PressKey ();
		// Random torque between −randomBounceTorque and +randomBounceTorque.
		rigidbody.AddTorque(Random.value*randomBounceTorque*2-randomBounceTorque,ForceMode2D.Impulse);
		rigidbody.AddForce(new Vector2((firstPress?advanceForce*3:0)+alwaysAdvanceForce*3, bounceForce),ForceMode2D.Impulse);
		firstPress=false;
	}
	


	
	protected override void HoldKey()
	{
		base.HoldKey ();
		// Continuous forces scaled by t, unlike the impulses used by the 3D Batsman.
		armRigidbody.AddTorque(armRotateSpeed*t,ForceMode2D.Force );
		rigidbody.AddForce(new Vector2(advanceForce*t, 0),ForceMode2D.Force);
		rigidbody.AddTorque(bodyRotateSpeed*t,ForceMode2D.Force);
		
	}


	public void PlayCricket()
	{
		if(armGolfHolder!=null)
		{
			armGolfHolder.SetActive(false);	
		}
		
		if(armCricketHolder!=null)
		{
			armCricketHolder.SetActive(true);
		}
		
		if(armUmbrellaHolder!=null)
		{
			armUmbrellaHolder.SetActive(false);
		}
		
	}
	
	public void PlayGolf()
	{
		if(armGolfHolder!=null)
		{
			armGolfHolder.SetActive(true);	
		}
		
		if(armCricketHolder!=null)
		{
			armCricketHolder.SetActive(false);
		}
		
		if(armUmbrellaHolder!=null)
		{
			armUmbrellaHolder.SetActive(false);
		}
		
	}
	
	
	public void PlayInRain()
	{
		if(armGolfHolder!=null)
		{
			armGolfHolder.SetActive(false);	
		}
		
		if(armCricketHolder!=null)
		{
			armCricketHolder.SetActive(false);
		}
		
		if(armUmbrellaHolder!=null)
		{
			armUmbrellaHolder.SetActive(true);
		}
		
	}

}
