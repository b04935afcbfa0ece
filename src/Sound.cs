/*
 * Keeps one persistent audio object that chooses looped background music from game state each
 * frame and plays short clips on temporary objects. The first Sound to awake becomes the static
 * instance and survives scene loads; later copies hand over their ambience clip and destroy
 * themselves. LateUpdate ties music pitch and a low-pass filter to Time.timeScale, picks ceremony,
 * rain or ambience music, and clears the flag that lets PlaySoundEffect play only one clip per
 * frame.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Sound : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake by the first Sound; static calls such as PlayMusic and FadeMusic go through it.
	/// </summary>
	protected static Sound  instance;
	
	public AudioSource music;
	protected AudioLowPassFilter lowPassEffect;
	
	public bool playAutomatically = false;
	public bool isInMenuScreen = false;
	
	public AudioClip[] ambientEffects;
	public AudioClip ambienceClip;
	public AudioClip rainClip;
	public AudioClip endLevelClip;
	
	protected bool fadingMusic = false;
	
	public AudioClip achievementSoundClip;
	
	public AudioMixerGroup audioMixerSoundEffects;
	public AudioMixerGroup audioMixerAmbience;
	
	public float musicVolume = 0.34f;
	public float endLevelMusicVolume =  0.55f;
	
	/// <summary>
	/// Set by PlaySoundEffect and cleared at the end of LateUpdate; while set, further
	/// PlaySoundEffect and PlaySoundEffectAt calls in that frame are dropped.
	/// </summary>
	protected static bool hasPlayedEffectSound=false;
		
	public static Sound GetInstance()
	{
		return instance;
	}
	
	protected float wordTime=0.4f;
	void Awake()
	{
		      
		if (instance != null)
		{
			// A scene's own Sound can change the music: the kept instance switches to this
			// object's ambience clip before the copy is destroyed.
			if(instance.music.clip != ambienceClip)
			{
				Debug.Log(" Play music " + ambienceClip.name);
				PlayMusic(ambienceClip);	
			}
			Destroy(gameObject);
		}
		else 
		{
			instance = this;
			lowPassEffect = GetComponent<AudioLowPassFilter>();
			// The music source is added in code, so any AudioSource assigned to music in the
			// inspector is replaced.
			music = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
			music.clip = ambienceClip;
			if(isInMenuScreen)
				music.volume = musicVolume * 1.30f;
			else
				music.volume = musicVolume;
			music.rolloffMode = AudioRolloffMode.Logarithmic;
			music.maxDistance = 250;
			music.loop = true;
			music.playOnAwake = false;
			music.outputAudioMixerGroup = audioMixerAmbience;
			music.Stop();
			
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(gameObject);
			
		}
	}
	
	void Start()
	{
		if(playAutomatically && musicVolume > 0.01f)
		{
			music.clip = ambienceClip;
			music.volume = 1.25f;
			
			music.Play();
		}
	}
	protected void LateUpdate()
	{
		// Pitch follows time scale: at timeScale 0.5 it is (1 + 1) / 3, about 0.67.
		music.pitch = (1 + Time.timeScale * 2) / 3;
		
		if(Time.timeScale < 1)
		{
			lowPassEffect.enabled = true;
			// Cutoff drops 19000 Hz per unit of slowdown: timeScale 0.9 gives 8100 Hz, and 0.5
			// gives 500 Hz.
			lowPassEffect.cutoffFrequency = 10000 -(1 - Time.timeScale) * 19000;
		}
		else
		{    
			lowPassEffect.enabled = false;		
		}
		
		if(fadingMusic)
		{
			// Volume falls by one per second; while fading, a low volume no longer restarts the
			// ceremony or ambience track.
			music.volume -= Time.deltaTime;
		}
		
		// Priority is ceremony music, then rain, then ambience. A track restarts only when its
		// clip differs or, for ceremony and ambience, when volume has dropped below 1
		// while the music is not fading.
		if(KnightController.IsKnightingCeremony())
		{
			if(music.clip != endLevelClip || (music.volume < 1 && !fadingMusic))
			{			
				music.clip = endLevelClip;
				music.volume = 1.0f;
				music.Play();
			}
		}			
		else
		{
			if(GameController.IsRaining())
			{
					if(music.clip != rainClip)
					{
						music.clip = rainClip;
						// Rain plays at 0.06 and is restarted only when the clip changes.
						music.volume = 0.15f * 0.4f;
						music.Play();
					}
			}
			else if(music.clip != ambienceClip || (music.volume < 1 && !fadingMusic))
			{
					music.clip = ambienceClip;
					music.volume = 1.25f;
					music.Play();
			}
		}
		
		// Cleared last so that effects triggered in the next frame's updates can play again.
		hasPlayedEffectSound = false;
	}
	
	/// <summary>
	/// Also stores the clip as ambienceClip, so LateUpdate keeps it as the ambience track instead
	/// of switching back.
	/// </summary>
	public static void PlayMusic(AudioClip clip)
	{
		Debug.Log(" PlayMusicc " + clip.name);
		instance.ambienceClip = clip;
		instance.music.Stop();
		instance.music.clip = clip;
		instance.music.Play();
	}
	public void PlaySoundEffectAt(AudioClip[] clips, float v, Vector3 pos)
	{ 
		PlaySoundEffectAt(clips, v, 1, pos);
	}
	
	public void PlaySoundEffectAt(AudioClip[] clips, float v, float p, Vector3 pos)
	{ 
		if(clips.Length == 0)
		    return;	
		
		PlaySoundEffectAt(clips[UnityEngine.Random.Range(0,clips.Length)], v, p, pos);
	}
	public void PlaySoundEffectAt(AudioClip clip, float v, Vector3 pos)
	{ 
		PlaySoundEffectAt(clip, v, 1, pos); //Normal pitch
	}
		
	/// <summary>
	/// Checks the per-frame flag but does not set it, so positional effects never block later ones.
	/// </summary>
	public void PlaySoundEffectAt(AudioClip clip, float v, float p, Vector3 pos)
	{ 
		if(clip == null || hasPlayedEffectSound)
		    return;	
		
		PlayAudioClip(clip, pos, v, p);
	}
	
	/// <summary>
	/// Plays a clip once on a new object that survives scene loads and is destroyed after the
	/// clip's length; pitch follows time scale as it does for music. This overload uses distances
	/// of 64 to 286 units, and the pitched overload uses 200 to 500.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = (1 + Time.timeScale * 2) / 3;
		source.Play();
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		source.maxDistance = 286;
		source.minDistance = 64f;
		source.dopplerLevel =  0.1f;
		source.outputAudioMixerGroup = instance.audioMixerSoundEffects;
		GameObject.DontDestroyOnLoad(go);
		DontDestroyOnLoad(source);
		Destroy(go, clip.length);
		return source;
	}
	
	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume, float pitch)
	{
		
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch * (1 + Time.timeScale * 2) / 3;
		source.Play();
		source.rolloffMode = AudioRolloffMode.Logarithmic;
		source.maxDistance = 500;
		source.minDistance = 200f;
		source.dopplerLevel =  0.1f;
		source.outputAudioMixerGroup = instance.audioMixerSoundEffects;
		GameObject.DontDestroyOnLoad(go);
		DontDestroyOnLoad(source);
		Destroy(go, clip.length);
		return source;
	}
	
	/// <summary>
	/// Clears the per-frame flag first, so this clip plays even if another effect has already
	/// played this frame.
	/// </summary>
	public void PlaySoundEffectForced(AudioClip[] clips, float v)
	{ 
		if(clips.Length == 0)
		    return;	
	
		hasPlayedEffectSound = false;
		PlaySoundEffect(clips[UnityEngine.Random.Range(0,clips.Length)], v);
	}
	
	public void PlaySoundEffect(AudioClip[] clips, float v)
	{ 
		if(clips.Length == 0)
		    return;	
			
		PlaySoundEffect(clips[UnityEngine.Random.Range(0,clips.Length)], v);
	}
	
	public void PlaySoundEffect(AudioClip clip, float v)
	{ 
		if(clip == null || hasPlayedEffectSound)
		    return;		
		PlayAudioClip(clip, Vector3.zero, v);
		hasPlayedEffectSound = true;
		
	}
	
	public void PlaySoundEffect(AudioClip[] clips, float v, float p)
	{ 
		if(clips.Length == 0)
		    return;	
		
		PlaySoundEffect(clips[UnityEngine.Random.Range(0,clips.Length)], v, p);
	}
	
	public void PlaySoundEffect(AudioClip clip, float v, float p)
	{ 
		if(clip == null || hasPlayedEffectSound)
		    return;		
		
		PlayAudioClip(clip, Vector3.zero, v, p);
		
		hasPlayedEffectSound = true;
	}
	                            
	
	public void PlayEffortSound(SoundHolder unitSoundHolder)
	{
		if(unitSoundHolder != null)
		    PlaySoundEffect(unitSoundHolder.effortSounds, 0.1f);
	}
	
	public static void FadeMusic()
	{
		instance.fadingMusic = true;
	}
}
