/*
 * Runs the join screen, where each player holds their key to fill a join amount, drawn as a pitch
 * bar growing out from the centre. When both amounts are full, a 1.8 second transition scrolls the
 * background, resets game state and loads the RandomRuns scene. While players wait, three text
 * lines take turns every 2 seconds, and Escape quits.
 */
using UnityEngine;

public class JoinController : MonoBehaviour {

	public Transform pitch1;
	public Transform pitch2;
	
	/// <summary>
	/// Join progress per player in 0..1. Holding fills it at 0.645 per second (about 1.55 s from
	/// empty), and letting go drains it at 1 per second.
	/// </summary>
	protected float join1Amount;
	protected float join2Amount;
	
	/// <summary>
	/// Seconds left of the transition. While it is above zero, join input is ignored and only the
	/// title text shows.
	/// </summary>
	protected float transitionCounter;
	
	public Camera camera;
	
	public TextMesh titleText;
	public TextMesh joinText;
	public TextMesh youWantToText;
	protected float titleCounter;
	
	public ScrollBackgroundColors scroller;
	
	public Player player1;
	public Player player2;
	
	// Use this for initialization
	void Start () {
		
		joinText.gameObject.SetActive(false);
		titleText.gameObject.SetActive(true);
		youWantToText.gameObject.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transitionCounter<=0){
			
			if(player1.GetKeyPressed()){
				join1Amount=Mathf.Clamp01(join1Amount+Time.deltaTime*0.645f);
			}else{
				join1Amount=Mathf.Clamp01(join1Amount-Time.deltaTime*(1/1f));
			}
			
			if(player2.GetKeyPressed()){
				join2Amount=Mathf.Clamp01(join2Amount+Time.deltaTime*0.645f);
			}else{
				join2Amount=Mathf.Clamp01(join2Amount-Time.deltaTime*(1/1f));
			}
			
			// Both players must be full in the same frame, so one who lets go early drains while
			// the other is still filling.
			if(join1Amount>=1 && join2Amount>=1){
				transitionCounter=1.8f;
				scroller.scrolling=true;
			}
			
			titleCounter+=Time.deltaTime;
			if(titleCounter>2){
				titleCounter-=2;
				
				if(titleText.gameObject.activeSelf){
					joinText.gameObject.SetActive(true);
					titleText.gameObject.SetActive(false);
					youWantToText.gameObject.SetActive(false);
				}else if(joinText.gameObject.activeSelf){
					joinText.gameObject.SetActive(false);
					titleText.gameObject.SetActive(false);
					youWantToText.gameObject.SetActive(true);
				}else{
					joinText.gameObject.SetActive(false);
					titleText.gameObject.SetActive(true);
					youWantToText.gameObject.SetActive(false);
				}
			}
			
		}else{
			transitionCounter-=Time.deltaTime;
			joinText.gameObject.SetActive(false);
			titleText.gameObject.SetActive(true);
			youWantToText.gameObject.SetActive(false);
			
			if(transitionCounter<=0.04f){
				scroller.Reset();
			}
			
			if(transitionCounter<=0){
				GameController.Reset();
				Application.LoadLevel("RandomRuns");
			}
		}
		
		if(join1Amount>0){
			
			pitch1.gameObject.SetActive(true);
			
			// Position is half the width, with opposite signs for the two bars, so at amount 0.5
			// the bar is 3.75 wide at x = -1.875.
			pitch1.transform.position=new Vector3(-3.75f*join1Amount,pitch1.transform.position.y,pitch1.transform.position.z);
			pitch1.transform.localScale=new Vector3(join1Amount*7.5f,pitch1.transform.localScale.y,pitch1.transform.localScale.z);
			
		}else{
			pitch1.gameObject.SetActive(false);
		}
		
		if(join2Amount>0){
			
			pitch2.gameObject.SetActive(true);
			
			pitch2.transform.position=new Vector3(3.75f*join2Amount,pitch2.transform.position.y,pitch2.transform.position.z);
			pitch2.transform.localScale=new Vector3(join2Amount*7.5f,pitch2.transform.localScale.y,pitch2.transform.localScale.z);
			
		}else{
			pitch2.gameObject.SetActive(false);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
	}
}
