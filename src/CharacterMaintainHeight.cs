using UnityEngine;

/// <summary>
/// Pulls a body part up toward desiredHeight, harder the further below it is.
/// </summary>
public class CharacterMaintainHeight : MonoBehaviour {
	
	public float desiredHeight=-0.5f;
	public float pullUpForce=10;
	
	protected Rigidbody rigidbody;
	
	void Start () {
		rigidbody=GetComponent<Rigidbody>();
	}
	
	void FixedUpdate(){
		
		float below=desiredHeight-transform.position.y;
		if(below>0){
			rigidbody.AddForce(Vector3.up*pullUpForce*below,ForceMode.Force);
		}
		
	}
}
