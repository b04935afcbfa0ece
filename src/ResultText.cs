/*
 * Shows a one-line result on a TextMesh through static calls on the last-awakened instance. The
 * Show methods set the text, move it to a start x and set a speed, which Update uses to slide it
 * right each frame unless holdStill is set.
 */
using UnityEngine;

public class ResultText : MonoBehaviour
{
	protected static ResultText instance;
	
	public TextMesh textMesh;
	protected Color resultColor;
	public float speed=40;
	public bool holdStill;
	/// <summary>
	/// Sets instance first, since RestartText reaches the object through it, then hides the text
	/// until a Change or Show call activates it.
	/// </summary>
	void Awake()
	{
		instance = this;
		RestartText();
		gameObject.SetActive(false);
		resultColor = textMesh.color;
	}
	
	public static void ChangeColor(Color color)
	{
		instance.textMesh.color = color;	
	}
	public static void ChangeText(string result)
	{
		instance.textMesh.text = result;		
		instance.gameObject.SetActive(true);
	}
	
	protected void RestartText()		
	{
		if(!holdStill)
			transform.position = new Vector3(-12, transform.position.y, transform.position.z);
		instance.gameObject.SetActive(true);
	}
	protected void RestartTextSlow()
	{
		if(!holdStill)
			transform.position = new Vector3(-15, transform.position.y, transform.position.z);
		instance.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// At speed 32 from x = -12, the text reaches x = 20 after one second.
	/// </summary>
	public static void ShowResult(string result)
	{
		if(instance != null)
		{
			instance.textMesh.text = result;	
			instance.RestartText();
			instance.speed = 32;
		}
	}
	
	public static void ShowResultSlow(string result)
	{
		instance.textMesh.text = result;	
		instance.RestartTextSlow();
		instance.speed = 15;
	}
	public static void ShowResultVerySlow(string result)
	{
		instance.textMesh.text = result;	
		instance.RestartTextSlow();
		instance.speed = 8;
	}
			
	void Update()
	{
		if(!holdStill)
		{
			transform.Translate(speed * Time.deltaTime, 0, 0,Space.World);
		}
	}
}
