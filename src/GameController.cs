/*
 * Runs one ball of a two-player physics cricket game per scene load. Start picks which side bats
 * from static state, rolls a weighted random mode that rescales the characters, the ball and
 * gravity, and spawns the ball at the bowler's hand. Other scripts report wides, outs, fallen
 * stumps and boundaries through the static methods, which add points and arm a restart countdown.
 * Update counts that down, and NextRound reloads the scene or loads another once a side reaches
 * the points target. Because the scene reloads after every ball, match state lives in static
 * fields that survive the reload, and the static methods reach the live object through the
 * instance set in Start.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public Stumps stumpsPrefab;
    public Transform stumptsLeftDummyTransform;
    public Transform stumptsRightDummyTransform;

	/// <summary>
	/// Each side has its own bowler and batsman placed in the scene; Start keeps one of each active
	/// and stores them in bowler and batsman.
	/// </summary>
	public Bowler bowlerLeft;
	public Bowler bowlerRight;

	public Batsman batsmanLeft;
	public Batsman batsmanRight;

	public Transform bowlerRightDummyTransform;
	public Transform batsmanRightDummyTransform;

	/// <summary>
	/// Seconds left before NextRound. Update counts it down, and only when it crosses zero is the
	/// ball counted. It is set by RestartRound, ForceRestartRound and the out handlers.
	/// </summary>
	protected float roundRestartDelay;
	/// <summary>
	/// Countdown for a wide. While it is positive, Update zeroes roundRestartDelay every frame, so
	/// a wide reloads the scene without counting the ball and the ball is bowled again.
	/// </summary>
	protected float wideRoundRestartDelay;

	/// <summary>
	/// Balls bowled in the current over. Static fields keep their values across
	/// Application.LoadLevel, so this carries from one ball's scene to the next; going past 6 swaps
	/// the sides in Start.
	/// </summary>
	protected static int ballsCount = 0;

	/// <summary>
	/// When false, the right batsman (player 2, team2 uniform) bats and the left bowler (player 1)
	/// bowls; when true, the roles are reversed. Start flips it after each over.
	/// </summary>
	protected static bool reversed;

	/// <summary>
	/// Lets other scripts ask through BallIsAlreadyOutOfBounds whether this ball already went out;
	/// Start clears it for each new ball.
	/// </summary>
	protected static bool ballOutOfBounds;

	public TextMesh ballsLeftText;

	public TextMesh leftSideText;
	public ScoreText leftShakeScore;

	public TextMesh rightSideText;
	public ScoreText rightShakeScore;

	/// <summary>
	/// The active characters, ball and stumps for this ball, chosen in Start.
	/// </summary>
	public Batsman batsman;
	public Bowler bowler;
	public Ball ball;
    public Stumps stumps;

	/// <summary>
	/// Scores for player 1 (left side text) and player 2 (right side text); only Reset clears them.
	/// </summary>
	protected static int player1Points = 0;
	protected static int player2Points = 0;

	/// <summary>
	/// Times each player has been out as batsman, incremented by ChangeBatsman.
	/// </summary>
	protected static int player1InningsCount = 0;
	protected static int player2InningsCount = 0;

	public Material team1Uniform;
	public Material team2Uniform;

	/// <summary>
	/// Ball prefabs; Start instantiates one according to the rolled mode.
	/// </summary>
	public Ball cricketBall;
	public Ball bowlingBall;
	public Ball golfBall;
	public Ball beachBall;
	public Ball footBall;
	public Ball fireBall;

	public PhysicsMaterial2D beachBallPhysics;
	public PhysicsMaterial2D fireBallPhysics;

    /// <summary>
    /// Flags for the ball in play. Start clears them, and NextRound copies them into the last-ball
    /// flags before reloading so the next roll can react to them.
    /// </summary>
    protected static bool currentBallAWide = false;
    protected static bool currentBallBowledOrCaughtOut = false;

    protected static bool lastBallAWide = false;
	protected static bool lastRoundBowledOrCaughtOut = false;

	/// <summary>
	/// Rain modes played this match; once it is above 2, a fresh roll of 3 is pushed into the
	/// normal mode.
	/// </summary>
	protected static int rainEventCount = 0;

    /// <summary>
    /// Any value of 0 or more replaces the rolled mode in Start; -1 leaves the roll alone.
    /// </summary>
    public int forceGameMode = -1;

    /// <summary>
    /// Score that ends the match in NextRound; SetWinningPointsCount changes it and Reset does not.
    /// </summary>
    protected static int maxPoints = 100;

    protected AmplifyColorEffect overCastEffect;
    /// <summary>
    /// Seconds of rain so far; reaching 15.5 ends the ball with an automatic score.
    /// </summary>
    protected float overCastTime = 0f;

    public ParticleEmitter rainEmmitter;
    public Texture timeSlowedTexture;
    public Texture rainyTexture;

    protected bool isRaining = false;
    /// <summary>
    /// Cleared when any stumps are knocked over; read through StumpsAreIntact.
    /// </summary>
    protected bool stumpsIntact = true;

    /// <summary>
    /// Final mode of the previous ball, or -1 before the first ball; the reroll rules in Start
    /// compare against it.
    /// </summary>
    protected static int lastRandomValue = -1;

	/// <summary>
	/// Offsets added to the roll that keep it high, which means the normal mode, for the first
	/// balls of a match. Start lowers the first by 2 per ball from 13: 11, 9, 7, 5, 3, 1, then
	/// clamps it to 0 on the seventh ball. From then on the second offset shrinks by 1 per ball
	/// from 17.
	/// </summary>
	protected static int extraRandomAmountToSimplifyGameAtStart = 13;
	protected static int extraExtraRandomAmountToSimplifyGameAtStart = 17;

	/// <summary>
	/// Limits how many times in a row rain can repeat; see the rain block in Start.
	/// </summary>
	protected static int rainExtraCount = 1;

    /// <summary>
    /// Set in Start; the static methods use it to reach the live scene objects.
    /// </summary>
    private static GameController instance;

    public static bool HasInstance() {
        return instance != null;
    }

    // Use this for initialization
    void Start () {
        BackgroundCamera.Reset();
        QualitySettings.vSyncCount = 1;
        // This must be set before SetPoints runs, because SetPoints reads the instance's text
        // fields.
        instance = this;

		// The static per-ball flags survived the reload, so they are reset here for the new ball.
		ballOutOfBounds = false;
		currentBallAWide = false;
		currentBallBowledOrCaughtOut = false;

        // Restores normal speed in case the previous ball was the slow mode, which sets 0.5.
        Time.timeScale = 1f;

		// The decay runs before the roll, so the very first ball of a match already uses 11.
		extraRandomAmountToSimplifyGameAtStart = extraRandomAmountToSimplifyGameAtStart - 2;
		if(extraRandomAmountToSimplifyGameAtStart <= 0){
			extraRandomAmountToSimplifyGameAtStart = 0;
			extraExtraRandomAmountToSimplifyGameAtStart--;
			if(extraExtraRandomAmountToSimplifyGameAtStart <= 0){
				extraExtraRandomAmountToSimplifyGameAtStart = 0;
			}
		}

        // The count passes 6 either after six counted balls or after an out, which sets ballsCount
        // to 6 before Update adds one. In both cases the sides swap and a new over starts.
        if (ballsCount >= 6)
        {
            reversed = !reversed;
            ballsCount = 0;
            Debug.Log("Reverse Batting!!!");
        }

        Debug.Log("Setup characters ");
        // The stumps go behind whichever batsman bats. The side texts keep the same colours
        // whoever bats.
        if (reversed)
        {
            stumps = Instantiate(stumpsPrefab, stumptsLeftDummyTransform.position, Quaternion.identity) as Stumps;
            batsman = batsmanLeft;
		    batsmanRight.gameObject.SetActive(false);
            batsman.playerNum = 0;
			batsman.ChangeUniform(team1Uniform);
			rightSideText.color = new Color(0.95f, 0.64f, 0.1f, 1f);

            bowler = bowlerRight;
            bowlerLeft.gameObject.SetActive(false);
            bowler.playerNum = 1;
			bowler.ChangeUniform(team2Uniform);
			leftSideText.color = new Color(0.2f, 0.65f, 0.95f, 1f);

        }
        else
        {
            stumps = Instantiate(stumpsPrefab, stumptsRightDummyTransform.position, Quaternion.identity) as Stumps;
            batsman = batsmanRight;
            batsmanLeft.gameObject.SetActive(false);
            batsman.playerNum = 1;
			batsman.ChangeUniform(team2Uniform);
			rightSideText.color = new Color(0.95f, 0.64f, 0.1f, 1f);

			bowler = bowlerLeft;
            bowlerRight.gameObject.SetActive(false);
            bowler.playerNum = 0;
			bowler.ChangeUniform(team1Uniform);
			leftSideText.color = new Color(0.2f, 0.65f, 0.95f, 1f);
		    
        }
	    batsman.gameObject.SetActive(true);
	    bowler.gameObject.SetActive(true);
        
		SetPoints();

		// Shows the balls remaining including the one about to be bowled; for example, after two
		// balls it shows 6 - 2 = 4.
		ballsLeftText.text = "BALLS: "+(6-ballsCount);

		// The main camera must carry an AmplifyColorEffect. It stays off unless the rain or slow
		// mode turns it on.
		overCastEffect = Camera.main.GetComponent<AmplifyColorEffect>();
        overCastEffect.enabled = false;

		// The roll is 0..17, plus the first offset, plus 0..(second offset - 1). On the first ball
		// that gives 0..17 + 11 + 0..16, so 11..44, all of which fall to the default normal mode.
		// Only after the offsets decay can low values reach the special modes; any value of 14 or
		// more plays the normal ball.
		int randomValue = UnityEngine.Random.Range(0, 18) + extraRandomAmountToSimplifyGameAtStart + UnityEngine.Random.Range(0, extraExtraRandomAmountToSimplifyGameAtStart);

		// Only the first matching rule applies. After a non-bowling mode, a bowling roll on the
		// first ball of an over becomes 6..21. After bowling that ended in an out (not a wide),
		// bowling repeats. After a wide, a bowling roll moves to 6..10. Two bowling rolls in a row
		// without an out become 23 or 24, the normal mode.
		if(lastRandomValue >= 2 && randomValue <= 1 && ballsCount < 1){
			randomValue += 6 + UnityEngine.Random.Range(0, 15);
		}else if((lastRandomValue >= 0 && lastRandomValue <= 1) && lastRoundBowledOrCaughtOut && !lastBallAWide){
			randomValue = 0;
		}else if(lastBallAWide && randomValue <= 1){
			randomValue += 6+UnityEngine.Random.Range(0, 4);;
		}else if(lastRandomValue <= 1 && randomValue <= 1 && !lastRoundBowledOrCaughtOut){
			randomValue += 23;
		}else if(lastRandomValue == 2 && lastRoundBowledOrCaughtOut && !lastBallAWide){
			randomValue = 2;
		}else if(lastBallAWide && randomValue ==2){
			randomValue += 23;
		}else if(randomValue == 2 && lastRandomValue == 2 && !lastRoundBowledOrCaughtOut){
			randomValue += 23;
		}else if(lastBallAWide && lastRandomValue == 10){
			randomValue = 10;
		}else if(randomValue == 3 && rainEventCount > 2){
			randomValue += 23;
		}

		// Rain sticks. After a rain ball the next ball is forced to rain; after that, each later
		// ball rains with 66% odds, for up to three forced repeats. Trace from rainExtraCount 1:
		// forced (count 0), 66% (count -1), 66% (count -2), then the -2 check fails and the count
		// resets to 1. Forced repeats decrement rainEventCount, which cancels the increment in the
		// rain case, so they don't count toward the limit above.
		if(lastRandomValue == 3){
			if(UnityEngine.Random.value < 0.66f || rainExtraCount > 0){
				if(rainExtraCount > -2){
					randomValue = 3;
					rainEventCount--;
					rainExtraCount--;
				}else{
					rainExtraCount = 1;
				}
			}else{
				rainExtraCount = 1;
			}
		}else{
			rainExtraCount = 1;
		}

        // Applied last, so it beats every rule above, and it also becomes lastRandomValue for the
        // next roll.
        if (forceGameMode >= 0)
        {
            randomValue = forceGameMode;
            Debug.LogError("Forcing Game Mode!");
        }

		// Read before the switch because most modes parent the ball to the bowler's hand so it
		// follows the arm.
		Transform ballBowlerDummyParent = bowler.ballDummy.parent;
		Vector3 ballPosition = bowler.ballDummy.position;
		
        switch (randomValue)
        {
            // Bowling ball mode: the negative factor flips the sign of the bowler's arm rotation
            // and scales it by 1.25.
            case 0:
            case 1:
                ResultText.ShowResultSlow("BOWLING!");

                ball = Instantiate(bowlingBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.ballExtraCatchSize = 0.4f;
                ball.transform.transform.parent = ballBowlerDummyParent;

                bowler.armRotateSpeed *= -1.25f;
                bowler.maxArmRotateSpeed *= 1.15f;
                bowler.maxAngularVelocity *= 0.72f;

                // Gravity is global physics state, so every mode sets it explicitly. The Vector2
                // converts to a Vector3 with z 0.
                Physics.gravity = new Vector2(0, -40);

                batsman.PlayCricket();

                break;
            case 2:

                ResultText.ShowResultSlow("GOLF!");

                ball = Instantiate(golfBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;
                
                bowler.armRotateSpeed *= 1.0f;
                
                batsman.PlayGolf();
                batsman.armRotateSpeed *= 1.7f;
                batsman.maxAngularVelocity *= 1.7f;

                Physics.gravity = new Vector2(0, -40);

                break;
            // Rain mode: the bowler is hidden and the other side's batsman joins, giving two
            // batsmen, each with a set of stumps (side -1 on the left, +1 on the right). The ball
            // is spawned but left inactive. Points come from the stumps handlers or from the 15.5
            // s timeout in Update.
            case 3:

				ResultText.ShowResultSlow("RAIN!");

                bowler.gameObject.SetActive(false);

                if (reversed)
                {
                    batsmanRight.gameObject.SetActive(true);
                    batsmanRight.PlayInRain();

                    Stumps otherStumps = Instantiate(stumpsPrefab, stumptsRightDummyTransform.position, Quaternion.identity) as Stumps;
                    otherStumps.side = 1;
                    stumps.side = -1;

                    batsmanRight.armRigidbody.mass *= 0.5f;
                    batsmanRight.advanceForce *= 2f;
                    batsmanRight.alwaysAdvanceForce *= 1.4f;
                }
                else
                {
                    batsmanLeft.gameObject.SetActive(true);
                    batsmanLeft.PlayInRain();

                    Stumps otherStumps = Instantiate(stumpsPrefab, stumptsLeftDummyTransform.position, Quaternion.identity) as Stumps;
                    otherStumps.side = -1;
                    stumps.side = 1;

                    batsmanLeft.armRigidbody.mass *= 0.5f;
                    batsmanLeft.advanceForce *= 2f;
                    batsmanLeft.alwaysAdvanceForce *= 1.4f;
                }

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                // bowler.ball and ball still get the inactive ball, so ball.soundHolder is
                // available for the rain timeout's clapping clips.
                bowler.ball = ball;
                ball.gameObject.SetActive(false);

                Physics.gravity = new Vector2(0, -40);

                overCastEffect.enabled = true;
                overCastEffect.LutBlendTexture = rainyTexture;
                overCastEffect.BlendAmount = 1f;
				Debug.Log(" Rain!! "+(overCastEffect != null));

                rainEmmitter.enabled = true;

                isRaining = true;

				rainEventCount++;

                // The main batsman keeps 0.66 of its arm mass, while the extra batsman keeps 0.5.
                batsman.PlayInRain();
                batsman.armRigidbody.mass *= 0.66f;
                batsman.advanceForce *= 2f;
                batsman.alwaysAdvanceForce *= 1.4f;
                
                break;
            // Same two-batsman layout as rain, without the weather changes. No ball is
            // instantiated here, so ball keeps whatever the scene assigned.
            case 4:
                // player 

                ResultText.ShowResultSlow("BATSMAN!");

                bowler.gameObject.SetActive(false);

                if (reversed)
                {
                    batsmanRight.gameObject.SetActive(true);
					batsmanRight.PlayCricket();

					Stumps otherStumps = Instantiate(stumpsPrefab, stumptsRightDummyTransform.position, Quaternion.identity) as Stumps;
					otherStumps.side = 1;
					stumps.side = -1;

                }
                else
                {
					batsmanLeft.gameObject.SetActive(true);
					batsmanLeft.PlayCricket();

					Stumps otherStumps = Instantiate(stumpsPrefab, stumptsLeftDummyTransform.position, Quaternion.identity) as Stumps;
					otherStumps.side = -1;
					stumps.side = 1;

                }

                batsman.PlayCricket();

                Physics.gravity = new Vector2(0, -40);

                break;
            case 5:
                // bowling machine drunk

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;

                // JointDrive is a struct, so each drive is copied, its spring cut to 5%, and then
                // assigned back. The upright forces also drop, so both characters wobble.
                ConfigurableJoint[] allConfigurableJointsBatsman = batsman.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBatsman)
                {
                    JointDrive drive = j.angularXDrive;
                    drive.positionSpring *= 0.05f;
                    j.angularXDrive = drive;
                }

                ConfigurableJoint[] allConfigurableJointsBowler = bowler.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBowler)
                {
                    JointDrive drive = j.angularXDrive;
                    drive.positionSpring *= 0.05f;
                    j.angularXDrive = drive;
                }

                CharacterUpright batsmanCharacterUpright = batsman.GetComponentInChildren<CharacterUpright>();
                if (batsmanCharacterUpright != null)
                {
                    batsmanCharacterUpright.uprightForce *= 0.6f;
                }

                CharacterUpright bowlerCharacterUpright = bowler.GetComponentInChildren<CharacterUpright>();
                if (bowlerCharacterUpright != null)
                {
                    bowlerCharacterUpright.uprightForce *= 0.3f;
                }

                bowler.armRotateSpeed *= 1.7f;
                bowler.maxAngularVelocity *= 1.2f;

                // Combined with the line above, the bowler's maxAngularVelocity ends at 1.2 x 0.7
                // = 0.84 of its value.
                bowler.maxAngularVelocity *= 0.7f;
                batsman.armRotateSpeed *= 1.4f;

                batsman.bounceForce *= 1.4f;
                bowler.bounceForce *= 0.7f;

                ResultText.ShowResultSlow("DRUNK!");

                Physics.gravity = new Vector2(0, -50);

                batsman.PlayCricket();
                
                break;
            case 13:
            case 6:
                // slo motion

                ResultText.ShowResultSlow("SLOW!");

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;
                
				// At half time scale, Update drives the overlay blend to (1 - 0.5) x 2 = 1.
				Time.timeScale = 0.5f;
				overCastEffect.enabled = true;
				overCastEffect.LutBlendTexture = timeSlowedTexture;
								
				bowler.armRotateSpeed *= 1.33f;
				bowler.maxArmRotateSpeed *= 1.33f;

                batsman.PlayCricket();

                Physics.gravity = new Vector2(0, -40);

                break;
            case 7:
                // giant

                ResultText.ShowResultSlow("GIANT!");

                // The batsman is moved 1.5 units left when batting on the right and 1.5 units
                // right when batting on the left. Each ConfigurableJoint anchor is scaled by the
                // same 1.5 as the bodies.
                batsman.transform.localScale *= 1.5f;

                if (!reversed)
                {
                    batsman.transform.position -= Vector3.right * 1.5f;
                }
                else
                {
                    batsman.transform.position += Vector3.right * 1.5f;
                }

                ConfigurableJoint[] allConfigurableJointsBatsmanGiant = batsman.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBatsmanGiant)
                {
                    j.anchor *= 1.5f;
                }

                bowler.transform.localScale *= 1.5f;

                ConfigurableJoint[] allConfigurableJointsBowlerGiant = bowler.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBowlerGiant)
                {
                    j.anchor *= 1.5f;
                }

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.localScale = Vector3.one * 0.7f;
                ball.transform.transform.parent = ballBowlerDummyParent;
                ball.ballExtraCatchSize = 0.4f;


                batsman.armRotateSpeed *= 2.4f;
                batsman.maxAngularVelocity *= 2.4f;

                Physics.gravity = new Vector2(0, -40);

                batsman.PlayGiantCricket();

                break;
            case 8:
                // floaty

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;
                
				// Floaty mode: gravity drops to -10 from the usual -40, and masses, forces and
				// spins shrink for both characters.
				bowler.advanceForce *= 0.1f;
                
				bowler.armRotateSpeed *= 0.4f;
                bowler.maxArmRotateSpeed *= 0.4f;
                bowler.maxAngularVelocity *= 0.6f;

                batsman.armRotateSpeed *= 0.3f;

                batsman.advanceForce *= 0.2f;
                batsman.alwaysAdvanceForce *= 0.2f;
                
				batsman.bounceForce *= 0.4f;
                bowler.bounceForce *= 0.4f;

                Rigidbody[] allRigidbodies = batsman.GetComponentsInChildren<Rigidbody>();
                foreach (Rigidbody j in allRigidbodies)
                {
                    j.mass *= 0.5f;
                }

                CharacterMaintainHeight[] allcharacterMaintainHeights = batsman.GetComponentsInChildren<CharacterMaintainHeight>();
                foreach (CharacterMaintainHeight j in allcharacterMaintainHeights)
                {
                    j.pullUpForce *= 0.2f;
                }

                allRigidbodies = bowler.GetComponentsInChildren<Rigidbody>();
                foreach (Rigidbody j in allRigidbodies)
                {
                    j.mass *= 0.5f;
                }
                
				ResultText.ShowResultSlow("FLOATY!");

                Physics.gravity = new Vector2(0, -10);

                batsman.PlayCricket();

                break;
            case 10:
                // beach ball

                ResultText.ShowResultSlow("BEACH!");

                ball = Instantiate(beachBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;

                // The ball's first child is turned about y by -120, 0 or +120 degrees, chosen by
                // Random.Range(0, 3).
                Transform beachBallTransform = ball.transform.GetChild(0);
				beachBallTransform.transform.localEulerAngles = new Vector3(beachBallTransform.transform.localEulerAngles.x, beachBallTransform.transform.localEulerAngles.y - 120 + Random.Range(0, 3) * 120, beachBallTransform.transform.localEulerAngles.z);
                
                bowler.spinAmount = 600;

                Physics.gravity = new Vector2(0, -40);

                batsman.PlayCricket();

                break;
            case 9:
            case 11:

                // tiny
                ResultText.ShowResultSlow("SMALL!");

                // Half size, with joint anchors halved to match. The upright forces rise (12x for
                // the batsman, 4.5x for the bowler) and apply in every pose because
                // onlyApplyWhenGoingUpOrFacingUp is cleared.
                batsman.transform.localScale *= 0.5f;

                ConfigurableJoint[] allConfigurableJointsBatsmanSmall = batsman.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBatsmanSmall)
                {
                    j.anchor *= 0.5f;
                }

                bowler.transform.localScale *= 0.5f;

                ConfigurableJoint[] allConfigurableJointsBowlerSmall = bowler.GetComponentsInChildren<ConfigurableJoint>();
                foreach (ConfigurableJoint j in allConfigurableJointsBowlerSmall)
                {
                    j.anchor *= 0.5f;
                }


                CharacterUpright uprightScript = batsman.GetComponentInChildren<CharacterUpright>();
                if (uprightScript != null)
                {
                    uprightScript.uprightForce *= 12;
                    uprightScript.uprightOffset *= 12;
                    uprightScript.onlyApplyWhenGoingUpOrFacingUp = false;
                }

                uprightScript = bowler.GetComponentInChildren<CharacterUpright>();
                if (uprightScript != null)
                {
                    uprightScript.uprightForce *= 4.5f;
                    uprightScript.uprightOffset *= 12;
                    uprightScript.onlyApplyWhenGoingUpOrFacingUp = false;
                }

                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.localScale = Vector3.one * 0.7f;
                ball.transform.transform.parent = ballBowlerDummyParent;

                batsman.PlayCricket();

                Physics.gravity = new Vector2(0, -30);
                
                break;
            case 12:

                // football
                ResultText.ShowResultSlow("FOOTBALL!");

                ball = Instantiate(footBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;
                
				bowler.spinAmount = 600;

                Physics.gravity = new Vector2(0, -40);

                batsman.PlayCricket();

                break;
            // Every value not listed above lands here, including the 14-and-up rolls produced by
            // the offsets and rerolls.
            default:

                // normal
                ball = Instantiate(cricketBall, bowler.ballDummy.position, ballBowlerDummyParent.rotation) as Ball;
                bowler.ball = ball;
                ball.transform.transform.parent = ballBowlerDummyParent;

                Physics.gravity = new Vector2(0, -40);

                batsman.PlayCricket();

                break;
        }

		// The wide memory is cleared now that the roll has used it; NextRound sets it again from
		// currentBallAWide. lastRandomValue stores the adjusted value, so after a bowling roll is
		// moved to 23, the next roll compares against 23.
		lastBallAWide = false;
		lastRandomValue = randomValue;
	}

	public static bool IsReversed(){
		return reversed;
	}	

	/// <summary>
	/// Needs the instance from Start. The left text shows player 1 and the right text shows player
	/// 2.
	/// </summary>
	protected static void SetPoints()
    {
        instance.rightSideText.text = player2Points.ToString();
        instance.leftSideText.text = player1Points.ToString();
	}

	// Update is called once per frame
	void Update () {
		// The overlay is on only in the rain and slow modes. In rain it times the ball; otherwise
		// its blend tracks time scale, so 0.5 gives 1 and 1 gives 0.
		if(overCastEffect != null && overCastEffect.enabled){
            if (isRaining)
            {
                overCastTime += Time.deltaTime;
                // After 15.5 s of rain, the batting side scores 4 or 2 with even odds, a clapping
                // clip plays (indices 2-3 for four, 0-1 for two), and the ball ends as out of
                // bounds.
                if (overCastTime > 15.5f)
                {

                    if (UnityEngine.Random.value > 0.5f)
                    {
                        ResultText.ShowResultSlow("4");
						ScorePoints(4);
						Sound.GetInstance().PlaySoundEffect(ball.soundHolder.clapping[2 + UnityEngine.Random.Range(0, 2)], 0.4f);
                    }
                    else
                    {
                        ResultText.ShowResultSlow("2");
						Sound.GetInstance().PlaySoundEffect(ball.soundHolder.clapping[0 + UnityEngine.Random.Range(0, 2)], 0.35f);
						ScorePoints(2);
                    }

                    BallOutOfBounds();
                    // Overrides the 0.75 s that RestartRound may have just set, giving 1.9 s.
                    instance.roundRestartDelay = 1.9f;
                    // Pushed far negative so the timeout can't fire again before the reload.
                    overCastTime = -100f;
                }
            }
            else
            {
                overCastEffect.BlendAmount = (1f - Time.timeScale) * 2f;
            }
        }
		// Only this path counts the ball. For example, the last ball of an over takes ballsCount
		// from 5 to 6, and the next Start swaps sides.
		if(roundRestartDelay > 0){
			roundRestartDelay -= Time.deltaTime;
			if(roundRestartDelay <= 0){
				ballsCount++;
				NextRound();
			}
		}
		// While a wide is pending, the normal countdown is zeroed every frame, so the reload comes
		// from here and ballsCount is not incremented.
		if(wideRoundRestartDelay > 0){
            roundRestartDelay = 0;
			wideRoundRestartDelay -= Time.deltaTime;
			if(wideRoundRestartDelay <= 0){
				NextRound();
			}
		}
		// Return reloads the current scene and Escape loads the Join scene. Neither call clears
		// the static match state.
		if(Input.GetKeyDown(KeyCode.Return)){
			Application.LoadLevel (Application.loadedLevel);
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel ("Join");
		}
	}

	/// <summary>
	/// Copies this ball's flags for the next roll, then reloads the scene for the next ball. Once
	/// either score reaches maxPoints, it loads the Buckingham scene only if the side batting this
	/// ball leads and wasn't out. For example, with reversed false, player 2 on 102 and player 1 on
	/// 98 goes there, while player 1 reaching 100 while bowling just reloads.
	/// </summary>
	private void NextRound()
	{
		lastBallAWide = currentBallAWide;
		lastRoundBowledOrCaughtOut = currentBallBowledOrCaughtOut;

		if(player1Points >= maxPoints || player2Points >= maxPoints){
			if(player2Points > player1Points && !reversed && !currentBallBowledOrCaughtOut){
				Application.LoadLevel("Buckingham");
			}else if(player1Points > player2Points && reversed && !currentBallBowledOrCaughtOut){
				Application.LoadLevel("Buckingham");
			}else{
				Application.LoadLevel(Application.loadedLevel);
			}
		}else{
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	/// <summary>
	/// Credits the batting side: player 1 when reversed, player 2 otherwise. Calls made before
	/// Start sets instance are ignored.
	/// </summary>
	public static void ScorePoints(int points)
	{
		if (instance != null) {
            if (reversed)
            {
				player1Points += points;
                instance.leftShakeScore.ShakeScore(1.0f);
            }
            else
            {
				player2Points += points;
                instance.rightShakeScore.ShakeScore(1.0f);
            }
			SetPoints();
		}
	}

	/// <summary>
	/// Side-fixed version used when the stumps on one side fall, whoever is batting.
	/// </summary>
	public static void ScorePointsLeft(int points)
	{
		if (instance != null) {
			player1Points += points;
			instance.leftShakeScore.ShakeScore(1.0f);
			SetPoints();
		}
	}

	public static void ScorePointsRight(int points)
	{
		if (instance != null) {
			player2Points += points;
			instance.rightShakeScore.ShakeScore(1.0f);
			SetPoints();
		}
	}

	/// <summary>
	/// Any number other than 0 reads player 2.
	/// </summary>
	public static int GetPoints(int playerNum){
		if (playerNum == 0) {
			return player1Points;
		} else {
			return player2Points;
		}
	}
	
	/// <summary>
	/// Arms the standard restart, then marks the ball so BallIsAlreadyOutOfBounds reports it.
	/// </summary>
	public static void BallOutOfBounds()
	{
	    RestartRound();
		ballOutOfBounds = true;
	}

	/// <summary>
	/// Arms a 0.75 s restart only when no restart or wide is already pending, so the first event of
	/// a ball wins. For a legal ball it updates the display early: at ballsCount 5 it shows 0, adds
	/// 0.35 s (1.1 s in total) and flashes the display.
	/// </summary>
	public static void RestartRound()
	{
		if(instance != null && instance.wideRoundRestartDelay <= 0 && instance.roundRestartDelay <= 0){
			instance.roundRestartDelay = 0.75f;
			if(!currentBallBowledOrCaughtOut && !currentBallAWide){
				instance.ballsLeftText.text = "BALLS:"+(6-(ballsCount+1));
				if((ballsCount+1) >= 6){
					instance.roundRestartDelay += 0.35f;
					BallsLeftDisplay.Flash();
				}
			}
		}
	}

    /// <summary>
    /// Overwrites any pending delay without the guards in RestartRound, so callers can lengthen or
    /// shorten it.
    /// </summary>
    public static void ForceRestartRound(float restartDelay = 0.75f)
    {
        instance.roundRestartDelay = restartDelay;
    }

    /// <summary>
    /// Starts the wide countdown only once; further wides leave the running timer alone.
    /// </summary>
    public static void RestartRoundWide()
	{
		if(instance != null && instance.wideRoundRestartDelay <= 0){
			instance.wideRoundRestartDelay = 0.75f;
		}
	}

	public static bool StumpsAreIntact()
	{
		return instance.stumpsIntact;
	}

	public static bool IsBowledOrCaughtOutAlready()
	{
		return currentBallBowledOrCaughtOut;
	}

	/// <summary>
	/// The left stumps fell. If the left batsman is batting (reversed), this is an out; otherwise
	/// only the ball ends. Either way player 2 gains 4 points, or 2 with even odds while it is
	/// raining.
	/// </summary>
	public static void StumpsKnockedOutLeft()
	{
		instance.stumpsIntact = false;
		if(reversed){
            BatsmanBowledOut();
        }
        else
        {
            ForceRestartRound();
		}

        if (IsRaining() && UnityEngine.Random.value > 0.5f)
        {
            ScorePointsRight(2);
            ResultText.ShowResult("2");
        }
        else
        {
		    ScorePointsRight(4);
		    ResultText.ShowResult("4");
		}
	}

    /// <summary>
    /// Mirror of StumpsKnockedOutLeft for the right stumps, crediting player 1 and putting out the
    /// right batsman when reversed is false.
    /// </summary>
    public static void StumpsKnockedOutRight()
	{
        instance.stumpsIntact = false;
        if (reversed)
        {
            ForceRestartRound();
        }
        else
        {
            BatsmanBowledOut();
            
		}

        if (IsRaining() && UnityEngine.Random.value > 0.5f)
        {
            ScorePointsLeft(2);
            ResultText.ShowResult("2");
        }
        else
        {
            ScorePointsLeft(4);
            ResultText.ShowResult("4");
        }
	}

	/// <summary>
	/// Main out path: shows OUT and a red background. The first out of a ball runs
	/// BatsmanBowledOut; a repeat only requests a restart, which RestartRound ignores if one is
	/// pending. Both paths then make sure at least 1.25 s pass before the reload.
	/// </summary>
	public static void StumpsKnockedOut()
	{
        ResultText.ShowResult("OUT");
		SetBackgroundRed();
		instance.stumpsIntact = false;

		if(!currentBallBowledOrCaughtOut){
			BatsmanBowledOut();
			if(instance.roundRestartDelay < 1.25f)
            {
				instance.roundRestartDelay = 1.25f;
			}
		}else{
			RestartRound();
			if(instance.roundRestartDelay < 1.25f)
            {
				instance.roundRestartDelay = 1.25f;
			}
		}

	}

	/// <summary>
	/// Setting ballsCount to 6 makes Update's increment reach 7, so the next Start swaps sides
	/// however many balls were left.
	/// </summary>
	private static void BatsmanBowledOut()
	{
		currentBallBowledOrCaughtOut = true;
		currentBallAWide = false;
		ballsCount = 6;
        ForceRestartRound();
		ChangeBatsman();
	}

	/// <summary>
	/// Player numbers other than 0 and 1 give 0.
	/// </summary>
	public static int GetInningsCount(int playerNum)
	{
		if(playerNum == 0){
			return player1InningsCount;
		}else if(playerNum == 1){
			return player2InningsCount;
		}else{
			return 0;
		}
	}

	/// <summary>
	/// Counts an innings for the batting player: player 1 when reversed, player 2 otherwise.
	/// </summary>
	private static void ChangeBatsman()
	{
		if(reversed){
			player1InningsCount++;
		}else{
			player2InningsCount++;
		}
	}

	private static void ChangeBowler()
	{
		if(reversed){player2InningsCount++;}else{player1InningsCount++;}
	}

	public static bool IsAlreadyWide()
	{
		return currentBallAWide;
	}

	/// <summary>
	/// Only the first wide of a ball scores the single point. The flag also stops RestartRound from
	/// updating the balls text.
	/// </summary>
	public static void Wide()
	{
		if(!currentBallAWide){
			ScorePoints(1);
		}
		RestartRoundWide();
		currentBallAWide = true;
	}

	/// <summary>
	/// Clears both the countdown and the flag, so the ball goes on as a legal one and a later
	/// restart counts it normally.
	/// </summary>
	public static void CancelWide()
	{
		instance.wideRoundRestartDelay = 0;
		currentBallAWide = false;
	}

	public static bool BallIsAlreadyOutOfBounds()
	{
		return ballOutOfBounds;
	}

	/// <summary>
	/// ForceRestartRound runs on every call and resets the delay to 0.75 s. The out bookkeeping,
	/// the red background and the 1.25 s minimum apply only to the first out of a ball.
	/// </summary>
	public static void CaughtOut()
	{
        ForceRestartRound();
		if(!currentBallBowledOrCaughtOut){
			currentBallBowledOrCaughtOut = true;
			currentBallAWide = false;
			ballsCount = 6;

			ChangeBatsman();

			SetBackgroundRed();

			if(instance.roundRestartDelay < 1.25f)
            {
				instance.roundRestartDelay = 1.25f;
			}
		}
	}

	public static void SetBackgroundRed()
	{
		ResultText.ChangeColor(new Color(0.95f, 0.47f, 0.4f));
		BackgroundCamera.SetBackgroundColor(new Color(0.8f, 0.14f, 0.1f));
	}

    public static bool IsRaining()
    {
        return instance != null && instance.isRaining;
    }

    public static bool IsKnightingCeremony()
    {
        return instance != null && instance.isRaining;
    }

    /// <summary>
    /// Starts a new match by clearing scores, innings, the over count, the roll offsets and the
    /// rain count. reversed, lastRandomValue, rainExtraCount and maxPoints keep their values.
    /// </summary>
    public static void Reset(){
		player1Points = 0;
		player2Points = 0;
		player1InningsCount = 0;
		player2InningsCount = 0;

		ballsCount = 0;

		extraRandomAmountToSimplifyGameAtStart = 13;
		extraExtraRandomAmountToSimplifyGameAtStart = 17;

		rainEventCount = 0;
	}

	public static void SetWinningPointsCount(int points){
		maxPoints = points;
	}
}
