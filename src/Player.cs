/*
 * Base input and balance behaviour for a physics-driven player body. Update reads the player's
 * keys into keyPressed and fires PressKey and ReleaseKey on key edges. FixedUpdate applies the
 * upright impulses and calls HoldKey while a counted press lasts. Subclasses override these three
 * hooks, and the base versions do nothing.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public bool keyPressed;
	protected bool wasKeyPressed;
	
	public Rigidbody rigidbody;
	
	protected bool hasPressedKeyDown;
	
	protected float keyPressDelay;
	
	protected float t=(1/100f);
	
	public int playerNum=-1;
	
	public bool tryStayUpright=true;
	public float uprightForce=10;
	
	public Renderer[] uniformRenderers;
	
	public float maxAngularVelocity=60;
	
	public Rigidbody[] arms;
	
	// Use this for initialization
	protected virtual void Start () {
		if(rigidbody==null){
			rigidbody=GetComponent<Rigidbody>();
		}
		// Presses that begin in the first 0.04 s do not count as fresh presses.
		keyPressDelay=0.04f;
		
		foreach (Rigidbody r in arms) {
			r.maxAngularVelocity=maxAngularVelocity;
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		t=Mathf.Clamp(Time.deltaTime,0,0.0334f);
		
		RunInput();
		
		keyPressDelay-=t;
	
	}
	
	protected virtual void FixedUpdate(){
		
		if(tryStayUpright){RunTryStayUpright();}
		
		RunInputFixedUpdate();
		
	}
	
	protected virtual void RunTryStayUpright(){
		
		// Equal and opposite impulses 3 units above and below the body's origin form a couple that
		// turns its local up toward world up.
		rigidbody.AddForceAtPosition(Vector3.up*uprightForce, rigidbody.transform.TransformPoint(Vector3.up*3),ForceMode.Impulse);
		rigidbody.AddForceAtPosition(Vector3.up*-uprightForce, rigidbody.transform.TransformPoint(Vector3.up*-3),ForceMode.Impulse);
		
	}
	
	protected virtual void RunInput(){
		
		wasKeyPressed=keyPressed;
		keyPressed=IsKeyPressed();
		
		if(!wasKeyPressed && keyPressed && keyPressDelay<=0){
			hasPressedKeyDown=true;
			PressKey();
		}else if(keyPressDelay<=-0.35f && keyPressed && !hasPressedKeyDown){
			Debug.Log(" Press key anyway "+name);
			hasPressedKeyDown=true;
			PressKey();
		}
		
		// Release fires only after a counted press. hasPressedKeyDown is never cleared, so the
		// fallback press above can fire at most once.
		if(wasKeyPressed && !keyPressed && hasPressedKeyDown){
			ReleaseKey();
		}
		
	}
	
	protected virtual void RunInputFixedUpdate(){
		
		if(keyPressed && hasPressedKeyDown){
			HoldKey();
		}
		
	}
	
	public bool GetKeyPressed(){
		return keyPressed;
	}
	
	bool IsKeyPressed(){
		
		if(playerNum>=0){
			
			switch(playerNum){
				case 0:
					return Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.F) || Input.GetKey(KeyCode.G)  || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.Z)  || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftShift);
				case 1:
					return Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.H) || Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.K) || Input.GetKey(KeyCode.L) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.L);
			}
			
		}
		
		return false;
		
	}

	protected virtual void HoldKey(){
	}
	
	protected virtual void ReleaseKey(){
	}
	
	protected virtual void PressKey(){
	}
	
	public virtual void ChangeUniform(Material uniformMaterial){
		
		foreach (Renderer r in uniformRenderers) {
			r.sharedMaterial=uniformMaterial;
		}
		
	}
	
}
