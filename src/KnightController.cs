/*
 * Sets up the knighting scene from the two players' points and drives its exit. Start stores the
 * instance in a static field so that Knight can call Knighted. Knighted starts the background
 * scroll and a 6 second countdown that ends in the Join scene.
 */
using UnityEngine;

public class KnightController : MonoBehaviour {

	public ScrollBackgroundColors scroller;
	
	protected static KnightController instance;
	
	protected float transitionTime;
	
	public GameObject queenRight;
	public GameObject queenLeft;
	
	public GameObject captainRight;
	public GameObject captainLeft;
	
	void Start () {
		
		instance=this;
		
		int points1=GameController.GetPoints(0);
		int points2=GameController.GetPoints(1);
		
		// A tie is broken by giving a random side 5 extra points, so one side always wins the
		// queen.
		if(points1==points2){
			Debug.Log("Testing queen");
			if(Random.value>0.5f)points1+=5;
			else points2+=5;
		}
		
		if(points1>points2){
			
			queenRight.SetActive(true);
			queenLeft.SetActive(false);
			
			captainRight.SetActive(false);
			captainLeft.SetActive(true);
			
		}else{
			
			queenRight.SetActive(false);
			queenLeft.SetActive(true);
			
			captainRight.SetActive(true);
			captainLeft.SetActive(false);
		}
		
		AmplifyColorEffect colorEffect=Camera.main.GetComponent<AmplifyColorEffect>();
		colorEffect.enabled=false;
		
	}
	
	public static void Knighted(){
		instance.scroller.scrolling=true;
		instance.transitionTime=6;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transitionTime>0){
			transitionTime-=Time.deltaTime;
			
			
			if(transitionTime<=0.04f){
				scroller.Reset();
			}
			
			if(transitionTime<=0){
				Application.LoadLevel("Join");
			}
			
		}
		
		// Return reloads the current scene; Escape goes straight to Join.
		if(Input.GetKeyDown(KeyCode.Return)){
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Join");
		}
		
	}
	
	public static bool IsKnightingCeremony(){
		return instance!=null;
	}
}
