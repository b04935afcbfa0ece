/*
 * Holds clip sets for a unit; Sound.PlayEffortSound picks a random effortSounds clip at volume
 * 0.1.
 */
using UnityEngine;

public class SoundHolder : MonoBehaviour 
{
	public AudioClip[] effortSounds;
	public AudioClip[] clapping;
	public AudioClip[] cheering;
	public AudioClip[] sympathy;
	public AudioClip[] disappointed;
	
	public AudioClip[] stumpsFall;	
	public AudioClip[] stumpsHit;
	public AudioClip[] ballThrow;
	
}
