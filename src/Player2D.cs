/*
 * A 2D counterpart of Player built on Rigidbody2D, with the same key map, press delay and
 * PressKey, HoldKey and ReleaseKey hooks. Everything runs in Update: HoldKey is called there each
 * frame, and the upright correction is a torque scaled by the capped frame time.
 */
using UnityEngine;

public class Player2D : MonoBehaviour {
	
	public bool keyPressed;
	protected bool wasKeyPressed;
	
	protected Rigidbody2D rigidbody;
	
	protected bool hasPressedKeyDown;
	
	protected float keyPressDelay;
	
	protected float t=(1/100f);
	
	public int playerNum=-1;
	
	public bool tryStayUpright=true;
	public float uprightForce=10;
	
	public Renderer[] uniformRenderers;
	
	// Use this for initialization
	protected virtual void Start () {
		rigidbody=GetComponent<Rigidbody2D>();
		
		keyPressDelay=0.04f;
		
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		// t is the frame time capped at 0.0334 s, and it scales the upright torque.
		t=Mathf.Clamp(Time.deltaTime,0,0.0334f);
		
		RunInput();
		
		if(tryStayUpright){RunTryStayUpright();}
		
		keyPressDelay-=t;
	
	}
	
	protected virtual void RunTryStayUpright(){
		
		// Stay upright code
		float angle=transform.localEulerAngles.z;
		if(angle>180){angle-=360;}
		if(angle>0){
			rigidbody.AddTorque(-angle*uprightForce*t, ForceMode2D.Force);
		}else if(angle<0){
			rigidbody.AddTorque(-angle*uprightForce*t, ForceMode2D.Force);
		}
		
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
		
		// HoldKey also runs in the same frame as PressKey.
		if(keyPressed && hasPressedKeyDown){
			HoldKey();
		}
		
		if(wasKeyPressed && !keyPressed && hasPressedKeyDown){
			ReleaseKey();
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
					return Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.H) || Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.K) || Input.GetKey(KeyCode.L) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.L) ;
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
