using UnityEngine;

/// <summary>
/// Keeps a ragdoll body upright with equal and opposite pushes above and below it, as
/// Player.RunTryStayUpright does. DisableTemporarily stops the pushing for a while after a hit.
/// </summary>
public class CharacterUpright : MonoBehaviour {
	
	public float uprightForce=10;
	public float uprightOffset=3;
	public bool onlyApplyWhenGoingUpOrFacingUp=true;
	
	protected Rigidbody rigidbody;
	
	protected float disabledTime;
	
	void Start () {
		rigidbody=GetComponent<Rigidbody>();
	}
	
	public void DisableTemporarily(float seconds){
		disabledTime=seconds;
	}
	
	void FixedUpdate(){
		
		if(disabledTime>0){
			disabledTime-=Time.fixedDeltaTime;
			return;
		}
		
		if(onlyApplyWhenGoingUpOrFacingUp && rigidbody.velocity.y<=0 && transform.up.y<=0){
			return;
		}
		
		rigidbody.AddForceAtPosition(Vector3.up*uprightForce, rigidbody.transform.TransformPoint(Vector3.up*uprightOffset),ForceMode.Impulse);
		rigidbody.AddForceAtPosition(Vector3.up*-uprightForce, rigidbody.transform.TransformPoint(Vector3.up*-uprightOffset),ForceMode.Impulse);
		
	}
}
