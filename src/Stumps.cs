/*
 * Detects when these stumps are knocked over and plays impact and crowd sounds. Collisions with
 * the ball, ground and players set static flags and hit records shared by every Stumps instance.
 * While GameController reports the stumps intact, Update checks the tilt each frame and reports a
 * left, right or plain knockout by side. For a plain knockout the flags choose the clapping clip,
 * so a hit must be recorded in OnCollisionEnter before the tilt passes maxAngle.
 */
using UnityEngine;

public class Stumps : MonoBehaviour
{
    public SoundHolder soundHolder;
    /// <summary>
    /// Static, so a hit on any Stumps instance counts for all of them; Start resets these flags but
    /// not the last-hit time and magnitude.
    /// </summary>
    protected static bool hasBeenHitByBall = false, hasBeenHitByBat = false, hasBeenHitSoftlyByBat = false;
    /// <summary>
    /// Debounce state for ground and player hits; a stumpsLastHitTime of 0 means none recorded yet,
    /// which adds 0.4 to impact volumes.
    /// </summary>
    protected static float stumpsLastHitTime = 0f, stumpsLastHitMagnitude = 0f;

	public Stumps otherStumps;
    /// <summary>
    /// Negative reports a left knockout, positive a right one, and zero a plain knockout with
    /// hit-dependent clapping.
    /// </summary>
    public int side;
    public float maxAngle = 15f;
    /// <summary>
    /// Collisions are ignored until this runs out, and the rigidbody is then put to sleep.
    /// </summary>
    protected float stumpSleepDelay = 0.2f;

	// Use this for initialization
	void Start ()
    {
        hasBeenHitByBat = false;
        hasBeenHitSoftlyByBat = false;
        hasBeenHitByBall = false;

        // Detaches from the parent so the stumps no longer move with the parent's transform.
        transform.parent = null;

        if (otherStumps != null)
        {
            // The partner stumps take this object's side, overwriting their own.
            otherStumps.side = side;
        }
    }

    public static void HasBeenHitByBall()
    {
        hasBeenHitByBall = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(GameController.StumpsAreIntact()) {
            // Counts down only until it first reaches zero, then sleeps the rigidbody once.
            if(stumpSleepDelay > 0) {
                stumpSleepDelay -= Time.deltaTime;
                if(stumpSleepDelay <= 0) {
                    Rigidbody rb = GetComponent<Rigidbody>();
                    rb.Sleep();
                }
            }

            float z = transform.eulerAngles.z;
            // Maps the 0 to 360 range to -180 to 180 so a lean either way compares with maxAngle:
            // 350 becomes -10, within the default 15, while 20 counts as knocked.
            if (z > 180) z -= 360;

		    if(Mathf.Abs(z) > maxAngle)
            {
                if (side < 0)
                {
                    GameController.StumpsKnockedOutLeft();
                    // Random.Range with ints excludes the maximum, so this picks clip 0, 1 or 2.
                    Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 3)], 0.6f);
                }
                else if(side > 0)
                {
                    GameController.StumpsKnockedOutRight();
                    Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 3)], 0.6f);
                }
                else
                {
                    GameController.StumpsKnockedOut();
                    
                    // A bat hit wins over a ball hit, then a soft bat hit; with none recorded no
                    // clapping plays.
                    if (hasBeenHitByBat)
                    {
                        Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 2)], 0.3f);
                    }
                    else if (hasBeenHitByBall)
                    {
                        Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[4 + Random.Range(0, 2)], 0.8f);
                    }
                    else if (hasBeenHitSoftlyByBat)
                    {
                        Sound.GetInstance().PlaySoundEffect(soundHolder.clapping[0 + Random.Range(0, 2)], 0.3f);
                    }
                }
            }
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        // Nothing is recorded while the sleep delay is still running.
        if(stumpSleepDelay <= 0) {
            if(collision.gameObject.CompareTag("Ball"))
            {
                // A ball that has not touched the bat, or touched it under 0.4 s ago, counts as a
                // ball hit; otherwise it counts as a bat hit.
                if(!collision.gameObject.GetComponent<Ball>().HasHitBat() || Time.time - collision.gameObject.GetComponent<Ball>().WhenLastDidHitBat() < 0.4f)
                {
                    hasBeenHitByBall = true;
                }
                else
                {
                    hasBeenHitByBat = true;
                }

                // Faster impacts get louder volume, each gaining 0.4 while no hit time is
                // recorded; pitch varies from 0.95 to 1.05.
                if (collision.relativeVelocity.magnitude > 22)
                {
                    Sound.GetInstance().PlaySoundEffect(
                        soundHolder.stumpsHit[0],
                        0.5f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                        0.95f + Random.value * 0.1f);
                }
                else if (collision.relativeVelocity.magnitude > 10)
                {
                    Sound.GetInstance().PlaySoundEffect(
                        soundHolder.stumpsHit[Random.Range(1, 3)],
                        0.3f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                        0.95f + Random.value * 0.1f);
                }
                else if (collision.relativeVelocity.magnitude > 3)
                {
                    Sound.GetInstance().PlaySoundEffect(
                        soundHolder.stumpsHit[Random.Range(1, 3)],
                        0.2f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                        0.95f + Random.value * 0.1f);
                }
                else if (collision.relativeVelocity.magnitude > 1 || stumpsLastHitTime == 0)
                {
                    Sound.GetInstance().PlaySoundEffect(
                        soundHolder.stumpsHit[Random.Range(3, 5)],
                        0.2f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                        0.95f + Random.value * 0.1f);
                }
            }

            if (collision.gameObject.CompareTag("Ground"))
            {
                // Plays a sound only after 0.1 s since the last hit or for an impact over 1.5
                // times the last magnitude: last 4, then 7 within 0.1 s plays, since 7 > 6.
                if (Time.time - stumpsLastHitTime > 0.1f || collision.relativeVelocity.magnitude > stumpsLastHitMagnitude * 1.5f)
                {
                    stumpsLastHitTime = Time.time;
                    // Recorded even when the impact is 2 or less and plays no sound.
                    stumpsLastHitMagnitude = collision.relativeVelocity.magnitude;
                    
                    if (collision.relativeVelocity.magnitude > 6)
                    {
                        Sound.GetInstance().PlaySoundEffect(soundHolder.stumpsFall[Random.Range(1, 3)], 0.25f, 0.95f + Random.value * 0.1f);
                    }
                    else if (collision.relativeVelocity.magnitude > 2)
                    {
                        Sound.GetInstance().PlaySoundEffect(soundHolder.stumpsFall[3], 0.25f, 0.95f + Random.value * 0.1f);
                    }
                }
            }

            if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Bat") || collision.gameObject.CompareTag("Batsman") || collision.gameObject.CompareTag("Bowler"))
            {
                if (Time.time - stumpsLastHitTime > 0.1f || collision.relativeVelocity.magnitude > stumpsLastHitMagnitude * 1.5f)
                {
                    // The time is stored after the sound, so this hit's volume still checks the
                    // previous time.
                    stumpsLastHitMagnitude = collision.relativeVelocity.magnitude;

                    if (collision.relativeVelocity.magnitude > 22)
                    {
                        Sound.GetInstance().PlaySoundEffect(
                            soundHolder.stumpsFall[0],
                            0.5f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                            0.95f + Random.value * 0.1f);
                        hasBeenHitByBat = true;
                    }
                    else if (collision.relativeVelocity.magnitude > 10)
                    {
                        Sound.GetInstance().PlaySoundEffect(
                            soundHolder.stumpsFall[0],
                            0.3f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                            0.95f + Random.value * 0.1f);
                        hasBeenHitByBat = true;
                    }
                    else if (collision.relativeVelocity.magnitude > 4)
                    {
                        Sound.GetInstance().PlaySoundEffect(
                            soundHolder.stumpsFall[Random.Range(1, 3)],
                            0.25f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                            0.95f + Random.value * 0.1f);
                        hasBeenHitByBat = true;
                    }
                    else if (collision.relativeVelocity.magnitude > 2 || stumpsLastHitTime == 0)
                    {
                        Sound.GetInstance().PlaySoundEffect(
                            soundHolder.stumpsFall[3],
                            0.25f + (stumpsLastHitTime != 0 ? 0 : 0.4f),
                            0.95f + Random.value * 0.1f);
                        hasBeenHitByBat = true;
                    }
                    else
                    {
                        // Soft hits sound like bat hits in Update, but only if neither stronger
                        // flag is set.
                        hasBeenHitSoftlyByBat = true;
                    }
                    stumpsLastHitTime = Time.time;
                }
            }
        }
    }
}
