/*
 * Tracks a cricket ball's screen position and contacts to decide the outcome of a delivery. While
 * the ball is held, LateUpdate measures its velocity from how far it moves each frame, and
 * ReleaseBall turns that into the launch velocity of a new Rigidbody2D. After release, the
 * collision handlers count ground bounces before and after a bat hit and flag stumps contact.
 * LateUpdate reads those counters when the ball leaves the screen, is caught or stops, and reports
 * runs, wides, outs or a dead ball to GameController. Once GameController reports the ball out of
 * bounds or a wicket, the screen-edge checks stop.
 */
using UnityEngine;

public class Ball2D : MonoBehaviour
{

	/// <summary>
	/// Velocity measured in LateUpdate as position change divided by frame time. ReleaseBall uses
	/// it as the launch velocity, and CalculateSideScore reads its vertical sign.
	/// </summary>
	public Vector2 currentSpeed;

	/// <summary>
	/// Holds the last frame's deltaTime. It is set at the start of LateUpdate and used for the
	/// slow-ball countdown and the time-scale ramp.
	/// </summary>
	protected float t=0.01f;
	[HideInInspector]
	protected float hasHitBatTime;
	[HideInInspector]
	public bool hasHitBat=false;
	public bool hasHitGroundSinceBat=false;
	public int groundBouncesBeforeBat=0;
	/// <summary>
	/// Ground contacts since the bat hit. While it is 0, a clearance over the top scores 6 and a
	/// catch counts as out.
	/// </summary>
	public int grounBouncesAfterBat=0;
	public bool hasHitStumps=false;
	/// <summary>
	/// Null until ReleaseBall adds it, and destroyed when the ball is caught.
	/// </summary>
	Rigidbody2D rigidbody;
	public float mass=0.1f;
	public float ballExtraCatchSize=0.25f;
	/// <summary>
	/// Speed below which a ball on or under groundHeight counts as stopped; see the countdown in
	/// LateUpdate.
	/// </summary>
	public float slowSpeedTreshold=0.7f;
	protected float slowBallTime;
	
	public float groundHeight=-0.5f;
	public float drag=0.05f;
		
	protected Vector3 lastPosition;

	public bool lastBounceBat=false;
	public bool lastBounceGround=false;
	/// <summary>
	/// Accumulates fixed-step time of continuous ground contact, and each 0.1 s of it is counted as
	/// one more bounce.
	/// </summary>
	protected float rollingCounter=0;
	public SoundHolder soundHolder;
	public SoundHolderBall soundHolderBall;
	/// <summary>
	/// Time of the last bat-hit dust. Both bat and ground dust wait until 0.2 s after it.
	/// </summary>
	protected float lastDustTime;
	public TrailRenderer fireBallTrail;
	void Awake()
	{
		// The trail starts hidden. SetTrailOn shows it and a bat hit hides it again.
		fireBallTrail.enabled=false;
	}
			void LateUpdate ()
	{
		t=Time.deltaTime;
		// Example: moving 0.2 units right in a 0.02 s frame gives an x speed of 10. The speed is
		// measured from the transform, so it works while the ball is parented and moved by
		// something else, before it has a rigidbody.
		currentSpeed=new Vector2((transform.position.x-lastPosition.x)/t,(transform.position.y-lastPosition.y)/t);


		lastPosition=transform.position;
		
		Vector3 screenPos;
		// The screen-edge checks run only while the delivery is still live. Once out of bounds or
		// a wicket is recorded, nothing further is scored here.
		if(!GameController.BallIsAlreadyOutOfBounds() && !GameController.IsBowledOrCaughtOutAlready()){
			screenPos=Camera.main.WorldToScreenPoint (transform.position);

			// Below 60% of screen height, side exits use the ground-level scoring; above it, they
			// use the higher scoring that can give a six.
			if(screenPos.y<Screen.height*0.6f)
			{

				// The ball is 2% past the right edge. IsReversed decides which side is the wrong
				// way: an unhit ball leaving on that side is a wide, and a wide is only added
				// once.
				if(screenPos.x>Screen.width*1.02f)
				{
					if(GameController.IsReversed() && !hasHitBat)
						{
						if(!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
						}
							GameController.BallOutOfBounds();
						}
					else

					{
						
						CalculateLowerSideScore();



					}

				}
				else if(screenPos.x<-Screen.width*0.02f)
				{

					// Mirror of the right-edge case for the unreversed layout.
					if(!GameController.IsReversed() && !hasHitBat)
					{
						Debug.Log (" Out the wrong way !");
						if(!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
						}
						GameController.BallOutOfBounds();
					}
					else
					{

						CalculateLowerSideScore();

					}




				}
				
			}
			else
			{
				
				
				if(screenPos.x>Screen.width*1.02f)
				{

					if(GameController.IsReversed() && !hasHitBat)
					{
						if(!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
						}
						GameController.BallOutOfBounds();
					}
					else
					{
						CalculateSideScore();
					}
				}
				else if(screenPos.x<-Screen.width*0.02f)
				{
					
					if(!GameController.IsReversed() && !hasHitBat)
					{

						Debug.Log (" Out the wrong way !");
						if(!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
							Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed,0.15f);
						}
						GameController.BallOutOfBounds();
					}
					else
					{
						CalculateSideScore();
					}
				}
				else if((screenPos.y>Screen.height*1.06f && transform.parent==null && (hasHitBat || rigidbody.velocity.y>5.5f)) || screenPos.y>Screen.height*1.33f)
				{
					
					// Top exit: this branch fires when the ball is 6% past the top edge after
					// release and either has been hit or is rising faster than 5.5, or
					// unconditionally once it is 33% past the top.
					Debug.Log (" rigidbody.velocity.y "+rigidbody.velocity.y);
					if(hasHitBat )
					{
						
						// No bounce after the bat means the ball cleared the boundary in the air.
						// clapping[4+Random.Range(0,2)] picks entry 4 or 5, since the int overload
						// excludes the upper bound.
						if(grounBouncesAfterBat==0)
						{
							
							GameController.ScorePoints(6);
							
							Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4+Random.Range(0,2)],0.5f);
							ResultText.ShowResult("6");
							
						}
						else
						{
							
							GameController.ScorePoints(4);
							
							Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2+Random.Range(0,2)],0.4f);
							ResultText.ShowResult("4");
							
						}
					}
					else
					{
						// An unhit ball going over the top is treated as a wide.
						if(!GameController.IsAlreadyWide())
						{
							
							GameController.Wide();
							ResultText.ShowResult("WIDE");
							
							Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed,0.15f);
						}
						
						
						
						
					}
					
					GameController.BallOutOfBounds();
					// Moves the ball 100 units up, further off screen.
					transform.position+=Vector3.up*100;
					
					
					
				}

			}


		}

		if(hasHitBat){	
			// Catcher.TryCatch is given the ball and an extra catch margin of ballExtraCatchSize.
			if(Catcher.TryCatch(transform,ballExtraCatchSize))
			{
				
				// Disabling the component stops LateUpdate, so this ball is not scored again.
				enabled=false;
				Debug.Log ("CAATCHEER! ");
				// A catch after any bounce is not out; the delivery just ends.
				if(grounBouncesAfterBat<=0)
				{
					Debug.Log ("OUT! ");
					GameController.CaughtOut();
					
					Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4+Random.Range(0,2)],0.8f);
					ResultText.ShowResult("OUT");
				}
				else
				{
					GameController.BallOutOfBounds();
				}
				
				if(rigidbody!=null)
				{
					Destroy(rigidbody);//Can't use remove component because it is a special type of component
				}
				
			}
			// The ball ends once it has been slower than slowSpeedTreshold, on or below
			// groundHeight, for 0.4 s in a row. Each such frame subtracts t and any other frame
			// resets the timer; at 60 fps that is about 24 frames.
			if(!GameController.BallIsAlreadyOutOfBounds() && currentSpeed.magnitude<slowSpeedTreshold && transform.position.y<=groundHeight)
			{
				slowBallTime-=t;
				if(slowBallTime<=0)
				{
					GameController.BallOutOfBounds();
					
				}					
			}
			else
			{
				slowBallTime=0.4f;
			}
		}
		
		/*Used to change the speed of time if the ball has hit the bat and is travelling at a slower speed*/ 
		if(Time.timeScale<1 && hasHitBat)
		{
			
			// Ramps the time scale back towards 1 by adding the frame's deltaTime, which is itself
			// scaled, and clamps it at 1.
			Time.timeScale+=t;
			
			if (Time.timeScale>=1f) 
			{
				Time.timeScale=1;
				
			}
			Debug.Log (" ball 2d");
			// Keeps the physics step at 0.005 s of real time. For example, at time scale 0.5 the
			// fixed step is 0.0025 s of game time.
			Time.fixedDeltaTime=0.005f*Time.timeScale;
		}
	}


	/// <summary>
	/// Scoring for a ball leaving a side edge low on the screen. After a bat hit, 0 or 1 ground
	/// bounces give 4, 2 or 3 give 2, and more give 1. Without a bat hit the ball is just out of
	/// bounds, whether or not it touched the stumps.
	/// </summary>
	private void CalculateLowerSideScore()
	{
		if(hasHitBat)
		{
			
			if(grounBouncesAfterBat<=1)
			{
				
				GameController.ScorePoints(4);
				ResultText.ShowResult("4");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2+Random.Range(0,2)],0.4f);
			}
			else if(grounBouncesAfterBat<=3)
			{
				GameController.ScorePoints(2);
				ResultText.ShowResult("DOUBLE");
				
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0+Random.Range(0,2)],0.3f);
			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0+Random.Range(0,2)],0.3f);
				
				GameController.ScorePoints(1);
				ResultText.ShowResult("SINGLE");
				
				
			}
			GameController.BallOutOfBounds();
		}
		else if (hasHitStumps) 
		{
			GameController.BallOutOfBounds();
		}
		else
		{
			GameController.BallOutOfBounds();
		}
	}
	
	/// <summary>
	/// Scoring for a ball leaving a side edge in the upper screen area. A six needs no bounce after
	/// the bat and upward measured speed. A falling ball with no bounce, or one with one bounce,
	/// gives 4, and anything more gives 1. An unhit ball is a wide only if it never bounced and no
	/// wide is recorded yet.
	/// </summary>
	private void CalculateSideScore()
	{
		if(hasHitBat)
		{
			
			
			if(grounBouncesAfterBat==0 && currentSpeed.y>0)
			{
				
				GameController.ScorePoints(6);
				ResultText.ShowResult("6");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4+Random.Range(0,2)],0.5f);
			}
			else if(grounBouncesAfterBat<=1)
			{
				GameController.ScorePoints(4);
				ResultText.ShowResult("4");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2+Random.Range(0,2)],0.3f);
			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0+Random.Range(0,2)],0.3f);
				
				GameController.ScorePoints(1);
				ResultText.ShowResult("SINGLE");
				
				
			}
			GameController.BallOutOfBounds();
		}
		else if (hasHitStumps) 
		{
			GameController.BallOutOfBounds();
		}
		else
		{
			if(groundBouncesBeforeBat<=0 && !GameController.IsAlreadyWide())
			{
				GameController.Wide();
				ResultText.ShowResult("WIDE");
				GameController.BallOutOfBounds();
			}
			else
			{
				GameController.BallOutOfBounds();
			}
		}
	}
	
	/// <summary>
	/// Hands the ball to physics. Unparenting lets the collision handlers respond, and the new body
	/// starts with currentSpeed from the last LateUpdate, plus spinAmount as angular velocity.
	/// </summary>
	public void ReleaseBall(float spinAmount)
	{
		
		transform.parent=null;
		rigidbody=gameObject.AddComponent<Rigidbody2D>();
		
		
		rigidbody.velocity=new Vector2(currentSpeed.x, currentSpeed.y)*1;
		
		rigidbody.angularVelocity=spinAmount;
		
		rigidbody.mass=mass;	//This if fine for 2d games
		rigidbody.interpolation=RigidbodyInterpolation2D.Interpolate;
		
		rigidbody.drag=drag;
		
	}



	/// <summary>
	/// Collisions only count once the ball is released, that is, unparented. Bat, ground and stumps
	/// contacts are each checked independently.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{

		if(transform.parent==null)
		{
		
			if(collision.gameObject.CompareTag("Bat"))
			{


				hasHitBatTime=Time.time;
				// Setting hasHitBat switches ground counting to grounBouncesAfterBat and starts
				// the catch, slow-ball and time-scale checks in LateUpdate. CancelWide drops a
				// wide recorded earlier in the delivery.
				hasHitBat=true;		
				lastBounceGround=false;
				lastBounceBat=true;
				GameController.CancelWide();
				float soundVolumeMagnitude=collision.relativeVelocity.magnitude;


				Vector3 collisionPoint=new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y,transform.position.z);


		
		 		// Dust count scales with impact speed, clamped to 3 to 20. A relative speed of 40
		 		// gives 8 particles, while a speed of 10 gives 2, which is raised to 3.
		 		if(Time.time-lastDustTime>0.2f){
		  
		   			DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(soundVolumeMagnitude*0.2f,3,20),soundVolumeMagnitude*0.34f, -collision.relativeVelocity*0.34f);
		  		 }

				lastDustTime=Time.time;

				InterfaceCameraShake.Shake(soundVolumeMagnitude*0.1f,1,1,1);

				// There are four sound tiers by relative speed (above 22, above 16, above 8, and
				// the rest), so batHitSounds needs four entries. The lower three tiers add a
				// second dust burst.
				if(collision.relativeVelocity.magnitude>22)
				{

					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[3],1);
				}
				else if(collision.relativeVelocity.magnitude>16)
				{
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[2],0.8f);
		   
		    		DustEffects.CreateDust(collisionPoint, 0.05f, 10,4f,-collision.relativeVelocity*0.2f);
		    
		   
				}
				else if(collision.relativeVelocity.magnitude>8)
				{
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[1],0.5f);
			  		  DustEffects.CreateDust(collisionPoint, 0.05f, 7,3.5f,-collision.relativeVelocity*0.2f);

			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[0],0.3f);
		
			  		  DustEffects.CreateDust(collisionPoint, 0.05f, 4,3f,-collision.relativeVelocity*0.2f);
		
			}
				if(fireBallTrail.enabled)
				{


					fireBallTrail.enabled=false;
				
			}

			}
		
		if(collision.gameObject.CompareTag("Ground"))
		{
			// Before the bat, a third ground bounce makes the ball a wide unless a wide or wicket
			// is already recorded.
			if(!hasHitBat)
			{
				groundBouncesBeforeBat++;
				if(groundBouncesBeforeBat>2 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
				{
					GameController.Wide();
					ResultText.ShowResult("WIDE");
				}

				// With the trail on, the first bounce doubles horizontal speed and keeps a third
				// of the vertical: (−10, −6) becomes (−20, −1.98).
				if(fireBallTrail.enabled && groundBouncesBeforeBat<=1)
				{
				
					rigidbody.velocity=new Vector2(rigidbody.velocity.x*2,rigidbody.velocity.y*0.33f);;

				}
			}
			else
			{
				grounBouncesAfterBat++;
			}
			float soundVolumeMagnitude=collision.relativeVelocity.magnitude;


			Vector3 collisionPoint=new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y,transform.position.z);
			// Ground dust only checks the time since the last bat dust, because lastDustTime is
			// set only on bat hits. This dust is thrown upward.
			if(Time.time-lastDustTime>0.2f){
				
						DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(soundVolumeMagnitude*0.2f,3,20),soundVolumeMagnitude*0.34f, Vector3.up*0.3f*soundVolumeMagnitude);
					 }
							if(collision.relativeVelocity.magnitude>22)
							{
								
								Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[3],1);
							}
							else if(collision.relativeVelocity.magnitude>16)
							{
								Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[2],0.8f);
							}
							else if(collision.relativeVelocity.magnitude>8)
							{
								Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[1],0.5f);
							}
							else
							{
								Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[0],0.3f);
							}
						
						
		
		}
		
		if(collision.gameObject.CompareTag("Stumps"))
		{

		// Only stumps contact faster than 1 calls Stumps.HasBeenHitByBall. Any contact sets
		// hasHitStumps, which the side-exit scoring treats as a dead ball.
		if(collision.relativeVelocity.magnitude>1)
			{
				Stumps.HasBeenHitByBall();
			}
			hasHitStumps=true;
		}

		}
		
	}
	
	void OnCollisionStay2D(Collision2D collision)
	{
		
		if(collision.gameObject.CompareTag("Ground"))
		{
			// Sustained ground contact adds a bounce for every 0.1 s, so 0.35 s of rolling adds 3.
			// Before the bat, the wide limit here is more than 3, one higher than for real
			// bounces.
			rollingCounter+=Time.fixedDeltaTime;
			if(rollingCounter>0.1f)
			{
				
				rollingCounter-=0.1f;
				if(!hasHitBat)
				{
					groundBouncesBeforeBat++;
					if(groundBouncesBeforeBat>3 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
					{
						GameController.Wide();
						ResultText.ShowResult("WIDE");
					}
				}
				else
				{
					grounBouncesAfterBat++;
				}
			}
		}
		
		
	}



//////////////Same stuff but for 3D

	void OnCollisionEnter(Collision collision)
	{

		// Repeats the 2D handler for 3D collisions. The velocity change on the first trail bounce
		// still goes to the Rigidbody2D field.
		if(transform.parent==null)
			{
	
		if(collision.gameObject.CompareTag("Bat"))
		{
			
			
			hasHitBatTime=Time.time;
			hasHitBat=true;		
			lastBounceGround=false;
			lastBounceBat=true;
			GameController.CancelWide();
				float soundVolumeMagnitude=collision.relativeVelocity.magnitude;
				
				
			Vector3 collisionPoint=new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y,transform.position.z);
			
			
			
			if(Time.time-lastDustTime>0.2f){
				
				DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(soundVolumeMagnitude*0.2f,3,20),soundVolumeMagnitude*0.34f, -collision.relativeVelocity*0.34f);
			}
				
				lastDustTime=Time.time;
				
				InterfaceCameraShake.Shake(soundVolumeMagnitude*0.1f,1,1,1);
				
				if(collision.relativeVelocity.magnitude>22)
				{
					
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[3],1);
				}
				else if(collision.relativeVelocity.magnitude>16)
				{
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[2],0.8f);
					
					DustEffects.CreateDust(collisionPoint, 0.05f, 10,4f,-collision.relativeVelocity*0.2f);
					
					
				}
				else if(collision.relativeVelocity.magnitude>8)
				{
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[1],0.5f);
					DustEffects.CreateDust(collisionPoint, 0.05f, 7,3.5f,-collision.relativeVelocity*0.2f);
					
				}
				else
				{
					Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[0],0.3f);
					
					DustEffects.CreateDust(collisionPoint, 0.05f, 4,3f,-collision.relativeVelocity*0.2f);
					
				}

					if(fireBallTrail.enabled)
				{
					
					
					fireBallTrail.enabled=false;
					
				}
			
		}
		if(collision.gameObject.CompareTag("Ground"))
		{
			if(!hasHitBat)
			{
				groundBouncesBeforeBat++;
				if(groundBouncesBeforeBat>2 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
				{
					GameController.Wide();
					ResultText.ShowResult("WIDE");
				}
				if(fireBallTrail.enabled && groundBouncesBeforeBat<=1)
				{
					
					rigidbody.velocity=new Vector2(rigidbody.velocity.x*2,rigidbody.velocity.y*0.33f);;
					
				}
			}
			else
			{
				grounBouncesAfterBat++;
			}
			float soundVolumeMagnitude=collision.relativeVelocity.magnitude;
			
			
			Vector3 collisionPoint=new Vector3(collision.contacts[0].point.x,collision.contacts[0].point.y,transform.position.z);
			if(Time.time-lastDustTime>0.2f){
				
				DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(soundVolumeMagnitude*0.2f,3,20),soundVolumeMagnitude*0.34f, Vector3.up*0.3f*soundVolumeMagnitude);
			}
			if(collision.relativeVelocity.magnitude>22)
			{
				
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[3],1);
			}
			else if(collision.relativeVelocity.magnitude>16)
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[2],0.8f);
			}
			else if(collision.relativeVelocity.magnitude>8)
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[1],0.5f);
			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[0],0.3f);
			}
			
			
			
		}
		
		if(collision.gameObject.CompareTag("Stumps"))
		{
			
			if(collision.relativeVelocity.magnitude>1)
			{
				Stumps.HasBeenHitByBall();
			}
			hasHitStumps=true;
		}
			}
	}
	
	/// <summary>
	/// 3D counterpart of OnCollisionStay2D, with the same 0.1 s counting.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		
		if(collision.gameObject.CompareTag("Ground"))
		{
			rollingCounter+=Time.fixedDeltaTime;
			if(rollingCounter>0.1f)
			{
				
				rollingCounter-=0.1f;
				if(!hasHitBat)
				{
					groundBouncesBeforeBat++;
					if(groundBouncesBeforeBat>3 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
					{
						GameController.Wide();
						ResultText.ShowResult("WIDE");
					}
				}
				else
				{
					grounBouncesAfterBat++;
				}
			}
		}
		
		
	}

	public void SetTrailOn()
	{
		fireBallTrail.enabled=true;
	}
	public bool HasHitBat()
	{
		return hasHitBat;
	}
	
	public float WhenLastDidHitBat()
	{
		// Time.time of the most recent bat contact, or 0 before any.
		return hasHitBatTime;
	}
}
