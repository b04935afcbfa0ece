using UnityEngine;

/// <summary>
/// Each array is ordered softest impact first and needs at least one clip.
/// </summary>
[System.Serializable]
public class SoundHolderBat {
		public AudioClip[] batHitSounds;
		public AudioClip[] bodyHitSounds;
		public AudioClip[] groundHitSounds;
    public AudioClip[] umbrellaHitSounds;
}
