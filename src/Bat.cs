/*
 * Plays impact sounds when the bat collides, choosing the clip array by the other object's tag and
 * the clip, volume and pitch by impact speed. FixedUpdate samples each physics step the velocity
 * of the point one unit below the bat's origin, which OnCollisionEnter uses to shove struck
 * humans. Hits within 0.1 seconds of the previous one are ignored.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
	protected Vector3 fixedVelocity;
	protected Rigidbody rigidbody;
	protected float lastHitTime;
	public SoundHolderBat soundHolder;
	public bool canKnockHumans = true;

	private void Awake()
	{
		rigidbody = GetComponent<Rigidbody>();
	}

	private void FixedUpdate()
	{
		fixedVelocity = rigidbody.GetPointVelocity(transform.TransformPoint(Vector3.down));
	}

	private void OnCollisionEnter(Collision collision)
	{
		// The timestamp updates on any collision, even one whose tag matches no branch.
		if (Time.time - lastHitTime > 0.1f)
		{
			lastHitTime = Time.time;
			if (collision.gameObject.CompareTag("Bowler") || collision.gameObject.CompareTag("Batsman"))
			{
				if (canKnockHumans)
				{
					// The impulse is four times the sampled point velocity.
					collision.rigidbody.AddForce(fixedVelocity * 4f, ForceMode.Impulse);
				}
				// Example: speed 15 gives 0.5 × 0.999 = 0.4995, so four clips pick index 1. The
				// 0.999 keeps the index below Length at speeds of 30 or more.
				float bodyIntensity = Mathf.Clamp01(collision.relativeVelocity.magnitude / 30f) * 0.999f;
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.bodyHitSounds[(int)(bodyIntensity * soundHolder.bodyHitSounds.Length)], 0.04f + bodyIntensity * 0.15f, 0.9f + Random.value * 0.3f, collision.contacts[0].point);
			}
			else if (collision.gameObject.CompareTag("Ground"))
			{
				float groundIntensity = Mathf.Clamp01(collision.relativeVelocity.magnitude / 30f) * 0.999f;
				Sound.GetInstance().PlaySoundEffectAt(soundHolder.groundHitSounds[(int)(groundIntensity * soundHolder.groundHitSounds.Length)], 0.06f + groundIntensity * 0.45f, 0.9f + Random.value * 0.22f, collision.contacts[0].point);
			}
			else if (collision.gameObject.CompareTag("Bat"))
			{
				float batIntensity = Mathf.Clamp01(collision.relativeVelocity.magnitude / 30f) * 0.999f;
				// Rain swaps in umbrella clips but keeps the same volume and pitch.
				if (!GameController.IsRaining())
				{
					Sound.GetInstance().PlaySoundEffectAt(soundHolder.batHitSounds[(int)(batIntensity * soundHolder.batHitSounds.Length)], 0.05f + batIntensity * 0.35f, 0.9f + Random.value * 0.25f, collision.contacts[0].point);
				}
				else
				{
					Sound.GetInstance().PlaySoundEffectAt(soundHolder.umbrellaHitSounds[(int)(batIntensity * soundHolder.umbrellaHitSounds.Length)], 0.05f + batIntensity * 0.35f, 0.9f + Random.value * 0.25f, collision.contacts[0].point);
				}
			}
		}
	}
}
