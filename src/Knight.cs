/*
 * Turns a ragdoll character into a knight when it is struck, then breaks off limbs according to
 * the strike force. The first call plays applause, shows the result text and tells
 * KnightController to start the scene exit. It also slackens the body by disabling upright helpers
 * and zeroing joint springs. Each limb comes off when its joint is destroyed, and its field is
 * then nulled so later calls skip it.
 */
using UnityEngine;

public class Knight : MonoBehaviour {
	
	public bool isAKnight;
	
	public Transform head;
	public Transform arm1;
	public Transform arm2;
	public Transform leg1;
	public Transform leg2;
	
	public SoundHolder soundHolder;
	
	public void BecomeKnighted(float force){
		
		if(!isAKnight){
			
			isAKnight=true;
			
			Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4+Random.Range(0,2)],0.66f);
			
			ResultText.ShowResultVerySlow("KNIGHTED!");
			
			Debug.Log(" Knighted Force "+force);
		
			KnightController.Knighted();
			
			CharacterUpright[] cus=GetComponentsInChildren<CharacterUpright>();
			foreach(CharacterUpright cu in cus){
				cu.enabled=false;
			}
			
			ConfigurableJoint[] joints=GetComponentsInChildren<ConfigurableJoint>();
			foreach(ConfigurableJoint joint in joints){
				var j=joint.angularXDrive;
				j.positionSpring=0;j.positionDamper=0;
				joint.angularXDrive=j;
			}
			
		}
		
		// Force bands: up to 9 detaches nothing, up to 15 one head or arm, up to 26 a random mix,
		// and above that every limb still attached.
		if(force<=9){
			
		}else if(force<=15){
			
			// The head goes on a coin flip or when arm1 is already gone; otherwise arm1 goes if it
			// is still attached.
			if((Random.value>0.5f && head!=null) || (head!=null && arm1==null)){
				Decapitate();
			}else if(arm1!=null){
				DisarmArm1();
			}
			
		}else if(force<=26){
			
			// One draw decides every limb. For example, r = 0.53 gives Repeat 0.03, so the head
			// comes off, both arms stay and both legs are lost.
			float r=Random.value;
			if(head!=null && Mathf.Repeat(r,0.1f)<0.04f){
				Decapitate();
			}
			if(arm1!=null && Mathf.Repeat(r,0.1f)>0.04f){
				DisarmArm1();
			}
			if(arm2!=null && Mathf.Repeat(r,0.1f)>0.066f){
				DisarmArm2();
			}
			if(leg1!=null && r<0.7f){
				LoseLeg1();
			}
			if(leg2!=null && r>0.3f){
				LoseLeg2();
			}
			
			return;
			
		}else{
			
			if(head!=null){Decapitate();}
			if(arm1!=null){DisarmArm1();}
			if(arm2!=null){DisarmArm2();}
			if(leg1!=null){LoseLeg1();}
			if(leg2!=null){LoseLeg2();}
			
			return;
		}
		
		
	}
	
	void DisarmArm1(){
		
		Debug.Log(" Armless ");
		
		ConfigurableJoint j=arm1.GetComponent<ConfigurableJoint>();
		Destroy(j);
		
		arm1=null;
		
	}

	void DisarmArm2(){
		
		Debug.Log(" Armless ");
		
		ConfigurableJoint j=arm2.GetComponent<ConfigurableJoint>();
		Destroy(j);
		
		arm2=null;
		
	}
	
	void Decapitate(){
		
		Debug.Log(" Headless ");
		
		
		// Unparenting lets the head move as its own body before the upward impulse.
		head.transform.parent=null;
		
		ConfigurableJoint j=head.GetComponent<ConfigurableJoint>();
		Destroy(j);
		
		Rigidbody head_rigidbody=head.GetComponent<Rigidbody>();
		head_rigidbody.AddForce(transform.up*3,ForceMode.Impulse);
		
		head=null;
		
	}

	void LoseLeg1(){
		
		Debug.Log(" leg 1 ");
		
		
		leg1.transform.parent=null;
		
		ConfigurableJoint j=leg1.GetComponent<ConfigurableJoint>();
		Destroy(j);
		
		Rigidbody leg_rigidbody=leg1.GetComponent<Rigidbody>();
		leg_rigidbody.AddForce(-transform.up*2,ForceMode.Impulse);
		
		leg1=null;
		
	}

	void LoseLeg2(){
		
		Debug.Log(" leg 2 ");
		
		
		leg2.transform.parent=null;
		
		ConfigurableJoint j=leg2.GetComponent<ConfigurableJoint>();
		Destroy(j);
		
		Rigidbody leg_rigidbody=leg2.GetComponent<Rigidbody>();
		leg_rigidbody.AddForce(-transform.up*2,ForceMode.Impulse);
		
		leg2=null;
		
	}
}
