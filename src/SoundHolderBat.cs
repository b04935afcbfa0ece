using UnityEngine;

/// <summary>
/// Inspector-filled clip arrays, grouped by what the bat hits.
/// Each array is ordered softest impact first and needs at least one clip.
/// </summary>
public class SoundHolderBat : MonoBehaviour 
{
		public AudioClip[] batHitSounds;
		public AudioClip[] bodyHitSounds;
		public AudioClip[] groundHitSounds;
    public AudioClip[] umbrellaHitSounds;
}
