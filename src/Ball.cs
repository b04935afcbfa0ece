/*
 * Drives a ball from being carried to free flight, and turns where it ends up into a cricket
 * outcome through GameController. While the ball is parented, FixedUpdate measures its velocity
 * from position changes, and ReleaseBall adds a Rigidbody seeded with that velocity. Collisions
 * count ground bounces before and after the bat, mark bat and stump hits, and play sound and dust
 * scaled by impact speed. Each LateUpdate maps the screen position and those counters to a wide, a
 * boundary, runs, a catch or the end of the play, then eases slowed time back to normal after a
 * bat hit.
 */
using UnityEngine;
public class Ball : MonoBehaviour
{
	public float mass = 0.1f;

	/// <summary>
	/// Extra radius passed to Catcher.TryCatch when testing for a catch.
	/// </summary>
	public float ballExtraCatchSize = 0.25f;

	/// <summary>
	/// Speed below which a batted ball on the ground starts the slowBallTime countdown.
	/// </summary>
	public float slowSpeedTreshold = 0.7f;

	/// <summary>
	/// Height at or below which the ball counts as on the ground for that countdown.
	/// </summary>
	public float groundHeight = -0.5f;

	public float drag = 0.05f;

	public float bowlerKnockVelocityThreshold = 5f;

	/// <summary>
	/// Frame delta, refreshed at the start of each LateUpdate and used by the slow-ball countdown
	/// and the time-scale ramp.
	/// </summary>
	protected float t = 0.01f;

	/// <summary>
	/// XY velocity measured by FixedUpdate from position change. It becomes the launch velocity in
	/// ReleaseBall and gives the rising check in CalculateSideScore.
	/// </summary>
	public Vector2 currentSpeed;

	protected Vector3 lastPosition;

	public bool lastBounceBat;

	public bool lastBounceGround;

	public bool hasHitBat;

	protected float hasHitBatTime;

	public bool hasHitGroundSinceBat;

	/// <summary>
	/// Ground contacts before the bat. OnCollisionStay also adds one per 0.1 s of rolling, so this
	/// exceeds the number of distinct bounces.
	/// </summary>
	public int groundBouncesBeforeBat;

	/// <summary>
	/// Ground contacts after the bat; chooses between 6, 4, 2 and 1 runs.
	/// </summary>
	public int grounBouncesAfterBat;

	public bool hasHitStumps;

	/// <summary>
	/// Created in ReleaseBall and destroyed on a catch; null while the ball is carried.
	/// </summary>
	private Rigidbody rigidbody;

	public SoundHolder soundHolder;

	public SoundHolderBall soundHolderBall;

	/// <summary>
	/// Seconds a batted ball may stay slow on the ground before the play ends; set back to 0.4
	/// whenever it moves faster or is above ground.
	/// </summary>
	protected float slowBallTime = 0.4f;

	/// <summary>
	/// Accumulated ground-contact time; each full 0.1 s counts as one more contact.
	/// </summary>
	protected float rollingCounter;

	/// <summary>
	/// Time of the last bat contact, used to space out dust bursts.
	/// </summary>
	protected float lastDustTime;

	public TrailRenderer fireBallTrail;

	private void Awake()
	{
		fireBallTrail.enabled = false;
		// The carried ball sits on the Arms layer; ReleaseBall switches it to Ball.
		gameObject.layer = LayerMask.NameToLayer("Arms");
	}

	private void LateUpdate()
	{
		t = Time.deltaTime;
		// Boundary checks stop once the ball is out of bounds or a dismissal is recorded, so an
		// outcome is reported once.
		if (!GameController.BallIsAlreadyOutOfBounds() && !GameController.IsBowledOrCaughtOutAlready())
		{
			Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
			// In the lower 60% of the screen, a sideways exit counts as a low exit scored by
			// CalculateLowerSideScore.
			if (screenPos.y < Screen.height * 0.6f)
			{
				// More than 2% past the right edge. When the game is reversed, an unbatted ball
				// leaving here is a wide; otherwise it is scored.
				if (screenPos.x > Screen.width * 1.02f)
				{
					if (GameController.IsReversed() && !hasHitBat)
					{
						if (!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
							Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
						}
						GameController.BallOutOfBounds();
					}
					else
					{
						CalculateLowerSideScore();
					}
				}
				else if (screenPos.x < -Screen.width * 0.02f)
				{
					if (!GameController.IsReversed() && !hasHitBat)
					{
						Debug.Log(" Out the wrong way !");
						if (!GameController.IsAlreadyWide())
						{
							GameController.Wide();
							ResultText.ShowResult("WIDE");
							Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
						}
						GameController.BallOutOfBounds();
					}
					else
					{
						CalculateLowerSideScore();
					}
				}
			}
			else if (screenPos.x > Screen.width * 1.02f)
			{
				if (GameController.IsReversed() && !hasHitBat)
				{
					if (!GameController.IsAlreadyWide())
					{
						GameController.Wide();
						ResultText.ShowResult("WIDE");
						Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
					}
					GameController.BallOutOfBounds();
				}
				else
				{
					CalculateSideScore();
				}
			}
			else if (screenPos.x < -Screen.width * 0.02f)
			{
				if (!GameController.IsReversed() && !hasHitBat)
				{
					Debug.Log(" Out the wrong way !");
					if (!GameController.IsAlreadyWide())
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
			else if ((screenPos.y > Screen.height * 1.06f && transform.parent == null && (hasHitBat || rigidbody.velocity.y > 12.5f)) || screenPos.y > Screen.height * 1.33f)
			{
				if (hasHitBat)
				{
					if (grounBouncesAfterBat == 0)
					{
						GameController.ScorePoints(6);
						Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4 + Random.Range(0, 2)], 0.5f);
						ResultText.ShowResult("6");
					}
					else
					{
						GameController.ScorePoints(4);
						Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2 + Random.Range(0, 2)], 0.4f);
						ResultText.ShowResult("4");
					}
				}
				else if (!GameController.IsAlreadyWide())
				{
					GameController.Wide();
					ResultText.ShowResult("WIDE");
					Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
				}
				GameController.BallOutOfBounds();
				transform.position += Vector3.up * 100f;
			}
		}
		if (hasHitBat)
		{
			// A catch disables this component, so LateUpdate stops running. It is out only if the
			// ball has not touched the ground since the bat; otherwise the play just ends.
			if (Catcher.TryCatch(transform, ballExtraCatchSize))
			{
				enabled = false;
				Debug.Log("CAATCHEER! ");
				if (grounBouncesAfterBat <= 0)
				{
					Debug.Log("OUT! ");
					GameController.CaughtOut();
					Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4 + Random.Range(0, 2)], 0.8f );
                    ResultText.ShowResult("OUT");
                    GameController.SetBackgroundRed();
				}
                else
                {
					GameController.BallOutOfBounds();
                }
				// Removing the Rigidbody stops physics moving the caught ball.
				if (rigidbody != null)
				{
					Destroy(rigidbody);
				}
			}
			// For example, a batted ball on the ground moving slower than 0.7 for 0.4 s of frames
			// in a row ends the play.
			if (!GameController.BallIsAlreadyOutOfBounds() && currentSpeed.magnitude < slowSpeedTreshold && transform.position.y <= groundHeight)
			{
				slowBallTime -= t;
				if (slowBallTime <= 0f)
				{
					GameController.BallOutOfBounds();
				}
			}
			else
			{
				slowBallTime = 0.4f;
			}
		}
		// After a bat hit, timeScale rises by the frame delta each frame until it reaches 1, and
		// the physics step stays at 0.005 s scaled by the same factor.
		if (Time.timeScale < 1f && hasHitBat)
		{
			Time.timeScale += t;
			if (Time.timeScale >= 1f)
			{
				Time.timeScale = 1f;
			}
			Time.fixedDeltaTime = 0.005f * Time.timeScale;
		}
	}

	private void FixedUpdate()
	{
		// Finite difference over one physics step; for example, moving 0.02 in x over a 0.005 s
		// step gives 4. It also runs while the ball is carried, so at release it holds the hand's
		// velocity.
		currentSpeed = new Vector2((transform.position.x - lastPosition.x) / Time.fixedDeltaTime, (transform.position.y - lastPosition.y) / Time.fixedDeltaTime);
		lastPosition = transform.position;
	}

	/// <summary>
	/// A batted ball leaving low off a side scores 4 for 0 or 1 ground bounce, 2 for 2 or 3, and 1
	/// for more. An unbatted ball just ends the play.
	/// </summary>
	private void CalculateLowerSideScore()
	{
		if (hasHitBat)
		{
			if (grounBouncesAfterBat <= 1)
			{
				GameController.ScorePoints(4);
				ResultText.ShowResult("4");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2 + Random.Range(0, 2)], 0.4f);
			}
			else if (grounBouncesAfterBat <= 3)
			{
				GameController.ScorePoints(2);
				ResultText.ShowResult("DOUBLE");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 2)], 0.3f);
			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 2)], 0.3f);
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
	/// A higher side exit scores 6 with no bounce while still rising, 4 for up to one bounce, and 1
	/// otherwise. An unbatted ball that never touched the ground is a wide.
	/// </summary>
	private void CalculateSideScore()
	{
		if (hasHitBat)
		{
			if (grounBouncesAfterBat == 0 && currentSpeed.y > 0f)
			{
				GameController.ScorePoints(6);
				ResultText.ShowResult("6");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4 + Random.Range(0, 2)], 0.5f);
			}
			else if (grounBouncesAfterBat <= 1)
			{
				GameController.ScorePoints(4);
				ResultText.ShowResult("4");
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[2 + Random.Range(0, 2)], 0.4f);
			}
			else
			{
				Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 2)], 0.3f);
				GameController.ScorePoints(1);
				ResultText.ShowResult("SINGLE");
			}
			GameController.BallOutOfBounds();
		}
		else if (hasHitStumps)
		{
			GameController.BallOutOfBounds();
		}
		else if (groundBouncesBeforeBat <= 0 && !GameController.IsAlreadyWide())
		{
			GameController.Wide();
			ResultText.ShowResult("WIDE");
			GameController.BallOutOfBounds();
			Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
		}
		else
		{
			GameController.BallOutOfBounds();
		}
	}

	/// <summary>
	/// Detaches the ball and gives it physics. Launch velocity comes from the last FixedUpdate
	/// measurement, spin is about Z, and motion stays in the XY plane.
	/// </summary>
	public void ReleaseBall(float spinAmount)
	{
		transform.parent = null;
		rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.velocity = currentSpeed;
		rigidbody.angularVelocity = new Vector3(0f, 0f, spinAmount);
		rigidbody.mass = mass;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		rigidbody.drag = drag;
		gameObject.layer = LayerMask.NameToLayer("Ball");
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Collisions are ignored while the ball is still carried.
		if (transform.parent != null)
		{
			return;
		}
        if (collision.gameObject.CompareTag("Bowler") || collision.gameObject.CompareTag("Batsman"))
        {
            float magnitude = collision.relativeVelocity.magnitude;
            if (magnitude > 4f)
            {
                // Impacts at 45 or faster get full intensity; the 0.999 factor keeps the array
                // index below its length.
                float intensity = Mathf.Clamp01(collision.relativeVelocity.magnitude / 45f) * 0.999f;
                Sound.GetInstance().PlaySoundEffectAt(soundHolderBall.bodyHitSounds[(int)(intensity * soundHolderBall.bodyHitSounds.Length)], 0.04f + intensity * 0.35f * soundHolderBall.bodyHitSoundsM, 1f + Random.value * 0.1f + 0.1f * intensity, collision.contacts[0].point);
            }
        }
        // Batsman contacts play only the body sound and change no state.
        if (collision.gameObject.CompareTag("Batsman"))
        {
            return;
        }
        if (collision.gameObject.CompareTag("Bowler"))
		{
			// After touching the bowler, the ball moves to the BallFree layer.
			gameObject.layer = LayerMask.NameToLayer("BallFree");
        }

        else if (collision.gameObject.CompareTag("Bat"))
		{
            if (!hasHitBat)
            {
                // The first bat contact moves the ball to the BallHit layer.
                gameObject.layer = LayerMask.NameToLayer("BallHit");
            }
            hasHitBatTime = Time.time;
            hasHitBat = true;
            lastBounceGround = false;
            lastBounceBat = true;
            float magnitude = collision.relativeVelocity.magnitude;
            Vector3 collisionPoint = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, transform.position.z);
            // Dust is spaced to at most one burst per 0.2 s of bat contacts, but the timer
            // restarts on every contact, including skipped ones.
            if (Time.time - lastDustTime > 0.2f)
            {
                DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(magnitude * 0.2f, 3f, 20f), magnitude * 0.34f, -collision.relativeVelocity * 0.34f);
            }
            lastDustTime = Time.time;
            InterfaceCameraShake.Shake(magnitude * 0.1f, 1f, 1f, 1f);
            // Harder hits pick louder clips; below 22, an extra fixed-size dust burst is added.
            if (magnitude > 22f)
            {
                Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[3], 1f * soundHolderBall.batHitSoundsM);
            }
            else if (magnitude > 16f)
            {
                Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[2], 0.8f * soundHolderBall.batHitSoundsM);
                DustEffects.CreateDust(collisionPoint, 0.05f, 10, 4f, -collision.relativeVelocity * 0.2f);
            }
            else if (magnitude > 8f)
            {
                Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[1], 0.5f * soundHolderBall.batHitSoundsM);
                DustEffects.CreateDust(collisionPoint, 0.05f, 7, 3.5f, -collision.relativeVelocity * 0.2f);
            }
            else
            {
                Sound.GetInstance().PlaySoundEffect(soundHolderBall.batHitSounds[0], 0.3f * soundHolderBall.batHitSoundsM);
                DustEffects.CreateDust(collisionPoint, 0.05f, 4, 3f, -collision.relativeVelocity * 0.2f);
            }
            if (fireBallTrail.enabled)
            {
                fireBallTrail.enabled = false;
            }
            if (GameController.HasInstance())
            {
                // A bat contact cancels any wide already called.
                GameController.CancelWide();
            }
            // A ball hit again after rolling is scored as if it had bounced twice.
            if (grounBouncesAfterBat > 2)
            {
                grounBouncesAfterBat = 2;
            }
        }
		if (collision.gameObject.CompareTag("Ground"))
		{
			if (!hasHitBat)
			{
				// The third ground contact before the bat calls a wide.
				groundBouncesBeforeBat++;
				if (groundBouncesBeforeBat > 2 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
				{
					GameController.Wide();
					ResultText.ShowResult("WIDE");
					Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
				}
				// With the fire trail on, the first bounce doubles horizontal speed and cuts
				// vertical speed to a third.
				if (fireBallTrail.enabled && groundBouncesBeforeBat <= 1)
				{
					rigidbody.velocity = new Vector2(rigidbody.velocity.x * 2f, rigidbody.velocity.y * 0.33f);
				}
			}
			else
			{
				grounBouncesAfterBat++;
			}
			float magnitude = collision.relativeVelocity.magnitude;
			Vector3 collisionPoint = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, transform.position.z);
			// Ground dust uses the same spacing check but does not update lastDustTime.
			if (Time.time - lastDustTime > 0.2f)
			{
				DustEffects.CreateDust(collisionPoint, 0.05f, (int)Mathf.Clamp(magnitude * 0.2f, 3f, 20f), magnitude * 0.34f, Vector3.up * 0.3f * magnitude);
			}
			// Each bounce-sound branch returns, so the Stumps check below never runs for ground
			// contacts.
			if (collision.relativeVelocity.magnitude > 22f)
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[3], 1f * soundHolderBall.ballBounceSoundsM);
				return;
			}
			if (collision.relativeVelocity.magnitude > 16f)
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[2], 0.8f * soundHolderBall.ballBounceSoundsM);
				return;
			}
			if (collision.relativeVelocity.magnitude > 8f)
			{
				Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[1], 0.5f * soundHolderBall.ballBounceSoundsM);
				return;
			}
			Sound.GetInstance().PlaySoundEffect(soundHolderBall.ballBounce[0], 0.3f * soundHolderBall.ballBounceSoundsM);
			return;
		}
		if (collision.gameObject.CompareTag("Stumps"))
		{
			// Only impacts faster than 1 notify Stumps, but any contact sets hasHitStumps.
			if (collision.relativeVelocity.magnitude > 1f)
			{
				Stumps.HasBeenHitByBall();
			}
			hasHitStumps = true;
		}
	}

	private void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.CompareTag("Ground"))
		{
			// Continuous ground contact counts as another contact every 0.1 s of physics time; for
			// example, rolling for 0.35 s adds three.
			rollingCounter += Time.fixedDeltaTime;
			if (rollingCounter > 0.1f)
			{
				rollingCounter -= 0.1f;
				// Before the bat, more than 3 counted contacts call a wide. After the bat, more
				// than 10 while moving slower than 2 restarts the round.
				if (!hasHitBat)
				{
					groundBouncesBeforeBat++;
					if (groundBouncesBeforeBat > 3 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready())
					{
						GameController.Wide();
						ResultText.ShowResult("WIDE");
						Sound.GetInstance().PlaySoundEffect(soundHolder.disappointed, 0.15f);
					}
				}
				else
				{
					grounBouncesAfterBat++;
					if (grounBouncesAfterBat > 10 && !GameController.IsAlreadyWide() && !GameController.IsBowledOrCaughtOutAlready() && rigidbody.velocity.magnitude < 2f)
					{
						GameController.RestartRound();
					}
				}
			}
		}
	}

	public void SetTrailOn()
	{
		fireBallTrail.enabled = true;
	}

	public bool HasHitBat()
	{
		return hasHitBat;
	}

	/// <summary>
	/// Returns Time.time of the most recent bat contact, or 0 before the first one.
	/// </summary>
	public float WhenLastDidHitBat()
	{
		return hasHitBatTime;
	}

	public Vector3 GetCurrentSpeed()
	{
		return currentSpeed;
	}
}
