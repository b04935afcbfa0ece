/*
 * Spins a physics coin on start and, once it has settled, shows HEADS or TAILS through ResultText
 * depending on which way its forward axis points.
 */
using UnityEngine;

public class SpinCoin : MonoBehaviour {
	
	public float spinAmount=200;
	
	protected float delay=0.3f;
	
	void Start()
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		// Raises the cap on spin speed, though a velocity change of spinAmount 200 is still
		// clamped to 120 rad/s.
		rb.maxAngularVelocity =120;
		rb.AddTorque(Random.onUnitSphere * spinAmount, ForceMode.VelocityChange);
	}
	
	protected bool resultShown=false;
	void Update()
	{
			
		// L or A tosses the coin again; the next rest shows its own face.
		if(Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.A))
		{
		  resultShown = false;
		  Debug.Log(" Add force ! ");	
		  Rigidbody rb = GetComponent<Rigidbody>();
		  rb.AddTorque(Random.onUnitSphere * spinAmount * 0.3f, ForceMode.VelocityChange);
		  rb.AddForce(Vector3.up * 12 + Random.onUnitSphere * 3, ForceMode.VelocityChange);
		}
		else if(resultShown == false)	
		{
				 Rigidbody rb = GetComponent<Rigidbody>();
				 // The coin counts as settled below 0.1 linear speed and 2 angular speed; any
				 // movement restarts the 0.4 second wait.
				 if(rb.velocity.magnitude < 0.1f)
				 {
				     if(rb.angularVelocity.magnitude < 2f)
					 {
				        delay -= Time.deltaTime;
					 
				        if(delay <= 0)
					    {
					        // A forward y above 0.25 means the axis tilts more than about 14.5
					        // degrees upward; between -0.25 and 0.25 no result is shown and the
					        // checks continue.
					        if(transform.forward.y > 0.25f)
					        {
						        ResultText.ChangeText("HEADS");
						        resultShown = true;
					        }
							else if(transform.forward.y < -0.25f)
							{
						        ResultText.ChangeText("TAILS");
						        resultShown = true;
					        }
					    }
					}
					else
						delay = 0.4f;
				}
				else
					delay = 0.4f;
		}
	}
}
