/*
 * Serializable settings for one frame animation built from textures, with the UV rects hidden from
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class TextureAnim 
{
	public string name;
	public int loopCycles = 0;
	public bool loopReverse = false;
	public UVAnimation.ANIM_END_ACTION onAnimEnd;
	public Texture2D[] frames;	
	public float framerate=15;
	[HideInInspector]
	public Rect[] frameUVs;
}
