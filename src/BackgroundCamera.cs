/*
 * Keeps the first instance that wakes as a shared static, so any code can recolor its camera's
 * background and later restore the color captured at startup.
 */
using UnityEngine;
public class BackgroundCamera : MonoBehaviour
{
	protected Color startColor;

	protected static BackgroundCamera instance;

	public Camera backgroundCamera;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			backgroundCamera = GetComponent<Camera>();
			startColor = backgroundCamera.backgroundColor;
		}
	}

	public static void Reset()
	{
		instance.backgroundCamera.backgroundColor = instance.startColor;
	}

	public static void SetBackgroundColor(Color color)
	{
		if (instance == null)
		{
			return;
		}
		if (instance.backgroundCamera == null)
		{
			// Fetches the Camera again if the cached reference was cleared.
			instance.backgroundCamera = instance.GetComponent<Camera>();
		}
		instance.backgroundCamera.backgroundColor = color;
	}
}
