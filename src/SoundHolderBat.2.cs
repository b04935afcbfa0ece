using UnityEngine;

/// <summary>
/// Inspector-filled clip arrays, grouped by what the bat hits.
/// </summary>
public class SoundHolderBat : MonoBehaviour 
{
	public AudioClip[] bodyHitSounds;
	public AudioClip[] groundHitSounds;
	public AudioClip[] batHitSounds;
	public AudioClip[] umbrellaHitSounds;
}
