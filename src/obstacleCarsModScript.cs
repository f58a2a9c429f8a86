/*
 * Spawns and schedules the road hazards of an endless driving game: a fixed pool of ten obstacle
 * cars, ramps, barricades, gold-coin layouts, magnet pickups and boss cars, all placed relative to
 * the player car's position. Update runs each frame and does nothing while a tutorial, pause or
 * resume wait is active. Otherwise it drives updateGoldCoinsProgression, which fires
 * executeCarPatterns when the most recently placed car has passed the player and a wait interval
 * has elapsed. executeCarPatterns picks a frenzy, move, coin, ramp or barricade pattern from
 * counters, random rolls and a score-based difficulty state, and every pattern places cars through
 * setCarAtPos or setCarAtCoin, which reuse pool slots in ring order. Update also separates
 * overlapping cars, starts a boss once its timer threshold passes, and shows neighbours' saved
 * scores as pins as the player's score overtakes them.
 */
using UnityEngine;

public class obstacleCarsModScript : MonoBehaviour
{
	//the opponent car object reference
	private GameObject[] opponentCarObj1;
	/// <summary>
	/// Assigned in the inspector; triggerBossCar and updateBossCar drive it through its
	/// bosscarScript, and every pool car is given its position each frame in Update.
	/// </summary>
	public GameObject bossCarObj;
	/// <summary>
	/// Prefab cloned totalCarCount times in Start to build the obstacle car pool.
	/// </summary>
	public GameObject opponentCar1;
	private GameObject ob_car_prog_ref;
	private float carIntervalTime = 3.0f;
	/// <summary>
	/// Size of the obstacle car pool. opponentCarObj1 has this many slots and oppCarCount wraps at
	/// this count, so a pattern that places more cars than this reuses its own earlier cars.
	/// </summary>
	private int totalCarCount = 10;
	private Vector3[] prog_carPos;
	/// <summary>
	/// Ring index of the next pool slot that setCarAtPos or setCarAtCoin will overwrite; it runs
	/// from 0 to totalCarCount-1 and then wraps to 0.
	/// </summary>
	private int oppCarCount;
	private GameObject playerCarRef;
	private Vector3 playerCarPos;
	private float prog_timer;
	private int prog_patternNumber;
	private int prog_car_count;
	
	private GameObject coinsObjRef;
	/// <summary>
	/// Next ramp layout, cycled 1 to 13 by triggerRampPattern after each use.
	/// </summary>
	private int rampPatternNum = 1;
	private GameObject ingameHudRef;
	/// <summary>
	/// Barricade layout counter. triggerBarricadePattern advances it before reading it, so starting
	/// from 1 the first barricade uses layout 2 and the cycle runs 2 to 11.
	/// </summary>
	private int barricadePatternNum = 1;
	private GameObject localScoreModRef;
	private int moveCarCounter;
	/// <summary>
	/// Distance ahead of the player car, along z, at which triggerRampPattern places its ramps.
	/// </summary>
	private int rampZOffset = 100;
	private GameObject envObj;
	private GameObject copAIObj;
	private int currPattern = 1;
	
	private GameObject gameFXRef;
	private GameObject trackLayoutObjRef;
	/// <summary>
	/// Next coin layout used by triggerCoinPattern, cycling 1 to 19. Starting at 7 means the first
	/// coin pattern places no cars. It is exposed through getGoldCoinPattern and
	/// setGoldCoinPattern.
	/// </summary>
	private int coinPatternNum = 7;
	private GameObject powerupObjRef;
	/// <summary>
	/// Distance ahead of the player car that serves as the base z of coin, move and frenzy patterns
	/// and of magnet drops.
	/// </summary>
	private float opponentCarPatternZOffset = 70.0f;
	/// <summary>
	/// Next frenzy layout: 54 to 64 at difficulty state 0, 65 to 76 at states 1 and 2.
	/// </summary>
	private int frenzyPatternNum = 54;
	/// <summary>
	/// Position in the move/coin cycle of executeCarPatterns. A coin pattern runs only when it is
	/// 0, and it wraps from 5 to 0. It is exposed through getGoldCoinPatternCount and
	/// setGoldCoinPatternCount.
	/// </summary>
	private int showGoldCoinPattern = 1;
	/// <summary>
	/// Six boss thresholds, filled in Start and compared against currBossTriggerTimer, which
	/// accumulates seconds of play.
	/// </summary>
	private int[] bossTriggerScores;
	private int currBossNum;
	/// <summary>
	/// Current boss threshold, taken from bossTriggerScores[currBossNum]. It keeps the last value
	/// once all six bosses have been triggered.
	/// </summary>
	private float bossTriggerGameScore = 50.0f;
	private float gameplayTime;
	private bool aiState_becoming_difficult;
	private int aiState = 0;
	private int currAIState = 0;
	private int currcarPattern = 0;
	private bool varyCarSpeed = false;
	private bool varyCarMoveStatus = false;
	private int gameScore;
	private int _tmpAIState = 0;
	private bool magnetDropStatus = false;
	private bool barricadeTriggerStatus = false;
	private bool barricadeOnSceneStatus = false;
	private float goldPlayDelta;
	private bool showGoldCoin = false;
	private int diffHardCoinIndex;
	/// <summary>
	/// Index into the move-pattern table. It is stepped in order at difficulty 0 and drawn at
	/// random at states 1 and 2, and it can be read or written from outside through
	/// getCarPatternNumber and setCarPatternNumber.
	/// </summary>
	private int movePatternNum = 0;
	private bool disablefrenzyPatternStatus = false;
	/// <summary>
	/// Difficulty state 0, 1 or 2. executeCarPatterns raises it at scores of 30000 and 60000, it
	/// can be set from outside, and ResetAllObstacleCars puts it back to 0.
	/// </summary>
	private int gamePatternDifficultyState = 0;
	private int numPatternsExecuted = 0;
	private bool rampTriggerStatus = false;
	
	/// <summary>
	/// Counts executeCarPatterns ticks toward the next ramp, which fires once this reaches 6, while
	/// showBarricadePattern does the same for barricades at 8. Both are held at 0 while the score
	/// is below 1500.
	/// </summary>
	private int showRampPattern = 0;
	private int showBarricadePattern = 0;
	
	/// <summary>
	/// True from triggerBossCar until the boss script reports defeat; while it is set,
	/// executeCarPatterns places nothing.
	/// </summary>
	private bool bossCarInProgress = false;
	/// <summary>
	/// Seconds of play added on each updateGoldCoinsProgression call and compared with
	/// bossTriggerGameScore.
	/// </summary>
	private float currBossTriggerTimer;
	
	/// <summary>
	/// Pool slot whose car carries the neighbour score pin. It is set to oppCarCount when a
	/// neighbour's score is passed.
	/// </summary>
	private int localScorePinIndex;
	private bool doOnceLocalScorePin;
	private bool showLocalScorePin;
	private int nextLocalPinScore;
	private int neighbourCount;
	private int currentNeightbourIndex;
	private bool nomoreNeighboursStatus;
	private string localScoreName = "Alex";
	private int localScoreValue = 26146;
	/// <summary>
	/// Neighbour scores sorted ascending, so the lowest is reached first; originallocalScorePins
	/// keeps the order read from PlayerPrefs so names can be matched back.
	/// </summary>
	private int[] localScorePins;
	private int[] originallocalScorePins;
	private string[] localScoreNames;
	private string[] sortedlocalScoreNames;
	/// <summary>
	/// For each sorted entry, the index of that neighbour in the original PlayerPrefs order; it is
	/// passed to the HUD with the pin.
	/// </summary>
	private int[] localPinsTextureId;
	/// <summary>
	/// Seconds the current pin has been shown; the pin hides at 5.
	/// </summary>
	private float showPinTimerDelay;
	private bool doonceShowPinFeedback = false;
	private float goldCoinTimeDelta;
	private float dropPatternTimer;
	/// <summary>
	/// Default seconds between pattern ticks. currgoldCoinTime is reset to this after each tick
	/// unless a ramp (5 s) or a barricade (10 s) has just run.
	/// </summary>
	private float goldCoinTime = 3.0f;
	private float currgoldCoinTime = 3.0f;
	private float updateScriptTime;
	
	/// <summary>
	/// Records that effects were paused, so that resumeFX is called once, on the first unpaused
	/// frame.
	/// </summary>
	private bool dooncepause = false;
	
	// Use this for initialization
	void Start ()
	{
		// Builds the pool. Each car is cloned from opponentCar1, parked 1000 units behind the
		// origin at a random x between -3 and 3, and given a lane number that cycles 0 to 5, so
		// the ten cars get 0,1,2,3,4,5,0,1,2,3.
		opponentCarObj1 = new GameObject[totalCarCount];
		Vector3 parkPos = new Vector3(0.0f, 0.0f, 0.0f);
		float randx = 0.0f;
		int currLaneNum = 0;
		for(int j = 0; j < totalCarCount; j++)
		{
			randx = Random.Range(-3.0f,3.0f);
			opponentCarObj1[j] = (GameObject) Instantiate(opponentCar1);
			parkPos.x = randx;
			parkPos.y = 0.0f;
			parkPos.z = -1000.0f;
			opponentCarObj1[j].GetComponent<obstacleCarObjects>().init(parkPos, currLaneNum);
			if(currLaneNum >= 5)
			{
				currLaneNum = 0;
			}
			else
			{
				currLaneNum++;
			}
			
			currBossNum = 0;
			bossTriggerScores = new int[6];
		}
		
		// Boss thresholds in seconds of accumulated play; the first boss is due once
		// currBossTriggerTimer passes 60.
		bossTriggerScores[0] = 60;
		bossTriggerScores[1] = 180;
		bossTriggerScores[2] = 360;
		bossTriggerScores[3] = 540;
		bossTriggerScores[4] = 720;
		bossTriggerScores[5] = 900;
		bossTriggerGameScore = bossTriggerScores[0];
		
		ob_car_prog_ref = GameObject.FindGameObjectWithTag("carpatternMod");
		prog_carPos = new Vector3[3];
		// prog_carPos has to be allocated before resetCarPatternModule writes into its three
		// entries.
		resetCarPatternModule();
		playerCarRef = GameObject.FindGameObjectWithTag("Player");
		
		// Runs after the pool exists, because checkForLocalScore later attaches pins to pool cars.
		setupLocalScorePins();
	}
	
	/// <summary>
	/// Looks up the collaborating objects by tag before any Start runs; FindGameObjectWithTag
	/// returns null when no active object carries the tag.
	/// </summary>
	void Awake()
	{
		ob_car_prog_ref = GameObject.FindGameObjectWithTag("carpatternMod");
		playerCarRef = GameObject.FindGameObjectWithTag("Player");
		coinsObjRef = GameObject.FindGameObjectWithTag("coinsMod");
		ingameHudRef = GameObject.FindGameObjectWithTag("ingamehud");
		localScoreModRef = GameObject.FindGameObjectWithTag("localScoreMod");
		envObj = GameObject.FindGameObjectWithTag("envfx");
		copAIObj = GameObject.FindGameObjectWithTag("copai");
		gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
		trackLayoutObjRef = GameObject.FindGameObjectWithTag("tracklayout");
		powerupObjRef = GameObject.FindGameObjectWithTag("powerupsMod");
	}
	
	/// <summary>
	/// Clears the pattern timing state, including gameplayTime, which gates the early-game delay,
	/// the weather events and the cop car. It is called from Start and from ResetAllObstacleCars.
	/// </summary>
	private void resetCarPatternModule()
	{
		prog_carPos[0].Set(0.0f, 0.0f, 0.0f);
		prog_carPos[1].Set(0.0f, 0.0f, 0.0f);
		prog_carPos[2].Set(0.0f, 0.0f, 0.0f);
		gameplayTime = 0.0f;
		aiState_becoming_difficult = false;
		aiState = 0;
		currAIState = 0;
		currcarPattern = 0;
		varyCarSpeed = false;
		_tmpAIState = 0;
		moveCarCounter = 0;
		numPatternsExecuted = 0;
	}
	
	/// <summary>
	/// Parks every pool car back at z -1000 with a fresh random x, and resets pins, pattern timing
	/// and difficulty state. Boss progress (currBossNum, currBossTriggerTimer, bossCarInProgress),
	/// the neighbour index and the ramp, barricade, coin, move and frenzy cycle counters are not
	/// touched here.
	/// </summary>
	public void ResetAllObstacleCars()
	{
		Vector3 parkPos = new Vector3(0.0f, 0.0f, 0.0f);
		float randx = 0.0f;
		for(int j = 0; j < totalCarCount; j++)
		{
			randx = Random.Range(-3.0f,3.0f);
			parkPos.x = randx;
			parkPos.y = 0.0f;
			parkPos.z = -1000.0f;
			if(opponentCarObj1[j] != null)
			{
				opponentCarObj1[j].GetComponent<obstacleCarObjects>().Reset(true, parkPos, 15.0f, 15.0f, false, false, false, 0, 0.0f);
			}
		}
		
		// Pin display state is cleared, but currentNeightbourIndex and nomoreNeighboursStatus keep
		// their values, so neighbours already passed are not shown again.
		localScorePinIndex = 0;
		doOnceLocalScorePin = false;
		showLocalScorePin = false;
		nextLocalPinScore = 0;
		
		resetCarPatternModule();
		
		gamePatternDifficultyState = 0;
	}
	
	/// <summary>
	/// Places the next pool car beside coin _index of the current coin layout, shifted across the
	/// road by _xOffSet. Moving cars start 8 units further back: for a coin at z 120 and _zOffSet
	/// 0, a stationary car sits at 120 and a moving one at 112. The speeds passed here are used as
	/// given and are not scaled by the player's speed.
	/// </summary>
	private void setCarAtCoin(int _index, float _xOffSet, float _zOffSet, bool _stationary, float _carSpeed, float _postChangeSpeed)
	{
		Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
		carpos = coinsObjRef.GetComponent<coinsScript>().getCoinPos(_index);
		carpos.x += _xOffSet;
		if(_stationary)
		{
			carpos.z += _zOffSet;
		}
		else
		{
			carpos.z += (_zOffSet - 8.0f);
		}
		// Overwrites the slot at oppCarCount whether or not its car is still on the road, then
		// advances the ring index with wraparound.
		opponentCarObj1[oppCarCount].GetComponent<obstacleCarObjects>().Reset(true, carpos, _carSpeed, _postChangeSpeed, true, _stationary, false, 0, 200.0f);
		if(oppCarCount >= (totalCarCount-1))
		{
			oppCarCount = 0;
		}
		else
		{
			oppCarCount++;
		}
	}
	
	/// <summary>
	/// Places the next pool car at _pos with speeds that follow the current player speed. Initial
	/// speed is player speed × _percentileWRTPlayerCarSpeed × 1.25, and post-change speed uses
	/// _percentilepostChangeSpeed the same way. Because callers pass the post-change percentile
	/// first, setCarAtPos(p, -10, 0, 0.4f, 0.3f, 300) at player speed 40 starts the car at 15 and
	/// changes it to 20. A pair of zeros gives both speeds 0. Lane number and lane-change speed go
	/// to Reset unchanged.
	/// </summary>
	public void setCarAtPos(Vector3 _pos, int _laneNumber, float _carSpeed, float _percentilepostChangeSpeed, float _percentileWRTPlayerCarSpeed, float _laneChangeSpeed)
	{
		float currplayerCarSpeed = playerCarRef.GetComponent<playerCarScript>().getPlayerCarSpeed();
		float carSpeed = currplayerCarSpeed * _percentileWRTPlayerCarSpeed*1.25f;
		float postChangeSpeed = currplayerCarSpeed * _percentilepostChangeSpeed*1.25f;
		opponentCarObj1[oppCarCount].GetComponent<obstacleCarObjects>().Reset(true, _pos, carSpeed, postChangeSpeed, true, false, true, _laneNumber, _laneChangeSpeed);
		if(oppCarCount >= (totalCarCount-1))
		{
			oppCarCount = 0;
		}
		else
		{
			oppCarCount++;
		}
	}
	
	public bool getMagnetDropStatus()
	{
		return magnetDropStatus;
	}
	
	/// <summary>
	/// Places ramp layout rampPatternNum 100 units ahead of the player car, at y 0.24, in one, two
	/// or three of the lanes x -2, 0 and 2, plus one to three cars just before or beyond the ramps.
	/// It then advances the layout, wrapping from 13 to 1. rampTriggerStatus makes
	/// updateGoldCoinsProgression wait 5 s before the next tick.
	/// </summary>
	private void triggerRampPattern(int _diffType)
	{
		Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
		rampTriggerStatus = true;
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		
		Vector3 validRampPos;
		validRampPos = new Vector3();
		validRampPos = playerCarPos;
		validRampPos.z += rampZOffset;
		validRampPos.y = 0.24f;
		
		int _rampNumber = 0;
		int _posType = 0;
		_rampNumber = rampPatternNum;
		// The layout number is read once into _rampNumber before the counter changes, so exactly
		// one of the thirteen blocks below runs.
		if(_rampNumber == 1)
		{
			
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			{
				// Cars copy validRampPos, so they also take its y of 0.24. This first car has both
				// speeds 0 and stands 7 units beyond the ramp; the second, 4 units short of it,
				// starts at 0.3 and changes to 0.4 of the scaled player speed.
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 300.0f);
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-4.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 2)
		{
			
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			{
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-4.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-4.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 3)
		{
			
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 400.0f);
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 4)
		{
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z-10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
				
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z+7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 5)
		{
			
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			carpos = validRampPos;
			carpos.x = 2.0f;
			carpos.z = validRampPos.z-11.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
			
			carpos = validRampPos;
			carpos.x = 2.0f;
			carpos.z = validRampPos.z-17.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			
			carpos = validRampPos;
			carpos.x = -2.0f;
			carpos.z = validRampPos.z+10.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
		}
		
		if(_rampNumber == 6)
		{
			// Layouts 6 to 13 place two or three ramps side by side. validRampPos.x is changed
			// between calls, so each car below copies the last x set before overriding it.
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-11.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-17.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 7)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z-1.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-17.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 8)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z-1.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
				
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-17.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_rampNumber == 9)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			// Layout 9 fills all three lanes with ramps, and its single car starts 7 units short
			// of them in the middle lane.
			carpos = validRampPos;
			carpos.x = 0.0f;
			carpos.z = validRampPos.z-7.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
		}
		
		if(_rampNumber == 10)
		{
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			
			carpos = validRampPos;
			carpos.x = 0.0f;
			carpos.z = validRampPos.z-7.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
			
			carpos.x = -2.0f;
			carpos.z = validRampPos.z-15.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
		}
		
		if(_rampNumber == 11)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+7.0f;
				
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 400.0f);
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
			}
		}
		
		if(_rampNumber == 12)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 400.0f);
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-2.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
			}
		}
		
		if(_rampNumber == 13)
		{
			validRampPos.x = -2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(validRampPos);
			{
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-22.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 400.0f);
			}
		}
		
		// Advances the layout for the next ramp tick, wrapping 13 back to 1.
		if(rampPatternNum >= 13)
		{
			rampPatternNum = 1;
		}
		else
		{
			rampPatternNum++;
		}
	}
	
	/// <summary>
	/// Advances barricadePatternNum first and then builds that layout. Layouts 2 to 6 put a
	/// barricade 300 units ahead at x -0.67, with cars and ramps between the player and it. Layouts
	/// 7 to 11 put it 150 units ahead at x 0.67, with cars and ramps beyond it.
	/// barricadeTriggerStatus makes the next tick wait 10 s.
	/// </summary>
	private void triggerBarricadePattern(int _diffType)
	{
		Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
		barricadeTriggerStatus = true;
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		
		Vector3 validRampPos;
		validRampPos = new Vector3();
		validRampPos = playerCarPos;
		
		validRampPos.y = 0.24f;
		
		int _barricadeNumber = 0;
		int _posType = 0;
		
		
		// Advancing before reading means the layout used is always the one after the stored value;
		// 11 wraps to 2.
		if(barricadePatternNum >= 11)
		{
			barricadePatternNum = 2;
		}
		else
		{
			barricadePatternNum++;
		}
		_barricadeNumber = barricadePatternNum;
		
		if(_barricadeNumber == 2 || _barricadeNumber == 1)
		{
			
			validRampPos.x = -0.67f;
			validRampPos.z +=300.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
			
			{
				// Worked example with the player at z 1000: the barricade sits at 1300 and the
				// three cars at 1086, 1106 and 1146, all ahead of the player.
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-214.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-194.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-154.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_barricadeNumber == 3)
		{
				
			validRampPos.x = -0.67f;
			validRampPos.z +=300.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
			validRampPos.x = 0.0f;
			// The ramp goes 150 units short of the barricade, which is 150 ahead of the player. It
			// is passed as a new vector, so validRampPos keeps the barricade z for the cars below.
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z - 150.0f));
			{
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-144.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-144.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.01f, 0.01f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-174.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		if(_barricadeNumber == 4)
		{
				
			validRampPos.x = -0.67f;
			validRampPos.z +=300.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
			
			validRampPos.x = 2.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z - 150.0f));
			
			{
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-194.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-144.0f;
				// A percentile of 0.01 gives about one percent of the scaled player speed, 0.5 at
				// a player speed of 40, so this car barely moves beside the ramp.
				setCarAtPos(carpos, -10, 0.0f, 0.01f, 0.01f, 300.0f);
			}
		}
		
		if(_barricadeNumber == 5)
		{
			validRampPos.x = -0.67f;
			validRampPos.z +=300.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
			validRampPos.x = 0.0f;
			trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z - 150.0f));
			{
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-214.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-164.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.3f, 450.0f);
			}
		}
		
		if(_barricadeNumber == 6)
		{
			
			{
				validRampPos.x = -0.67f;
				validRampPos.z +=300.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				validRampPos.x = 0.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z - 180.0f));
				validRampPos.x = 2.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z - 180.0f));
				
				carpos = validRampPos;
				carpos.x = 2.0f;
				carpos.z = validRampPos.z-98.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 500.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z-174.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 450.0f);
			}
		}
		
		if(_barricadeNumber == 7)
		{
			
			{
				// Positive x mirrors layouts 2 to 6. Every car and ramp in layouts 7 to 11 is
				// offset past the barricade, so the player reaches the barricade first.
				validRampPos.x = 0.67f;
				validRampPos.z +=150.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+40.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+20.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+4.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.25f, 300.0f);
			}
		}
		
		if(_barricadeNumber == 8)
		{
			
			{
				validRampPos.x = 0.67f;
				// Worked example with the player at z 1000: barricade at 1150, ramp at 1190, and
				// cars at 1204, 1196 and 1164.
				validRampPos.z +=150.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				
				validRampPos.x = 0.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z + 40.0f));
				
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+54.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+46.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 300.0f);
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+14.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.25f, 300.0f);
			}
		}
		
		if(_barricadeNumber == 9)
		{
			
			{
				validRampPos.x = 0.67f;
				validRampPos.z +=150.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				
				validRampPos.x = -2.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z + 50.0f));
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+45.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+20.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.4f, 0.3f, 300.0f);
			}
		}
		
		
		if(_barricadeNumber == 10)
		{
			{
				validRampPos.x = 0.67f;
				validRampPos.z +=150.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				
				validRampPos.x = 0.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z + 50.0f));
				
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+14.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+35.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.3f, 450.0f);
			}
		}
		
		if(_barricadeNumber == 11)
		{
			{
				validRampPos.x = 0.67f;
				validRampPos.z +=150.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerBarricadeAtPos(validRampPos);
				
				validRampPos.x = 0.0f;
				// Layout 11 has two ramps, 30 and 110 units beyond the barricade, with a
				// zero-speed car 6 units past each.
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z + 30.0f));
				
				validRampPos.x = -2.0f;
				trackLayoutObjRef.GetComponent<tracklayoutScript>().triggerRampAtPos(new Vector3(validRampPos.x, validRampPos.y, validRampPos.z + 110.0f));
				
				carpos = validRampPos;
				carpos.x = -2.0f;
				carpos.z = validRampPos.z+116.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 500.0f);
				
				carpos = validRampPos;
				carpos.x = 0.0f;
				carpos.z = validRampPos.z+36.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 450.0f);
			}
		}
	}
	
	/// <summary>
	/// Lays out coin layout coinPatternNum 70 units ahead of the player and, for layouts 0 to 6, 10
	/// and 11, places cars beside it; the other layouts are coins only. The layout id passed to
	/// coinsScript is 8, 7, 6, 5, 3, 2 for patterns 1 to 6 and the pattern number plus 2 for 7 to
	/// 19. setGoldGoinsAtPos runs before setCarAtCoin, which reads the coin positions it has just
	/// laid out. The layout then advances from 1 to 19 and wraps.
	/// </summary>
	private void triggerCoinPattern(int _diffType)
	{
		int _numPattern = 0;
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		Vector3 pos;
		pos = new Vector3();
		pos = playerCarPos;
		pos.z += opponentCarPatternZOffset;
		{
			_numPattern = coinPatternNum;
			int roll = Random.Range(0, 10);
			bool stationary = false;
			// 3 of the 10 values make the cars move, and the other 7 make them stationary. The flag is
			// passed as the _stationary argument of setCarAtCoin.
			if(roll == 0 || roll == 4 || roll == 7)
			{
				stationary = false;
			}
			else
			{
				stationary = true;
			}
			
			
			float _szScale = 1.0f;
			float _txScale = 2.0f;
			
			int _speedVary = 0;
			int _offsetPos = 0;
			
			_numPattern = coinPatternNum;
			
			// Every coin pattern is shown with gold coins; updateGoldCoinsProgression clears
			// showGoldCoin after the next tick.
			showGoldCoin = true;
			
			
			// Pattern 0 is not produced by the 1-to-19 cycle but can be set through
			// setGoldCoinPattern, and it is treated like pattern 1.
			if(_numPattern == 1 || _numPattern == 0)
			{
				
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 8, showGoldCoin, _szScale, _txScale);
				
				// Two cars share coin 6 at offsets 2.2 and 4.0, 1.8 units apart, so they form a
				// side-by-side pair next to that coin.
				setCarAtCoin(2, -1.5f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(6, 2.2f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(6, 4.0f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(9, -1.0f, 0.0f, stationary, 5.0f, 5.0f);
			}
			
			if(_numPattern == 2)
			{
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 7, showGoldCoin, _szScale, _txScale);
				
				setCarAtCoin(1, 2.2f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(6, -2.0f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(6, -3.5f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(10, 1.6f, 0.0f, stationary, 5.0f, 5.0f);
			}
			
			if(_numPattern == 3)
			{
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 6, showGoldCoin, _szScale, _txScale);
				
				setCarAtCoin(1, 1.2f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(1, 2.7f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(7, -1.3f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(7, -2.8f, 0.0f, stationary, 5.0f, 5.0f);
			}
			
			if(_numPattern == 4)
			{
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 5, showGoldCoin, _szScale, _txScale);
				
				setCarAtCoin(1, -1.1f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(1, -2.6f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(7, 1.3f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(7, 2.8f, 0.0f, stationary, 5.0f, 5.0f);
			}
			
			if(_numPattern == 5)
			{
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 3, showGoldCoin, _szScale, _txScale);
				
				setCarAtCoin(3, 1.7f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(3, 3.2f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(8, -1.0f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(8, -2.5f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(12, 1.7f, 0.0f, stationary, 5.0f, 5.0f);
			}		
			
			if(_numPattern == 6)
			{
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, 2, showGoldCoin, _szScale, _txScale);
				
				setCarAtCoin(3, -1.4f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(3, -2.9f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(8, 1.2f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(8, 2.7f, 0.0f, stationary, 5.0f, 5.0f);
				setCarAtCoin(12, -1.0f, 0.0f, stationary, 5.0f, 5.0f);
			}
			
			if(_numPattern == 7)
			{
				int coinLayout = 9;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}
			
			if(_numPattern == 8)
			{
				int coinLayout = 10;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}
			
			if(_numPattern == 9)
			{
				int coinLayout = 11;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 10)
			{
				int coinLayout = 12;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
				
				// The lone car starts 5 units short of the layout base in the right lane, with
				// both speeds 0.
				Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z + (-5.0f);
				setCarAtPos(carpos, -10, 0.0f, 0.0f, 0.0f, 200.0f);
			}
			
			if(_numPattern == 11)
			{
				int coinLayout = 13;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
				
				Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z + (-5.0f);
				setCarAtPos(carpos, -2, 0.0f, 0.0f, 0.0f, 200.0f);
			}
			
			if(_numPattern == 12)
			{
				int coinLayout = 14;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}
			
			if(_numPattern == 13)
			{
				int coinLayout = 15;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 14)
			{
				int coinLayout = 16;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 15)
			{
				int coinLayout = 17;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 16)
			{
				int coinLayout = 18;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}	
			
			if(_numPattern == 17)
			{
				int coinLayout = 19;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 18)
			{
				int coinLayout = 20;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}		
			
			if(_numPattern == 19)
			{
				int coinLayout = 21;
				coinsObjRef.GetComponent<coinsScript>().setGoldGoinsAtPos(pos, 5, coinLayout , showGoldCoin, _szScale, _txScale);
			}	
			
			
			// Advances the coin layout for the next coin tick, wrapping 19 back to 1.
			if(coinPatternNum >= 19)
			{
				coinPatternNum = 1;
			}
			else
			{
				coinPatternNum++;
			}
		}
	}
	
	public int getCarPatternNumber()
	{
		return movePatternNum;
	}
	
	public void setCarPatternNumber(int _num)
	{
		movePatternNum = _num;
	}
		
	/// <summary>
	/// Places frenzy layout frenzyPatternNum 70 units ahead of the player as rows, columns or
	/// zig-zags of three to eight cars, mostly at half the scaled player speed (0.4 for some cars
	/// in layouts 70 to 74), and reports the layout number to the HUD. It then advances
	/// frenzyPatternNum within the range for the current difficulty state.
	/// </summary>
	private void triggerFrenzyPattern()
	{
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
		carpos = playerCarPos;
		carpos.z += opponentCarPatternZOffset;
		
		int _numPattern = 0;
		int _speedVary = 0;
		
		_numPattern = frenzyPatternNum;
		ingameHudRef.GetComponent<ingameHud>().setFeedbackPatternNumber(_numPattern);
		
		// Rows are 10 to 15 units apart along z from carpos. carpos1 is reused between cars, so
		// its y stays the player's.
		if(_numPattern == 54)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
	
		if(_numPattern == 55)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 0.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 56)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 57)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 58)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -1.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 59)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -1.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 60)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 1.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 61)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -1.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -1.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -1.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 62)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -1.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 60.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 1.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 80.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 63)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z+10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
	
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 64)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z+10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
	
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 65)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 0.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z+250.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 55.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 66)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 0.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z+25.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z +40.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 55.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 67)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z+25.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z +40.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 55.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 68)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z+25.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z +40.0f;
			setCarAtPos(carpos1, -1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 55.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 69)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z+25.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z +40.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 55.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 70)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z +30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 71)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z +30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 20.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 40.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 72)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z+30.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z +50.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 73)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = -2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z+30.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		
		if(_numPattern == 74)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 0.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.4f, 0.4f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z+20.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 1, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 75)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -10, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z+30.0f;
			setCarAtPos(carpos1, 1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, 1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 0.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 0, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		if(_numPattern == 76)
		{
			
			Vector3 carpos1 = new Vector3(0.0f, 0.0f, 0.0f);
			carpos1 = carpos;
			carpos1.x = 2.0f;
			carpos1.z =carpos.z  + 10.0f;
			setCarAtPos(carpos1, -1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = 2.0f;
			carpos1.z = carpos.z+30.0f;
			setCarAtPos(carpos1, -1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 50.0f;
			setCarAtPos(carpos1, 1, 0.0f, 0.5f, 0.5f, 200.0f);
			
			carpos1.x = -2.0f;
			carpos1.z = carpos.z + 70.0f;
			setCarAtPos(carpos1, 1, 0.0f, 0.5f, 0.5f, 200.0f);
		}
		
		// State 0 cycles 54 to 64, and states 1 and 2 cycle 65 to 76. The layout placed in this
		// call used the old number, so after the state rises one more old-range layout can appear.
		// For example, at 60 with state 1 the number is set to 64 and then stepped to 65. At state
		// 0 any number of 64 or more wraps to 54.
		int frenzyEndPattern = 64;
		int frenzyStartPattern = 54;
		if(gamePatternDifficultyState == 0)
		{
			frenzyEndPattern = 64;
			frenzyStartPattern = 54;
		}
		
		if(gamePatternDifficultyState == 1 || gamePatternDifficultyState == 2)
		{
			frenzyEndPattern = 76;
			frenzyStartPattern = 65;
			
			if(frenzyPatternNum < frenzyStartPattern)
			{
				frenzyPatternNum = (frenzyStartPattern - 1);
			}
		}
		
		if(frenzyPatternNum >= frenzyEndPattern)
		{
			frenzyPatternNum = frenzyStartPattern;
		}
		else
		{
			frenzyPatternNum++;
		}
	}
	
	public void setGamePatternDifficultyState(int _state)
	{
		gamePatternDifficultyState = _state;
	}
	
	public int getGamePatternDifficultyState()
	{
		return gamePatternDifficultyState;
	}
	
	/// <summary>
	/// Shortens the wait before the next pattern tick by 0.2 s with a floor of 1 s: 3.0 becomes
	/// 2.8, and from 1.1 the value drops to 0.9 once before the next call clamps it to 1.0. The
	/// shorter wait lasts only until the next tick, which resets currgoldCoinTime to goldCoinTime
	/// or to a ramp or barricade wait.
	/// </summary>
	public void increaseCarPatternTime()
	{
		if(currgoldCoinTime <= 1.0f)
		{
			currgoldCoinTime = 1.0f;
		}
		else
		{
			currgoldCoinTime -= 0.2f;
		}
	}
	
	public int getGoldCoinPatternCount()
	{
		return showGoldCoinPattern;
	}
	
	public int getGoldCoinPattern()
	{
		return coinPatternNum;
	}
	
	public void setGoldCoinPatternCount(int _count)
	{
		showGoldCoinPattern = _count;
	}
	
	public void setGoldCoinPattern(int _pattern)
	{
		coinPatternNum = _pattern;
	}
	
	/// <summary>
	/// Chooses a move layout from a table for the given difficulty and places two or three cars 70
	/// units ahead of the player at x -2, 0 or 2, with z offsets between 0 and 10 within the
	/// layout. Difficulty 0 steps through its table, while states 1 and 2 draw at random.
	/// </summary>
	private void triggerMovePattern(int _diffType)
	{
		int _numPattern = 0;
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		Vector3 pos;
		pos = new Vector3(0.0f, 0.0f, 0.0f);
		pos = playerCarPos;
		pos.z += opponentCarPatternZOffset;
		int _speedVary = 0;
		int _offSetPos = 0;
		
		int _numpatterns = 0;
		if(_diffType == 0)
		{
			// Difficulty 0 walks this 17-entry table. movePatternNum goes 1, 2, … 16 and then
			// wraps to 0, so from the starting 0 the first layout is index 1 (33 again), and each
			// entry is used once per 17 calls. A value of 16 or more left by the random branches
			// or by setCarPatternNumber wraps to 0.
			int[] pattern = {33,33,34,35,36,37,38,0,1,39,40,41,42,43,44,45,46};
			_numpatterns = 16;
			
			
			if(movePatternNum >= _numpatterns)
			{
				movePatternNum = 0;
			}
			
			else
			{
				movePatternNum ++;
			}
			
			_numPattern = pattern[movePatternNum];
		}
		
		if(_diffType == 1)
		{
			int[] pattern = {7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 47, 48, 49};
			_numpatterns = 22;
			// Integer Random.Range excludes its upper bound, so this draws indices 0 to 22.
			movePatternNum = Random.Range(0, 23);
			_numPattern = pattern[movePatternNum];
		}
		
		if(_diffType == 2)
		{
			int[] pattern = {27, 28, 29, 30, 31, 32, 50, 51, 52, 53};
			_numpatterns = 9;
			// Draws indices 0 to 9.
			movePatternNum = Random.Range(0, 10);
			_numPattern = pattern[movePatternNum];
		}
		
		// The HUD receives the layout number before the cars are placed.
		ingameHudRef.GetComponent<ingameHud>().setFeedbackPatternNumber(_numPattern);
		// Each layout below copies pos and then sets x and z for each car, so cars keep the player
		// car's y.
		if(_numPattern == 0)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			carpos = pos;
			carpos.x = 0.0f;
			carpos.z = pos.z+10.0f;
			setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.3f, 300.0f);
		}
		
		if(_numPattern == 1)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.3f, 200.0f);
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 200.0f);
			}
		}
		
		if(_numPattern == 7)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.95f, 0.8f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.8f, 0.8f, 200.0f);
			}
		}
		
		if(_numPattern == 8)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 150.0f);
			}
		}
		
		if(_numPattern == 9)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 200.0f);

			}
		}
		
		if(_numPattern == 10)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 200.0f);

			}
		}
		
		if(_numPattern == 11)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.25f, 0.4f, 450.0f);

			}
		}
		
		if(_numPattern == 12)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.3f, 450.0f);

			}
		}
		
		if(_numPattern == 13)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.4f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 300.0f);

			}
		}
		
		if(_numPattern == 14)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.4f, 450.0f);

			}
		}
		
		if(_numPattern == 15)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.7f, 0.4f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.6f, 0.4f, 200.0f);

			}
		}
		
		if(_numPattern == 16)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+ 5.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.6f, 0.4f, 80.0f);
				
			}
		}
		
		if(_numPattern == 17)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+ 5.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.35f, 0.4f, 150.0f);
				
			}
		}
		
		if(_numPattern == 18)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 1, 0.0f, 0.4f, 0.4f, 150.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 150.0f);
			}
		}
		
		if(_numPattern == 19)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 150.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 180.0f);
			}
		}
		
		if(_numPattern == 20)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.4f, 200.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 180.0f);
			}
		}
		
		if(_numPattern == 21)
		{
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 180.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.4f, 0.4f, 180.0f);
			}
		}
		
		if(_numPattern == 22)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 180.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.4f, 0.4f, 180.0f);
			}
		}
		
		if(_numPattern == 23)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.4f, 200.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.4f, 180.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.4f, 180.0f);
			}
		}
		
		if(_numPattern == 24)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.6f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -1, 0.0f, 0.6f, 0.4f, 180.0f);
			}
		}	
				
		if(_numPattern == 25)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.6f, 0.4f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 180.0f);
			}
		}				
		
		if(_numPattern == 26)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.5f, 180.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}				
		
		if(_numPattern == 27)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.4f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 400.0f);
			}
		}				
		
		if(_numPattern == 28)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.4f, 0.4f, 400.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.4f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.4f, 400.0f);
			}
		}					
		
		if(_numPattern == 29)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 400.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.4f, 0.5f, 500.0f);
			}
		}						
		
		if(_numPattern == 30)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 400.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.5f, 0.5f, 500.0f);
			}
		}						
		
		if(_numPattern == 31)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.4f, 400.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 500.0f);
			}
		}
				
		
		if(_numPattern == 32)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -1, 0.0f, 0.4f, 0.4f, 300.0f);
			}
		}
		
		if(_numPattern == 33)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
			}
		}
		
		
		if(_numPattern == 34)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
			}
		}
		
		if(_numPattern == 35)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
			}
		}	
		
		if(_numPattern == 36)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.4f, 300.0f);
			}
		}	
		
		if(_numPattern == 37)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.6f, 0.4f, 300.0f);
			}
		}	
		
		if(_numPattern == 38)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.4f, 0.4f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.4f, 300.0f);
			}
		}	
		
		if(_numPattern == 39)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -1, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 40)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 1, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}		
		
		if(_numPattern == 41)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.2f, 300.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 42)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = -2.0f;
				carpos.z = pos.z+7.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 43)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.35f, 300.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 44)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 45)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.4f, 300.0f);
			}
		}	
		
		if(_numPattern == 46)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
				
				carpos.x =0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.3f, 0.3f, 300.0f);
			}
		}	
		
		if(_numPattern == 47)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 180.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}
		
		if(_numPattern == 48)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 180.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}		
		
		if(_numPattern == 49)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 2.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 180.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}	
		
		if(_numPattern == 50)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.6f, 0.5f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}		
		
		if(_numPattern == 51)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, -1, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = -2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 180.0f);
			}
		}	
		
		if(_numPattern == 52)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.6f, 0.5f, 200.0f);
				
				carpos.x = 0.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, -10, 0.0f, 0.4f, 0.5f, 180.0f);
			}
		}	
		
		if(_numPattern == 53)
		{
			
			Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
			{
				carpos = pos;
				carpos.x = 0.0f;
				carpos.z = pos.z+10.0f;
				setCarAtPos(carpos, 1, 0.0f, 0.5f, 0.5f, 200.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z;
				setCarAtPos(carpos, 0, 0.0f, 0.5f, 0.5f, 180.0f);
				
				carpos.x = 2.0f;
				carpos.z = pos.z+5.0f;
				setCarAtPos(carpos, -10, 0.0f, 0.5f, 0.5f, 180.0f);
			}
		}	
	}
	
	private void triggerBonusCoinPattern(int _diffType)
	{
		
	}
	
	/// <summary>
	/// Starts a boss encounter only when none is in progress. It marks the encounter here and in
	/// the boss script, places the boss at _pos, starts its sound and, if a music object exists,
	/// switches to the boss track at full volume. A call made while a boss is in progress does
	/// nothing.
	/// </summary>
	private void triggerBossCar(Vector3 _pos, int _bossNum)
	{
		if(!bossCarInProgress)
		{
			bossCarInProgress = true;
			bossCarObj.GetComponent<bosscarScript>().setBossCarInProgress(true);
			bossCarObj.GetComponent<bosscarScript>().setupBossCar(_pos, _bossNum);
			
			GameObject gameMusicRef = GameObject.FindGameObjectWithTag("gamemusic");
			bossCarObj.GetComponent<bosscarScript>().playAukaad(132300);
			if(gameMusicRef != null)
			{
				gameMusicRef.GetComponent<gameMusicScript>().playBossMusic(220500);
				gameMusicRef.GetComponent<gameMusicScript>().setVolume(1.0f);
			}
		}
	}
	
	
	public bool getBossCarInProgress()
	{
		return bossCarInProgress;
	}
	
	/// <summary>
	/// Decides what to spawn for one pattern tick and is called by updateGoldCoinsProgression. It
	/// places nothing after game over or during a boss, may start the next boss first, and then
	/// takes either the frenzy branch or the normal branch; both count the tick in
	/// numPatternsExecuted.
	/// </summary>
	private void executeCarPatterns()
	{
		if(playerCarRef.GetComponent<playerCarScript>().getGameOverStatus())
		{
			return;
		}
		
		if(bossCarInProgress)
		{
			return;
		}
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		// With the thresholds from Start, the first boss is due after 60 s, the next after 180 s,
		// and so on. A boss is held back during frenzy, and the currBossNum < 6 check stops after
		// the sixth. The boss appears 50 units ahead of the player, and the yellow road is
		// switched off. This tick still goes on to place a pattern, because bossCarInProgress was
		// checked before the boss started.
		if(currBossTriggerTimer > bossTriggerGameScore)
		{
			if(currBossNum < 6 && playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus() == false)
			{
				triggerBossCar(new Vector3(playerCarPos.x, playerCarPos.y, playerCarPos.z + 50.0f), currBossNum);
				currBossNum++;
				// currBossNum reaches 6 after the last boss, so this guard leaves the threshold at
				// 900.
				if(currBossNum < bossTriggerScores.Length)
				{
					bossTriggerGameScore = bossTriggerScores[currBossNum];
				}
				if(trackLayoutObjRef != null)
				{
					trackLayoutObjRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
				}
			}
		}
		
		gameScore = ingameHudRef.GetComponent<ingameHud>().getGameScore();
		// Below 1500 points both counters are zeroed on every tick and then incremented once
		// below, so they never reach the ramp or barricade thresholds.
		if(gameScore < 1500)
		{
			showRampPattern = 0;
			showBarricadePattern = 0;
		}
		// In the frenzy branch, which is skipped while disablefrenzyPatternStatus is set,
		// difficulty 0 gives a coin pattern on a roll of 9 (1 in 10) and a frenzy layout
		// otherwise. At higher difficulty a first roll sends 6 in 10 ticks to that same frenzy
		// choice and the other 4 in 10 to a move pattern, each again with a 1 in 10 chance of a
		// coin pattern.
		if(playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus() && !disablefrenzyPatternStatus)
		{
			int ra = Random.Range(0, 10);
			if(gamePatternDifficultyState > 0)
			{
				if(ra <= 5)
				{
					ra = Random.Range(0, 10);
					if(ra > 8)
					{
						triggerCoinPattern(gamePatternDifficultyState);
					}
					else
					{
						triggerFrenzyPattern();
					}
				}
				
				else
				{
					ra = Random.Range(0, 10);
					if(ra > 8)
					{
						triggerCoinPattern(gamePatternDifficultyState);
					}
					else
					{
						triggerMovePattern(gamePatternDifficultyState);
					}
				}
			}
			else
			{
				ra = Random.Range(0, 10);
				if(ra > 8)
				{
					triggerCoinPattern(gamePatternDifficultyState);
				}
				else
				{
					triggerFrenzyPattern();
				}
			}
			numPatternsExecuted++;
		}
		else
		{
			// The two checks run in order, so a score of 60000 or more seen while still at state 0
			// moves straight to state 2 in a single tick.
			if(gameScore >= 30000 && gamePatternDifficultyState == 0)
			{
				gamePatternDifficultyState = 1;
			}
			
			if(gameScore >= 60000 && gamePatternDifficultyState == 1)
			{
				gamePatternDifficultyState = 2;
			}
			// The ramp fires on the tick after the counter reaches 6, so every 7th tick. The ramp
			// itself is skipped during frenzy or build-up mode, but the counter still resets.
			if(showRampPattern >= 6)
			{
				if(!playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus() && !playerCarRef.GetComponent<playerCarScript>().getBuildUpModeStatus())
				{
					triggerRampPattern(0);
				}
				showRampPattern = 0;
			}
			else
			{
				showRampPattern++;
			}
			// Barricades come every 9th tick, but not on a tick where the ramp counter has just
			// been reset to 0, so a ramp and a barricade never spawn on the same tick.
			if(showBarricadePattern >= 8)
			{
				if(!playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus() && !playerCarRef.GetComponent<playerCarScript>().getBuildUpModeStatus() && showRampPattern != 0)
				{
					triggerBarricadePattern(0);
				}
				showBarricadePattern = 0;
			}
			else
			{
				showBarricadePattern++;
			}
			
			// A regular pattern runs only on ticks where neither counter has just been reset, so
			// not on ramp or barricade ticks.
			if(showRampPattern != 0 && showBarricadePattern != 0)
			{
				// From the start value 1, ticks at 1 to 5 run move patterns while the count steps
				// up and wraps from 5 to 0. At 0 a coin pattern runs and the count goes to 1 and
				// then to 2 in the same tick. After the first round, one coin pattern therefore
				// follows every four move patterns.
				if(showGoldCoinPattern == 0)
				{
					triggerCoinPattern(gamePatternDifficultyState);
					showGoldCoinPattern++;
				}
				else
				{
					triggerMovePattern(gamePatternDifficultyState);
				}
				
				if(showGoldCoinPattern >= 5)
				{
					showGoldCoinPattern = 0;
				}
				else
				{
					showGoldCoinPattern++;
				}
				
				//pickup
				if(showGoldCoinPattern == 0)
				{
					// Reached on the tick that wrapped the count to 0, just before a coin tick. On
					// a roll of 6 to 9 (4 in 10) a magnet is dropped 70 units ahead, at x -1 for
					// rolls 0 to 2, x 1 for 3 to 7 and x 0 for 8 and 9.
					int ran = Random.Range(0, 10);
					if(ran >= 6)
					{
						playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
						Vector3 frenzypos;
						frenzypos = new Vector3();
						frenzypos = playerCarPos;
						frenzypos.z += opponentCarPatternZOffset;
						int _rand = Random.Range(0, 10);
						if(_rand < 3)
						{
							powerupObjRef.GetComponent<powerupsScript>().triggerMagnetPowerup(new Vector3(-1.0f, 1.0f, 0.0f + frenzypos.z));
						}
						else if(_rand >= 3 && _rand <= 7)
						{
							powerupObjRef.GetComponent<powerupsScript>().triggerMagnetPowerup(new Vector3(1.0f, 1.0f, 0.0f + frenzypos.z));
						}
						else
						{
							powerupObjRef.GetComponent<powerupsScript>().triggerMagnetPowerup(new Vector3(0.0f, 1.0f, 0.0f + frenzypos.z));
						}
					}
				}
			}
			numPatternsExecuted++;
		}
	}
	
	/// <summary>
	/// Copies the sorted neighbour score and name at currentNeightbourIndex into the values the pin
	/// displays; it is called before the index advances.
	/// </summary>
	private void setScorePinValues()
	{
		localScoreValue = localScorePins[currentNeightbourIndex];
		localScoreName = sortedlocalScoreNames[currentNeightbourIndex];
	}
	
	/// <summary>
	/// Loads the neighbour count and the numbered scores and names saved in PlayerPrefs (numbered
	/// from 1), sorts the scores ascending and rebuilds names and texture ids in the same order.
	/// With a count of 0 it returns before allocating any array, and checkForLocalScore then
	/// returns early as well.
	/// </summary>
	private void setupLocalScorePins()
	{
		neighbourCount = PlayerPrefs.GetInt("totalNeighbours");
		if(neighbourCount == 0)
		{
			return;
		}
		localScorePins = new int[neighbourCount];
		originallocalScorePins = new int[neighbourCount];
		localScoreNames = new string[neighbourCount];
		sortedlocalScoreNames = new string[neighbourCount];
		localPinsTextureId = new int[neighbourCount];
		
		int valSerial = 0;
		int j = 0;
		for(valSerial = 0; valSerial < neighbourCount; valSerial++)
		{
			localScorePins[valSerial] = PlayerPrefs.GetInt("PlayerScore"+(valSerial+1));
			originallocalScorePins[valSerial] = localScorePins[valSerial];
			localScoreNames[valSerial] = PlayerPrefs.GetString("PlayerName"+(valSerial+1));
			localPinsTextureId[valSerial] = valSerial;
		}
		
		// Only the score array is sorted; the loop below matches names back to it.
		System.Array.Sort(localScorePins);
		
		// Names are matched by equal score, and the last matching neighbour wins. So scores 500,
		// 200, 500 for P1, P2, P3 sort to 200, 500, 500, and both 500 entries get P3 and texture
		// id 2.
		for(valSerial = 0; valSerial < neighbourCount; valSerial++)
		{
			for(j = 0; j < neighbourCount; j++)
			{
				if(localScorePins[valSerial] == originallocalScorePins[j])
				{
					sortedlocalScoreNames[valSerial] = localScoreNames[j];
					localPinsTextureId[valSerial] = j;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs every frame from Update. It keeps the HUD showing the next neighbour to beat. When
	/// gameScore, refreshed earlier in the frame by updateGoldCoinsProgression, reaches that
	/// neighbour's score, it plays feedback, moves on to the next neighbour and shows a 5 s pin
	/// that follows a pool car.
	/// </summary>
	private void checkForLocalScore()
	{
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		if(neighbourCount == 0)
		{
			return;
		}
		if(nomoreNeighboursStatus)
		{
			return;
		}
		if(currentNeightbourIndex < neighbourCount)
		{
			nextLocalPinScore = localScorePins[currentNeightbourIndex];
			if(!playerCarRef.GetComponent<playerCarScript>().getGameOverStatus())
			{
				ingameHudRef.GetComponent<ingameHud>().triggerPins(
				sortedlocalScoreNames[currentNeightbourIndex], localScorePins[currentNeightbourIndex], localPinsTextureId[currentNeightbourIndex]);
			}
		
		}
		// Example with sorted scores 100 and 300: reaching 100 shows the first neighbour's pin and
		// moves the index to 1, and reaching 300 shows the second and moves it to 2. On the next
		// frame nextLocalPinScore still holds 300, so the feedback fires once more and
		// nomoreNeighboursStatus ends all further checks.
		if(gameScore >= nextLocalPinScore)
		{
			ingameHudRef.GetComponent<ingameHud>().triggerPinFeedback();
			doOnceLocalScorePin = true;
			showLocalScorePin = true;
			showPinTimerDelay = 0.0f;
			doonceShowPinFeedback = false;
			
			// The pin follows the car in slot oppCarCount, which is the slot the next placement
			// will reuse.
			localScorePinIndex = oppCarCount;
			
			if(currentNeightbourIndex >= neighbourCount)
			{
				nomoreNeighboursStatus = true;
				
				currentNeightbourIndex = neighbourCount;
			}
			else
			{
				setScorePinValues();
				currentNeightbourIndex++;
			}
		}
		
		// While the pin is shown, its world position is refreshed each frame from that car, and it
		// hides after 5 s.
		if(showLocalScorePin)
		{
			if(showPinTimerDelay >= 5.0f)
			{
				showPinTimerDelay = 0.0f;
				showLocalScorePin = false;
				doOnceLocalScorePin = false;
			}
			else
			{
				showPinTimerDelay += Time.deltaTime;
			}
			
			localScoreModRef.GetComponent<localScoreScript>().setLocalScorePosition(opponentCarObj1[localScorePinIndex].transform.position, localScoreValue, localScoreName);
		}
		
		if(opponentCarObj1[localScorePinIndex].transform.position.z <= playerCarPos.z)
		{
			if(!doonceShowPinFeedback && showLocalScorePin)
			{
				doonceShowPinFeedback = true;
			}
		}
	}
	
	private void updateObstacleCarProgression()
	{
		float carIntime = 0.0f;
		if(gameplayTime <= 5.0f)
		{
			return;
		}
		if(playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus() || playerCarRef.GetComponent<playerCarScript>().getFrenzyBufferTimeStatus())
		{
			carIntime = carIntervalTime * 0.25f;
		}
		else
		{
			carIntime = carIntervalTime;
		}
	}
	
	
	/// <summary>
	/// The pattern clock, called each frame from Update. It advances the boss timer and refreshes
	/// gameScore. After the first 3 s of play it fires executeCarPatterns once the car placed last
	/// has passed the player and goldCoinTimeDelta has reached the current wait. That wait is
	/// currgoldCoinTime, 3 s by default, or 3 × 0.15 = 0.45 s during frenzy.
	/// </summary>
	private void updateGoldCoinsProgression()
	{ 
		float nextCarTriggerTimer = Time.deltaTime;
		// The boss timer advances even during the first 3 s and while a boss is active.
		currBossTriggerTimer += Time.deltaTime;
		if(playerCarRef.GetComponent<playerCarScript>().getRampInProgressStatus())
		{
			nextCarTriggerTimer = (Time.deltaTime)*0.25f;
		}
		else
		{
			nextCarTriggerTimer = (Time.deltaTime);
		} 
		
		
		
		gameScore = ingameHudRef.GetComponent<ingameHud>().getGameScore();
		if(gameplayTime <= 3.0f)
		{
			return;
		}
		// Every 50 s of play, showGoldCoin is set again.
		if(goldPlayDelta >= 50.0f)
		{
			goldPlayDelta = 0.0f;
			showGoldCoin = true;
		}
		else
		{
			goldPlayDelta += Time.deltaTime;
		}
		
		// oppCarCount is the next slot to fill, so one less is the car placed last. When
		// oppCarCount is 0 the pool has wrapped and this reads the last slot.
		int carIndex = oppCarCount-1;
		if(carIndex < 0)
		{
			carIndex = totalCarCount-1;
		}
		
		// During frenzy, currgoldCoinTime is also forced back to 3, which drops any
		// increaseCarPatternTime reduction and any ramp or barricade wait.
		float clampgoldCoinTime = currgoldCoinTime;
		if(playerCarRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
		{
			currgoldCoinTime = 3.0f;
			clampgoldCoinTime = (currgoldCoinTime)*0.15f;
		}
		else
		{
			clampgoldCoinTime = currgoldCoinTime;
		}
		
		// Both conditions are needed: a car still ahead of the player holds the next tick back,
		// however long the timer has run.
		if(opponentCarObj1[carIndex].GetComponent<obstacleCarObjects>().checkIfCarHasPassedPlayer() && goldCoinTimeDelta >= clampgoldCoinTime)
		{
			dropPatternTimer = 0.0f;
			// During build-up with a frenzy count of 1 or less no pattern is placed, but the timer
			// still resets, so that tick passes empty. Otherwise patterns run only when the player
			// script reports more than 3 s between the frenzy total time and the time elapsed.
			if(playerCarRef.GetComponent<playerCarScript>().getBuildUpModeStatus() && playerCarRef.GetComponent<playerCarScript>().getFrenzyModeCount() <= 1)
			{
			}
			else
			{
				float timeTillFrenzyEnd = playerCarRef.GetComponent<playerCarScript>().getFrenzyModeTotalTime() - playerCarRef.GetComponent<playerCarScript>().getFrenzyModeTimeElapsed();
				if(timeTillFrenzyEnd > 3.0f)
				{
					executeCarPatterns();
				}
			}
			goldCoinTimeDelta = 0.0f;
			currgoldCoinTime = goldCoinTime;

			// The flags were set by patterns placed in this tick. The ramp check comes before the
			// barricade check, so when both are set the 10 s barricade wait wins.
			if(rampTriggerStatus)
			{
				rampTriggerStatus = false;
				currgoldCoinTime = 5.0f;
			}
			
			if(barricadeTriggerStatus)
			{
				currgoldCoinTime = 10.0f;
				barricadeTriggerStatus = false;
			}
			
			
			if(showGoldCoin)
			{
				showGoldCoin = false;
			}
		}
		else
		{
			dropPatternTimer += Time.deltaTime;
			goldCoinTimeDelta += Time.deltaTime;
		}
	}
	
	public bool checkIfCarIsPresentAtPos(Vector3 _pos)
	{
		float distval = 0.0f;
		Vector3 carpos = new Vector3(0.0f, 0.0f, 0.0f);
		for(int h = 0; h < totalCarCount; h++)
		{
			carpos = opponentCarObj1[h].GetComponent<obstacleCarObjects>().getPosition();
			distval = Vector3.Distance(_pos, carpos);
			if(distval <= 1.0f)
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Weather events keyed to play time: rain at 10 s, fog at 50 s, and both at 100 s. Each window
	/// lasts one second, so the calls repeat on every frame inside it. playerCarPos is whatever
	/// value another method last stored.
	/// </summary>
	private void updateEnvFx()
	{
		int gameScore = ingameHudRef.GetComponent<ingameHud>().getGameScore();
		if(gameplayTime >= 10.0f && gameplayTime < 11.0f)
		{
			envObj.GetComponent<envFxScript>().setRainStatus(true, 20.0f, new Vector3(playerCarPos.x, 5.0f, playerCarPos.z));
		}
		
		if(gameplayTime >= 50.0f && gameplayTime < 51.0f)
		{
			envObj.GetComponent<envFxScript>().setFogStatus(true, 10.0f);
		}
		
		if(gameplayTime >= 100.0f && gameplayTime < 101.0f)
		{
			envObj.GetComponent<envFxScript>().setRainStatus(true, 10.0f, new Vector3(playerCarPos.x, 5.0f, playerCarPos.z));
			envObj.GetComponent<envFxScript>().setFogStatus(true, 10.0f);
		}
	}
	
	
	/// <summary>
	/// Activates the cop car during the 10 to 11 s window, repeating the call on each frame inside
	/// it. It does nothing when no object with the tag was found.
	/// </summary>
	private void updateCopAI()
	{
		if(gameplayTime >= 10.0f && gameplayTime < 11.0f)
		{
			if(copAIObj != null)
			{
				copAIObj.GetComponent<copAI>().setCopCarActiveStatus(true);
			}
		}
	}		
	
	/// <summary>
	/// While a boss is in progress, passes the player's position and total speed to the boss each
	/// frame. When the boss reports defeat, it clears bossCarInProgress, which lets
	/// executeCarPatterns place patterns again, and switches from the boss track back to the
	/// in-game music.
	/// </summary>
	private void updateBossCar()
	{
		if(bossCarInProgress)
		{
			playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
			bossCarObj.GetComponent<bosscarScript>().updateBossCar(playerCarPos, 
			playerCarRef.GetComponent<playerCarScript>().getPlayerCarTotalSpeed());
			if(bossCarObj.GetComponent<bosscarScript>().getbossdefeatedStatus() == true)
			{
				bossCarInProgress = false;
				GameObject gameMusicRef = GameObject.FindGameObjectWithTag("gamemusic");
				if(gameMusicRef != null)
				{
					gameMusicRef.GetComponent<gameMusicScript>().stopBossMusic();
					gameMusicRef.GetComponent<gameMusicScript>().playInGameMusic();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// If any of tutorial steps 0 to 9 reports status 1, this script does nothing for the
		// frame, and this check comes before pause handling.
		if(ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(0) == 1 || ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(1) == 1 ||
		ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(2) == 1 || ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(3) == 1 || 
		ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(4) == 1 || ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(5) == 1 || 
		ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(6) == 1 || ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(7) == 1 || 
		ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(8) == 1 || ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(9) == 1)
		{
			return;
		}
		
		
		if(ingameHudRef != null)
		{
			// While the game is paused, effects are paused on every frame and nothing else runs;
			// the first unpaused frame resumes them once.
			if(ingameHudRef.GetComponent<ingameHud>().getPauseGameStatus())
			{
				if(gameFXRef != null)
				{
					gameFXRef.GetComponent<gameFXScript>().pauseFX();
					dooncepause = true;
				}
				
				return;
			}
			
			if(dooncepause)
			{
				dooncepause = false;
				gameFXRef.GetComponent<gameFXScript>().resumeFX();
			}
		}
		
		if(playerCarRef.GetComponent<playerCarScript>().getWaitForResumeStatus())
		{
			return;
		}
		// The boss updates before the blow-up check, so while the boss's blow-up status is set
		// only the boss moves, and pattern timers, weather and pool cars stand still.
		updateBossCar();		
		// The boss object is looked up by tag on every frame instead of through bossCarObj.
		GameObject bossCarScriptRef = GameObject.FindGameObjectWithTag("bossObj");
		if(bossCarScriptRef.GetComponent<bosscarScript>().getBossBlowUpStatus())
		{
			return;
		}
		
		updateObstacleCarProgression();
		updateGoldCoinsProgression();
		updateEnvFx();
		updateCopAI();
		
		int i = 0;
		int j = 0;
		float carDist = 0.0f;
		// Pairwise separation over all ordered pairs, 90 for 10 cars. When two cars are within 1
		// unit, the one further ahead in z is set to a speed percentile of 1.1 and the one behind
		// to 0.8, with its move status cleared. With equal z the else branch applies on both
		// visits of the pair, so both cars get their move status cleared.
		for(i = 0; i < totalCarCount; i++)
		{
			for(j = 0; j < totalCarCount; j++)
			{
				if(i != j)
				{
					Vector3 pos1 = new Vector3(0.0f, 0.0f, 0.0f);
					Vector3 pos2 = new Vector3(0.0f, 0.0f, 0.0f);
					pos1 = opponentCarObj1[i].GetComponent<obstacleCarObjects>().getPosition();
					pos2 = opponentCarObj1[j].GetComponent<obstacleCarObjects>().getPosition();
					carDist = Vector3.Distance(pos1, pos2);
					if(carDist <= 1.0f)
					{
						if(pos1.z > pos2.z)
						{
							opponentCarObj1[i].GetComponent<obstacleCarObjects>().setCarSpeedPercentile(1.1f);
							opponentCarObj1[j].GetComponent<obstacleCarObjects>().setCarSpeedPercentile(0.8f);
							opponentCarObj1[j].GetComponent<obstacleCarObjects>().setMoveStatus(false);
						}
						else
						{
							opponentCarObj1[j].GetComponent<obstacleCarObjects>().setCarSpeedPercentile(1.1f);
							opponentCarObj1[i].GetComponent<obstacleCarObjects>().setCarSpeedPercentile(0.8f);
							opponentCarObj1[i].GetComponent<obstacleCarObjects>().setMoveStatus(false);
						}
					}
				}
			}
			// Each car is updated straight after its own separation pass and is told where the
			// boss car is.
			if(opponentCarObj1[i] != null)
			{
				opponentCarObj1[i].GetComponent<obstacleCarObjects>().updateCar();
				opponentCarObj1[i].GetComponent<obstacleCarObjects>().setBossCarPos(bossCarObj.transform.position);
			}
			
		}
		// gameplayTime advances last, so every helper above saw the previous frame's value.
		checkForLocalScore();
		gameplayTime += Time.deltaTime;
	}
}
