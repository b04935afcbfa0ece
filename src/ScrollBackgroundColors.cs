/*
 * While scrolling, steps the background camera and title text through their color arrays together,
 * and Reset returns both to the first colors.
 */
using UnityEngine;

public class ScrollBackgroundColors : MonoBehaviour 
{
	protected float flashTimer = 0;
	protected int flashIndex = 0;	
	
	public Color[] titleColors;
	public Color[] backgroundColors;
	public bool scrolling = false;	
	public Camera backgroundCamera;
	public TextMesh titleText;
	
	// Use this for initialization
	void Start () 
	{
		// Looks the camera up by object name, replacing any camera assigned in the inspector.
		backgroundCamera = GameObject.Find("Background Camera").GetComponent<Camera>();
	}
	
	public void Reset()
	{
		if(backgroundCamera != null && scrolling)
		{
			backgroundCamera.backgroundColor = backgroundColors[0];
			titleText.color = titleColors[0];
			scrolling = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(scrolling)
		{
			// The timer gains frame time and loses 0.06 per step, so colors advance about every
			// 0.06 seconds, at most once per frame.
			if(flashTimer >= 0 && backgroundCamera != null)
		    {		
				flashTimer -= 0.06f;
					flashIndex ++ ;
				backgroundCamera.backgroundColor = backgroundColors[flashIndex % backgroundColors.Length];
				titleText.color = titleColors[flashIndex %  titleColors.Length];
		    }     
			flashTimer += Time.deltaTime;
		}
	}
}
