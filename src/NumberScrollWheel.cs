/*
 * Animates a wheel of number labels on a ten-slot cycle that scrolls freely until the player
 * presses a key. It then picks a number and settles on it with spring-like motion. Update advances
 * scrollOffset, ShowNumbers wraps each label into place, and CalculateTargetScroll picks the
 * stopping offset. Other code polls HasChosenNumber, HasStopped and GetNumberChosen.
 */
using UnityEngine;

public class NumberScrollWheel : MonoBehaviour{
	
	public Transform[] numbers;
	
	public int minNumber=0;
	public int maxNumber=10;
	
	protected float targetScrollOffset=0;
	
	public float scrollOffset=4;
	
	protected float speed=60;
	
	public float numberSpacing=4;
	
	protected float offset=0;
	
	public Color color=Color.white;
	
	public Color hilightColor=Color.yellow;
	
	protected bool freeScrolling=true;
	
	public int playerNum=0;
	
	protected float keyDelay=0.3f;
	
	protected int chosenNumber=-1;
	
	protected bool stopped;
	protected bool nearlyStopped;
	
	public int GetNumberChosen(){
		return chosenNumber;
	}
	
	public bool HasChosenNumber(){
		return !freeScrolling;
	}
	
	public bool HasStopped(){
		return nearlyStopped;
	}
	
	// Use this for initialization
	void Start () {
		
		for(int i=0;i<numbers.Length;i++){
			numbers[i].GetComponent<TextMesh>().color=color;
		}
		
		scrollOffset+=Random.Range(0,10)*numberSpacing;
		
	}
	
	// Update is called once per frame
	void Update () {

		// Frame time is capped at 0.0334 s so that one long frame cannot throw the spring far past
		// its target.
		float t=Mathf.Clamp(Time.deltaTime,0,0.0334f);

		if(freeScrolling){
			keyDelay-=t;
			if(keyDelay<=0){
				
				bool press=IsKeyPressed();
				
				if(press){
					CalculateTargetScroll();
					freeScrolling=false;
				}
			}
			
			scrollOffset+=t*speed;
			
		}else{
			
			float deltaOffset=targetScrollOffset-scrollOffset;
				if(Mathf.Abs(deltaOffset)<1.2f){
					color=Color.Lerp(color,hilightColor,t*4);
					numbers[chosenNumber%10].GetComponent<TextMesh>().color=color;
				}
				
				// Damped spring toward the target. Once the wheel passes the target (deltaOffset
				// <= 0), a much stronger pull of 120 brings it back.
				speed+=deltaOffset*t*10;
				speed*=1-t*5;
				if(deltaOffset<=0){
					speed+=deltaOffset*t*120;
				}
				
				scrollOffset+=t*speed;
				
				if(Mathf.Abs(deltaOffset)<0.02f && Mathf.Abs(speed)<0.02f){
					scrollOffset=targetScrollOffset;
					stopped=true;
				}else
				
				if(Mathf.Abs(deltaOffset)<0.6f && Mathf.Abs(speed)<1f){
					speed+=deltaOffset*t*50;
					speed*=1-t*5;
					
					if(Mathf.Abs(deltaOffset)<0.2f && Mathf.Abs(speed)<0.3f){
						nearlyStopped=true;
					}
				}
		}
		
		
		
		ShowNumbers(scrollOffset);
		
		if(Input.GetKeyDown(KeyCode.Return)){
			Application.LoadLevel(Application.loadedLevel);
		}
		
	}
	
	void ShowNumbers(float scrollOffset){
		for(int i=0;i<numbers.Length;i++){
			// With spacing 4 the cycle is 40 units, and positions of 24 or more wrap to negative,
			// so labels lie between -16 and 24.
			float yPos=Mathf.Repeat(scrollOffset+i*numberSpacing,numberSpacing*10);
			if(yPos>=numberSpacing*6){yPos-=numberSpacing*10;}
			numbers[i].localPosition=new Vector3(0,yPos,0);
		}
	}
	
	void CalculateTargetScroll(){
		
		Debug.Log("Caluclate target!! ");
		
		// The target is at least 12 slots ahead, rounded up to a whole slot. For example, offset
		// 10 with spacing 4 gives 58, which rounds up to 60 (slot 15), so chosenNumber = 10 - 5 =
		// 5.
		targetScrollOffset=scrollOffset+12*numberSpacing;
		targetScrollOffset=Mathf.Ceil(targetScrollOffset/numberSpacing)*numberSpacing;
		
		int attempts=51;
		
		// chosenNumber runs from 1 to 10, and %10 maps 10 to label 0.
		chosenNumber=10-(int)((targetScrollOffset/numberSpacing)%10);
		
		// A pick outside the range moves the target on: by 1 to 5 slots past minNumber when
		// minNumber is below 5, and by one slot otherwise. There are at most 52 tries.
		while((chosenNumber%10<minNumber || chosenNumber%10>maxNumber) && attempts>=0){
			if(minNumber<5){
				targetScrollOffset+=numberSpacing*Random.Range(minNumber+1,minNumber+6);
			}else{
				targetScrollOffset+=numberSpacing;
			}
			chosenNumber=10-(int)((targetScrollOffset/numberSpacing)%10);
			attempts--;
		}
		
		Debug.Log("Caluclate target!!  nearestNumber "+chosenNumber+" targetScrollOffset "+targetScrollOffset+" attempts "+attempts+" maxNumber "+maxNumber+" "+(chosenNumber%10<minNumber || chosenNumber%10>maxNumber));
		
	}
	
	bool IsKeyPressed(){
		
		if(playerNum>=0){
		switch(playerNum){
			case 0:
				return Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.LeftShift);
			case 1:
				return Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.L);
		}}
		
		return false;
		
	}
}
