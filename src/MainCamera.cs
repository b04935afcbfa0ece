using UnityEngine;

public class MainCamera : MonoBehaviour {

	protected static MainCamera instance;
	
	// Use this for initialization
	void Awake () {
	
		// A later camera does not replace the first; it only copies its orthographic size onto the
		// first camera's child cameras.
		if(instance==null){
			instance=this;
		}else{
			Camera[] cams=instance.GetComponentsInChildren<Camera>();
			foreach(Camera cam in cams){
				cam.orthographicSize=GetComponent<Camera>().orthographicSize;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
