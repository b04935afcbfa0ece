/*
 * Shakes and pulses a score display after ShakeScore is called, with an amount that decays back to
 * the position and scale recorded in Start.
 */
using UnityEngine;


public class ScoreText : MonoBehaviour 
{
	public float shakeSize = 1;
	public float shakeSpeed1 = 40;
	public float shakeSpeed2 = 40;
	
	protected float originalShakeSpeed1 = 40;
	protected float originalShakeSpeed2 = 40;
	protected float shakeM;
		
	protected float shakeCounter1;
	protected float shakeCounter2;
		
	protected Vector3 startPosition;
	protected Vector3 startScale;
	
	/// <summary>
	/// Each call picks both wobble speeds between 0.8 and 1.2 times the values captured in Start,
	/// so repeated shakes differ.
	/// </summary>
	public void ShakeScore(float m)
	{
		shakeSpeed1 = originalShakeSpeed1 * (0.8f + Random.value * 0.4f);
		shakeSpeed2 = originalShakeSpeed2 * (0.8f + Random.value * 0.4f);
		shakeM = m;
	}
	
	void Start()
	{
		originalShakeSpeed1 = shakeSpeed1;
		originalShakeSpeed2 = shakeSpeed2;
		startPosition = transform.position;
		startScale = transform.localScale;
	}
	
	void Update()
	{
		if(shakeM > 0)
		{
			shakeCounter1 += Time.deltaTime * shakeSpeed1;
			shakeCounter2 += Time.deltaTime * shakeSpeed2;
			
			float x1 = Mathf.Sin(shakeCounter1);
			float x2 = Mathf.Sin(shakeCounter2);
			
			// The amount falls by 2 per second, so ShakeScore(1) lasts half a second.
			shakeM -= Time.deltaTime * 2;
			
			if(shakeM <= 0)
			{
				transform.position = startPosition;
				transform.localScale = startScale;
			}
			else
			{
				transform.position = startPosition + new Vector3(x1 * shakeSize, x2 * shakeSize,0);
				// Scale blends from 1 toward 1.35 ± 0.4 by the amount: at amount 1 the factor
				// swings between 0.95 and 1.75.
				transform.localScale = startScale * (1 - shakeM + (1.35f + 0.4f * Mathf.Sin((shakeCounter1 + shakeCounter2) / 2)) * shakeM);
			}
		}
	}
}
