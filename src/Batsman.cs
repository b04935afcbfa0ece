/*
 * Drives a physics-ragdoll batsman from one key's press, hold and release, layered on the Player
 * base whose Start and key methods run first. A press hops the body with a random spin, slackens
 * the arm joint springs and raises the forearm's target height. Holding keeps turning the arm and
 * body, and releasing restores the springs and lowers the target. The remaining methods choose
 * which held item is shown.
 */
using UnityEngine;

public class Batsman : Player
{
	public float alwaysAdvanceForce=0;
	public float randomBounceTorque=2;
	public float bounceForce=10;
	public float advanceForce=-0.5f;
	protected bool firstPress=true;
	public Vector3 advanceForceOffset;

	public Rigidbody armRigidbody;

	public float armRotateSpeed=360;
	public float bodyRotateSpeed;


	public GameObject armCricketHolder;
	public GameObject armGolfHolder;
	public GameObject armUmbrellaHolder;

	public ConfigurableJoint foreArmJoint;
	protected JointDrive foreArmJointDrive;
	public ConfigurableJoint upperArmJoint;
	protected JointDrive upperArmJointDrive;
	public CharacterMaintainHeight foreArmMaintainHeight;

	public Transform neckMesh;

	protected override void Start ()
	{
		// JointDrive is a struct, so these cached copies must be written back to angularXDrive
		// after each change, as PressKey and ReleaseKey do.
		foreArmJointDrive=foreArmJoint.angularXDrive;
		upperArmJointDrive=upperArmJoint.angularXDrive;
		base.Start ();

	}
	
	protected override void PressKey()
	{
		base.PressKey ();
		// Random spin between −randomBounceTorque and +randomBounceTorque; with 2, it ranges from
		// −2 to 2.
		rigidbody.AddTorque(new Vector3(0,0,Random.value*randomBounceTorque*2-randomBounceTorque),ForceMode.Impulse);
		// Only the first press adds advanceForce*3 sideways. The hop is applied at
		// advanceForceOffset in body space, so it also tips the body.
		rigidbody.AddForceAtPosition(new Vector3((firstPress?advanceForce*3:0)+alwaysAdvanceForce*3, bounceForce,0), rigidbody.transform.TransformPoint(advanceForceOffset),ForceMode.Impulse);
		firstPress=false;
		foreArmJointDrive.positionSpring=0;
		foreArmJoint.angularXDrive=foreArmJointDrive;
		upperArmJointDrive.positionSpring=0;
		upperArmJoint.angularXDrive=upperArmJointDrive;
		if(foreArmMaintainHeight!=null)
			foreArmMaintainHeight.desiredHeight=1.6f;
	}
	
	protected override void ReleaseKey()
	{
		
		base.ReleaseKey ();
		
		foreArmJointDrive.positionSpring=240;
		foreArmJoint.angularXDrive=foreArmJointDrive;
		upperArmJointDrive.positionSpring=150;
		upperArmJoint.angularXDrive=upperArmJointDrive;
		if(foreArmMaintainHeight!=null)
			foreArmMaintainHeight.desiredHeight=-0.5f;
	}
	

	
	protected override void HoldKey()
	{
		base.HoldKey ();
		// Impulses are scaled by t on every hold call, so the push keeps building while the key is
		// held.
		armRigidbody.AddTorque(new Vector3(0,0,armRotateSpeed*t),ForceMode.Impulse );
		rigidbody.AddForce(new Vector3(advanceForce*t, 0,0),ForceMode.Impulse);
		rigidbody.AddTorque(new Vector3(0,0, bodyRotateSpeed*t),ForceMode.Impulse);
		
	}

	
	public void PlayGiantCricket()
	{
		PlayCricket();
		if(armCricketHolder!=null)
		{
			// Stretches the holder 1.24 times and lowers it by 0.27 on each call, so repeated
			// calls compound.
			armCricketHolder.transform.localScale= new Vector3(armCricketHolder.transform.localScale.x,armCricketHolder.transform.localScale.y*1.24f,armCricketHolder.transform.localScale.z);
			armCricketHolder.transform.localPosition-=Vector3.up*0.27f;
		}
	}

	
	public void PlayCricket()
	{
		// Shows the cricket holder and hides the others. Any unassigned holder is skipped.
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
