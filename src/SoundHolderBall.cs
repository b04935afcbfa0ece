/*
 * Holds ball clip sets, each paired with a float factor defaulting to 1.
 */
using UnityEngine;

public class SoundHolderBall : MonoBehaviour 
{
	public AudioClip[] batHitSounds;
	public AudioClip[] ballBounce;
	public AudioClip[] bodyHitSounds;
	public float batHitSoundsM = 1;
	public float ballBounceSoundsM = 1;
	public float bodyHitSoundsM = 1;
}
