/*
 * Makes the text flash between red and near-white once the static Flash is called, through an
 * instance registered in Start. Calls made before Start are ignored.
 */
using UnityEngine;

public class BallsLeftDisplay : MonoBehaviour
{
	protected static BallsLeftDisplay instance;

	protected bool flashing;
	protected float flashCounter;
	protected bool flashOn;
	protected TextMesh text;
	// Use this for initialization
		void Start()
	{
			instance=this;
		text=GetComponent<TextMesh>();
	}

	public static void Flash()
	{
		if(instance!=null)
		{
			instance.flashing=true;
		}
	}

	// Update is called once per frame
		void Update()
	{
		if(flashing)
		{
		
			flashCounter+=Time.deltaTime;
			// The counter starts at 0, so the first toggle is immediate and later toggles come
			// about every 0.1 s.
			if(flashCounter>=0)
			{
				flashCounter-=0.1f;
				flashOn=!flashOn;
				if(flashOn)
				{
					text.color=new Color(0.8f,0,0,1);
				}
				else
				{
					text.color=new Color(0.93f,0.93f,0.93f,1);
				}
			}
		}
	}

}
