using UnityEngine;

/// <summary>
/// Shakes the main camera around its rest position, as ScoreText shakes the score. The strength
/// decays by 2 per second.
/// </summary>
public class InterfaceCameraShake : MonoBehaviour 
{
	protected static InterfaceCameraShake instance;
	
	public float shakeSize = 0.1f;
	public float shakeSpeed = 40;
	
	protected float shakeM;
	protected float speedM = 1;
	protected float sizeX = 1;
	protected float sizeY = 1;
	protected float shakeCounter;
	
	protected Vector3 startPosition;
	
	void Awake()
	{
		instance = this;
		startPosition = transform.localPosition;
	}
	
	/// <summary>
	/// m is the strength; speed, x and y scale the shake's speed and size on each axis (1 is normal).
	/// </summary>
	public static void Shake(float m, float speed, float x, float y)
	{
		if(instance != null)
		{
			instance.shakeM = m;
			instance.speedM = speed;
			instance.sizeX = x;
			instance.sizeY = y;
		}
	}
	
	void Update()
	{
		if(shakeM > 0)
		{
			shakeCounter += Time.deltaTime * shakeSpeed * speedM;
			shakeM -= Time.deltaTime * 2;
			
			if(shakeM <= 0)
			{
				transform.localPosition = startPosition;
			}
			else
			{
				transform.localPosition = startPosition + new Vector3(Mathf.Sin(shakeCounter) * sizeX, Mathf.Sin(shakeCounter * 1.3f) * sizeY, 0) * shakeM * shakeSize;
			}
		}
	}
}
