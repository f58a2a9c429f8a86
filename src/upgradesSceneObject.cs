/*
 * Runs a Unity menu scene where the player swipes between five cars, buys cars and three timed
 * upgrades with gold coins or gems, and starts a race. Awake lines the cars up in front of the
 * shared menu camera. Start then fills the time and cost tables, reads the saved upgrade levels
 * and selected car from PlayerPrefs, and sizes the fonts. Every OnGUI call reads swipes, draws the
 * panels and buttons, and sets the camera target for the selected car; Update hands that target to
 * the camera's moveforward component. Purchases deduct funds through loadingScript and write the
 * new levels and car flags back to PlayerPrefs.
 */
using UnityEngine;

public class upgradesSceneObject : MonoBehaviour
{
	public GameObject playerCar1;

	public GameObject playerCar2;

	public GameObject playerCar3;

	public GameObject playerCar4;

	public GameObject playerCar5;

	public Texture menuBG;

	public Texture selTexture;

	public Texture unselTexture;

	public Texture carPanel;

	public Texture upgradePanel;

	public GUIStyle smallButtonStyle;

	public GUIStyle buyButtonStyle;

	public GUIStyle selectStyle;

	public Texture goldCoin;

	public Texture gemIcon;

	public Texture blankBGPanel;

	public Texture fuelIcon;

	public Texture lockIcon;

	public GUIStyle carStatsStyle;

	public GUIStyle carStatsPanelStyle;

	public GUIStyle errorMsgStyle;

	public GUIStyle errorMsgBGStyle;

	public GUIStyle okButtonStyle;

	public GUIStyle descStyle;

	/// <summary>
	/// Gate for the upgrade buy buttons. It starts at 0, and OnGUI sets it to 1 only after
	/// drawBuyButtonForUpgrades has run, so the very first OnGUI call draws no upgrade buttons and
	/// every later call does.
	/// </summary>
	private int selected;

	/// <summary>
	/// Index of the car on show, 0 to 4, matching playerCar1 to playerCar5; car 0 needs no
	/// purchase. It starts from the saved "CarNum", and swipes keep it within 0..4.
	/// </summary>
	private int selectedCar;

	private bool doonceCamInSound;

	private float camInSoundTime;

	/// <summary>
	/// Five rows, one per car, each holding three widths derived from _progressX in Start;
	/// drawDotsForCarSelection copies the selected row into car1..car3.
	/// </summary>
	private int[,] defaultCar;

	private int car1;

	private int car2;

	private int car3;

	private int upgrade1;

	private int upgrade2;

	private int upgrade3;

	/// <summary>
	/// Full width of each upgrade meter in pixels. A fifth of it is one upgrade level, so five
	/// levels fill the meter.
	/// </summary>
	private int _progressX;

	private int _progressY;

	/// <summary>
	/// Duration per upgrade level, indexed 0..5 by the level; the other two time tables use the
	/// same layout.
	/// </summary>
	private int[] magnet_prop_time;

	/// <summary>
	/// Current magnet level, 0 to 5, loaded from and saved to the "Upgrade1" key. At level 5 the
	/// buy button and the next-level gain are hidden. frenzytime_prop and shield_prop follow the
	/// same rule with "Upgrade2" and "Upgrade3".
	/// </summary>
	private int magnet_prop;

	private int[] shield_prop_time;

	private int shield_prop;

	private int[] frenzy_prop_time;

	private int frenzytime_prop;

	/// <summary>
	/// Set on release to 1 for the next car, -1 for the previous one, or left at 0;
	/// handleSwipeInput consumes it.
	/// </summary>
	private int swipeDirection = 0;

	private int swipeRange = 50;

	/// <summary>
	/// Lets one release change the car only once. OnGUI can run several times in a frame, and the
	/// button-up state from Input stays true for that whole frame, so without this flag a single
	/// swipe could step the car more than once.
	/// </summary>
	private bool doOnceChangeCar = true;

	private bool mouseDownStatus;

	private Vector3 firstPos;

	private Vector3 _newPos;

	private Vector3 _carPos;

	private Vector3 _lookatpos;

	/// <summary>
	/// Price per level, indexed by the current level 0..4. The matching _type array holds 0 for
	/// gold coins and 1 for gems.
	/// </summary>
	private int[] cost_magnet;

	private int[] cost_magnet_type;

	private int[] cost_multiplier;

	private int[] cost_multiplier_type;

	private int[] cost_shield;

	private int[] cost_shield_type;

	/// <summary>
	/// Saved tutorial flag. A missing key reads as 0, which shows the tutorial, and dismissing it
	/// stores -1.
	/// </summary>
	private int tutorialStatus_upgrade;

	private bool showTutorialStatus;

	private float tutorialtimer;

	/// <summary>
	/// Raised by any buy button when funds fall short and cleared by drawErrorMsgs; while it is
	/// set, the message overlay is drawn on every OnGUI call.
	/// </summary>
	private bool showInsufficientFundsStatus;

	private bool carEquipedStatus;

	private bool raceStatus;

	private bool showcarNotEquippedStatus;

	/// <summary>
	/// Fills the three price tables with the same schedule: 200, 500, 1000 and 2000 coins, then 20
	/// gems for the last level. It must run before the first OnGUI call, which indexes these
	/// arrays; Start calls it.
	/// </summary>
	private void setupCostValues()
	{
		cost_magnet = new int[5];
		cost_magnet_type = new int[5];
		cost_magnet[0] = 200;
		cost_magnet_type[0] = 0;
		cost_magnet[1] = 500;
		cost_magnet_type[1] = 0;
		cost_magnet[2] = 1000;
		cost_magnet_type[2] = 0;
		cost_magnet[3] = 2000;
		cost_magnet_type[3] = 0;
		cost_magnet[4] = 20;
		cost_magnet_type[4] = 1;
		cost_multiplier = new int[5];
		cost_multiplier_type = new int[5];
		cost_multiplier[0] = 200;
		cost_multiplier_type[0] = 0;
		cost_multiplier[1] = 500;
		cost_multiplier_type[1] = 0;
		cost_multiplier[2] = 1000;
		cost_multiplier_type[2] = 0;
		cost_multiplier[3] = 2000;
		cost_multiplier_type[3] = 0;
		cost_multiplier[4] = 20;
		cost_multiplier_type[4] = 1;
		cost_shield = new int[5];
		cost_shield_type = new int[5];
		cost_shield[0] = 200;
		cost_shield_type[0] = 0;
		cost_shield[1] = 500;
		cost_shield_type[1] = 0;
		cost_shield[2] = 1000;
		cost_shield_type[2] = 0;
		cost_shield[3] = 2000;
		cost_shield_type[3] = 0;
		cost_shield[4] = 20;
		cost_shield_type[4] = 1;
	}

	/// <summary>
	/// Fills the three duration tables, six entries each, one per level 0..5. A level's gain is the
	/// next entry minus the current one: magnet level 2 gives 16 and level 3 gives 26, a gain of
	/// 10.
	/// </summary>
	private void setupUpgradeTimeValues()
	{
		magnet_prop_time = new int[6];
		magnet_prop_time[0] = 8;
		magnet_prop_time[1] = 12;
		magnet_prop_time[2] = 16;
		magnet_prop_time[3] = 26;
		magnet_prop_time[4] = 36;
		magnet_prop_time[5] = 50;
		frenzy_prop_time = new int[6];
		frenzy_prop_time[0] = 10;
		frenzy_prop_time[1] = 14;
		frenzy_prop_time[2] = 20;
		frenzy_prop_time[3] = 30;
		frenzy_prop_time[4] = 40;
		frenzy_prop_time[5] = 50;
		shield_prop_time = new int[6];
		shield_prop_time[0] = 6;
		shield_prop_time[1] = 8;
		shield_prop_time[2] = 14;
		shield_prop_time[3] = 18;
		shield_prop_time[4] = 23;
		shield_prop_time[5] = 30;
	}

	/// <summary>
	/// Returns the magnet duration for a level. Any index of 0 or below reads entry 0, so -3 yields
	/// 8. Within this class the index is either a level or, below the top level, a level plus one.
	/// </summary>
	public int getMagnetPropTime(int _index)
	{
		if (_index <= 0)
		{
			_index = 0;
		}
		return magnet_prop_time[_index];
	}

	/// <summary>
	/// Same lookup as getMagnetPropTime over the frenzy table: level 0 gives 10 and level 5 gives
	/// 50.
	/// </summary>
	public int getFrenzyPropTime(int _index)
	{
		if (_index <= 0)
		{
			_index = 0;
		}
		return frenzy_prop_time[_index];
	}

	/// <summary>
	/// Same lookup over the shield table: level 0 gives 6 and level 5 gives 30.
	/// </summary>
	public int getShieldPropTime(int _index)
	{
		if (_index <= 0)
		{
			_index = 0;
		}
		return shield_prop_time[_index];
	}

	/// <summary>
	/// Runs after Awake, when the cars already stand in front of the camera. It builds the meters
	/// from the saved levels and aims the camera at the first car before reading the selected car;
	/// the next OnGUI call then retargets the camera to the selected car.
	/// </summary>
	private void Start()
	{
		loadingScript.setCurrencyBarShowStatus(true);
		setupUpgradeTimeValues();
		// Meter size scales with the centered dimensions from loadingScript: with a centeredWidth
		// of 500, _progressX is 850 and one level step is 170.
		_progressX = Mathf.RoundToInt(loadingScript.centeredWidth * 1.7f);
		_progressY = Mathf.RoundToInt(loadingScript.centeredHeight * 0.1f);
		// With a _progressX of 850, the car 0 row is 170, 170, 170, car 1 is 340 each, car 2 is
		// 850, 680, 680, car 3 is 850, 850, 680 and car 4 is 850 each.
		defaultCar = new int[5, 3];
		defaultCar[0, 0] = _progressX / 5;
		defaultCar[0, 1] = _progressX / 5;
		defaultCar[0, 2] = _progressX / 5;
		defaultCar[1, 0] = Mathf.RoundToInt(_progressX / 2.5f);
		defaultCar[1, 1] = Mathf.RoundToInt(_progressX / 2.5f);
		defaultCar[1, 2] = Mathf.RoundToInt(_progressX / 2.5f);
		defaultCar[2, 0] = _progressX / 1;
		defaultCar[2, 1] = Mathf.RoundToInt(_progressX / 1.25f);
		defaultCar[2, 2] = Mathf.RoundToInt(_progressX / 1.25f);
		defaultCar[3, 0] = _progressX / 1;
		defaultCar[3, 1] = Mathf.RoundToInt(_progressX / 1f);
		defaultCar[3, 2] = Mathf.RoundToInt(_progressX / 1.25f);
		defaultCar[4, 0] = _progressX / 1;
		defaultCar[4, 1] = Mathf.RoundToInt(_progressX / 1f);
		defaultCar[4, 2] = Mathf.RoundToInt(_progressX / 1f);
		car1 = defaultCar[0, 0];
		car2 = defaultCar[0, 1];
		car3 = defaultCar[0, 2];
		magnet_prop = PlayerPrefs.GetInt("Upgrade1");
		frenzytime_prop = PlayerPrefs.GetInt("Upgrade2");
		shield_prop = PlayerPrefs.GetInt("Upgrade3");
		Debug.Log("magnet: " + magnet_prop + "  multiplier: " + frenzytime_prop + "  shield: " + shield_prop);
		// Meter fill is one step times the level, with the integer division done first: with a
		// _progressX of 850 and magnet level 3, 170 * 3 gives 510.
		upgrade1 = _progressX / 5 * magnet_prop;
		upgrade2 = _progressX / 5 * frenzytime_prop;
		upgrade3 = _progressX / 5 * shield_prop;
		Debug.Log("UI meter values---> magnet: " + upgrade1 + "  multiplier: " + upgrade2 + "  shield: " + upgrade3);
		setupCostValues();
		GameObject gameMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
		// The music object is looked up by tag and set to full volume only when it exists.
		if (gameMusicObj != null)
		{
			gameMusicObj.audio.volume = 1f;
		}
		loadingScript.menuCam.enabled = true;
		// Camera target sits 1.5 units up and 6 units behind the first car along z, looking at a
		// point 7 units past the car at y -5, so the view tilts down onto it.
		_carPos = new Vector3(playerCar1.transform.position.x, 1.5f, playerCar1.transform.position.z - 6f);
		_lookatpos = new Vector3(playerCar1.transform.position.x, -5f, playerCar1.transform.position.z + 7f);
		// Moves only a deltaTime fraction of the way from the current camera position.
		// drawDotsForCarSelection repeats this on every OnGUI call, so the camera eases toward the
		// target.
		_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime);
		selectedCar = PlayerPrefs.GetInt("CarNum");
		adjustFontSizes();
		tutorialStatus_upgrade = PlayerPrefs.GetInt("tutorialStatus_upgrade");
		if (tutorialStatus_upgrade == 0)
		{
			showTutorialStatus = true;
		}
	}

	/// <summary>
	/// Only screens at least 640 wide get the loaded font. Below 1080 wide, and from 1080 up, the
	/// sizes are: buttons and OK 35 or 45, buy 30 or 45, stats 15 or 35, errors 25 or 45,
	/// descriptions 20 or 30. Narrower screens keep the sizes already on the styles. If the font
	/// fails to load, no style is changed.
	/// </summary>
	private void adjustFontSizes()
	{
		if (Screen.width >= 640)
		{
			Font font = (Font)Resources.Load("KOMIKAX_ 45");
			int fontSize = 45;
			if (Screen.width < 1080)
			{
				fontSize = 35;
			}
			else
			{
				fontSize = 45;
			}
			if (font != null)
			{
				Debug.Log("Upgrade - BIG SCREEN: Adjust font size to 45");
				smallButtonStyle.font = font;
				smallButtonStyle.fontSize = fontSize;
				buyButtonStyle.font = font;
				if (Screen.width >= 1080)
				{
					buyButtonStyle.fontSize = fontSize;
				}
				else
				{
					buyButtonStyle.fontSize = 30;
				}
				carStatsStyle.font = font;
				if (Screen.width >= 1080)
				{
					carStatsStyle.fontSize = 35;
				}
				else
				{
					carStatsStyle.fontSize = 15;
				}
				errorMsgStyle.font = font;
				if (Screen.width >= 1080)
				{
					errorMsgStyle.fontSize = fontSize;
				}
				else
				{
					errorMsgStyle.fontSize = 25;
				}
				okButtonStyle.font = font;
				okButtonStyle.fontSize = fontSize;
				descStyle.font = font;
				if (Screen.width >= 1080)
				{
					descStyle.fontSize = 30;
				}
				else
				{
					descStyle.fontSize = 20;
				}
			}
			else
			{
				Debug.Log("BIG SCREEN font not loaded");
			}
		}
	}

	/// <summary>
	/// Awake runs before Start, so the cars are placed and the camera has a look-at point before
	/// Start reads their positions. Each car stands at x 0, 10 units further along z than the
	/// previous one, starting 10 units ahead of the menu camera, and is turned a further 45 degrees
	/// about y.
	/// </summary>
	private void Awake()
	{
		playerCar1.transform.position = new Vector3(0f, 0f, loadingScript.menuCam.transform.position.z + 10f);
		playerCar1.transform.Rotate(new Vector3(0f, 45f, 0f));
		playerCar2.transform.position = new Vector3(0f, 0f, loadingScript.menuCam.transform.position.z + 20f);
		playerCar2.transform.Rotate(new Vector3(0f, 45f, 0f));
		playerCar3.transform.position = new Vector3(0f, 0f, loadingScript.menuCam.transform.position.z + 30f);
		playerCar3.transform.Rotate(new Vector3(0f, 45f, 0f));
		playerCar4.transform.position = new Vector3(0f, 0f, loadingScript.menuCam.transform.position.z + 40f);
		playerCar4.transform.Rotate(new Vector3(0f, 45f, 0f));
		playerCar5.transform.position = new Vector3(0f, 0f, loadingScript.menuCam.transform.position.z + 50f);
		playerCar5.transform.Rotate(new Vector3(0f, 45f, 0f));
		// First look-at point is on the first car at y -3; Start and handleCamera replace it.
		Vector3 lookAtPos = new Vector3(playerCar1.transform.position.x, -3f, playerCar1.transform.position.z);
		loadingScript.menuCam.GetComponent<moveforward>().setLookAtPos(lookAtPos);
	}

	/// <summary>
	/// While the tutorial is up, loadingScript is told so each frame. Any mouse release dismisses
	/// the tutorial and saves -1, which Start's check never treats as unseen again. The camera
	/// target is pushed every frame whether or not the tutorial is shown.
	/// </summary>
	private void Update()
	{
		if (showTutorialStatus)
		{
			loadingScript.setUpgradeTutorialStatus(true);
			if (Input.GetMouseButtonUp(0))
			{
				tutorialtimer = 0f;
				showTutorialStatus = false;
				PlayerPrefs.SetInt("tutorialStatus_upgrade", -1);
				loadingScript.setUpgradeTutorialStatus(false);
			}
			else
			{
				tutorialtimer += Time.deltaTime;
			}
		}
		handleCamera();
	}

	/// <summary>
	/// Detects a horizontal swipe between press and release and steps selectedCar by one.
	/// </summary>
	private void handleSwipeInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			mouseDownStatus = true;
			doOnceChangeCar = true;
			swipeDirection = 0;
			firstPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			// firstPos.x minus the release x is at most -50 when the finger moved right by 50 px
			// or more, which selects the previous car. A move of 50 px or more to the left gives 1
			// and selects the next car. Shorter drags leave swipeDirection at 0, set on the press.
			if (firstPos.x - Input.mousePosition.x <= -swipeRange)
			{
				swipeDirection = -1;
			}
			if (firstPos.x - Input.mousePosition.x >= swipeRange)
			{
				swipeDirection = 1;
			}
			mouseDownStatus = false;
		}
		// Returns unless a direction is pending, the button is up, and this release has not been
		// used yet. The press or the release must also lie between 65% and 95% of the screen
		// height. Input.mousePosition counts y from the bottom, so on a 1920-high screen this band
		// is y 1248 to 1824, near the top.
		if ((swipeDirection != 1 && swipeDirection != -1) || ((!(firstPos.y >= Screen.height * 0.65f) || !(firstPos.y <= Screen.height * 0.95f)) && (!(Input.mousePosition.y >= Screen.height * 0.65f) || !(Input.mousePosition.y <= Screen.height * 0.95f))) || mouseDownStatus || !doOnceChangeCar)
		{
			return;
		}
		doOnceChangeCar = false;
		// Swipes past either end are absorbed: car 4 stays on 4 and car 0 stays on 0.
		if (swipeDirection == 1)
		{
			swipeDirection = 0;
			if (selectedCar >= 4)
			{
				selectedCar = 4;
			}
			else
			{
				selectedCar++;
			}
		}
		if (swipeDirection == -1)
		{
			swipeDirection = 0;
			if (selectedCar <= 0)
			{
				selectedCar = 0;
			}
			else
			{
				selectedCar--;
			}
		}
	}

	/// <summary>
	/// Draws the three upgrade meters in a column at the same x, each given _progressX and
	/// _progressY as its size and its own upgrade value as the fill.
	/// </summary>
	private void drawProgressBars()
	{
		int barX = loadingScript.centeredWidth - Mathf.RoundToInt(loadingScript.centeredWidth * 0.67f);
		loadingScript.drawProgressBar(barX, loadingScript.centeredHeight - loadingScript.blockHeight + Mathf.RoundToInt(loadingScript.blockHeight * 1.38f), _progressX, _progressY, _progressX, upgrade1, 5, 2, 2);
		loadingScript.drawProgressBar(barX, loadingScript.centeredHeight + loadingScript.blockHeight + Mathf.RoundToInt(loadingScript.blockHeight * 1.21f), _progressX, _progressY, _progressX, upgrade2, 5, 2, 2);
		loadingScript.drawProgressBar(barX, loadingScript.centeredHeight + loadingScript.blockHeight + Mathf.RoundToInt(loadingScript.blockHeight * 2.9f), _progressX, _progressY, _progressX, upgrade3, 5, 2, 2);
	}

	/// <summary>
	/// Draws the buy button and currency icon for the magnet, frenzy and shield upgrades in turn,
	/// each following the same flow. A press is ignored while loadingScript reports its purchase
	/// screen open, and that return also skips the later buttons and icons for this OnGUI call.
	/// Otherwise the price for the level is compared with funds in its currency. A purchase deducts
	/// the price, adds one meter step, sends a Flurry event and saves the raised level; short funds
	/// raise the insufficient-funds overlay instead.
	/// </summary>
	private void drawBuyButtonForUpgrades()
	{
		if (selected != 1)
		{
			return;
		}
		float buttonX = Screen.width / 2f * 1.36f;
		float magnetButtonY = Screen.height / 2f * 0.99f;
		float buttonWidth = loadingScript.blockWidth * 0.67f;
		float buttonHeight = loadingScript.blockHeight * 0.6f;
		// Button is hidden once the saved level reaches 5, which also keeps the cost index within
		// 0..4. Its label is the price at the current level, e.g. 1000 at level 2.
		if (PlayerPrefs.GetInt("Upgrade1") != 5 && GUI.Button(new Rect(buttonX, magnetButtonY, buttonWidth, buttonHeight), string.Empty + cost_magnet[magnet_prop], buyButtonStyle))
		{
			if (loadingScript.getPurchaseScreenStatus())
			{
				return;
			}
			GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (gamesoundsfx != null)
			{
				gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			int currencyType = cost_magnet_type[magnet_prop];
			int cost = cost_magnet[magnet_prop];
			// Type 0 compares against gold coins; any other type compares against gems.
			int funds = (currencyType != 0) ? loadingScript.getTotalGems() : loadingScript.getTotalGoldCoins();
			if (cost <= funds)
			{
				if (currencyType == 0)
				{
					loadingScript.deductFromTotalGoldCoins(cost);
				}
				else
				{
					loadingScript.deductFromTotalGems(cost);
				}
				// Adds a step only while one fits: with a _progressX of 850 and a step of 170, a
				// meter at 680 grows to 850 and one at 850 stays.
				if (upgrade1 <= _progressX - _progressX / 5)
				{
					upgrade1 += _progressX / 5;
				}
				// The event number is the level being reached, so buying from level 0 sends
				// MagnetUpgrade1.
				if (magnet_prop == 0)
				{
					loadingScript.setFlurryEvent("MagnetUpgrade1");
				}
				if (magnet_prop == 1)
				{
					loadingScript.setFlurryEvent("MagnetUpgrade2");
				}
				if (magnet_prop == 2)
				{
					loadingScript.setFlurryEvent("MagnetUpgrade3");
				}
				if (magnet_prop == 3)
				{
					loadingScript.setFlurryEvent("MagnetUpgrade4");
				}
				if (magnet_prop == 4)
				{
					loadingScript.setFlurryEvent("MagnetUpgrade5");
				}
				// Cap keeps the level at 5 at most. The save below keeps PlayerPrefs in step with
				// the field for the hidden-button check on the next call.
				if (magnet_prop < 5)
				{
					magnet_prop++;
				}
				PlayerPrefs.SetInt("Upgrade1", magnet_prop);
				Debug.Log("UPGRADES : magnet_prop " + magnet_prop);
			}
			else if (!showInsufficientFundsStatus)
			{
				showInsufficientFundsStatus = true;
			}
		}
		float frenzyButtonY = Screen.height / 2f * 1.29f;
		if (PlayerPrefs.GetInt("Upgrade2") != 5 && GUI.Button(new Rect(buttonX, frenzyButtonY, buttonWidth, buttonHeight), string.Empty + cost_multiplier[frenzytime_prop], buyButtonStyle))
		{
			if (loadingScript.getPurchaseScreenStatus())
			{
				return;
			}
			GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (gamesoundsfx != null)
			{
				gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			int currencyType = cost_multiplier_type[frenzytime_prop];
			int cost = cost_multiplier[frenzytime_prop];
			int funds = (currencyType != 0) ? loadingScript.getTotalGems() : loadingScript.getTotalGoldCoins();
			if (cost <= funds)
			{
				if (currencyType == 0)
				{
					loadingScript.deductFromTotalGoldCoins(cost);
				}
				else
				{
					loadingScript.deductFromTotalGems(cost);
				}
				if (upgrade2 <= _progressX - _progressX / 5)
				{
					upgrade2 += _progressX / 5;
				}
				if (frenzytime_prop == 0)
				{
					loadingScript.setFlurryEvent("FrenzyUpgrade1");
				}
				if (frenzytime_prop == 1)
				{
					loadingScript.setFlurryEvent("FrenzyUpgrade2");
				}
				if (frenzytime_prop == 2)
				{
					loadingScript.setFlurryEvent("FrenzyUpgrade3");
				}
				if (frenzytime_prop == 3)
				{
					loadingScript.setFlurryEvent("FrenzyUpgrade4");
				}
				if (frenzytime_prop == 4)
				{
					loadingScript.setFlurryEvent("FrenzyUpgrade5");
				}
				if (frenzytime_prop < 5)
				{
					frenzytime_prop++;
				}
				PlayerPrefs.SetInt("Upgrade2", frenzytime_prop);
				Debug.Log("UPGRADES : frenzytime_prop " + frenzytime_prop);
			}
			else if (!showInsufficientFundsStatus)
			{
				showInsufficientFundsStatus = true;
			}
		}
		float shieldButtonY = Screen.height / 2f * 1.58f;
		if (PlayerPrefs.GetInt("Upgrade3") != 5 && GUI.Button(new Rect(buttonX, shieldButtonY, buttonWidth, buttonHeight), string.Empty + cost_shield[shield_prop], buyButtonStyle))
		{
			if (loadingScript.getPurchaseScreenStatus())
			{
				return;
			}
			GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (gamesoundsfx != null)
			{
				gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			int currencyType = cost_shield_type[shield_prop];
			int cost = cost_shield[shield_prop];
			int funds = (currencyType != 0) ? loadingScript.getTotalGems() : loadingScript.getTotalGoldCoins();
			if (cost <= funds)
			{
				if (currencyType == 0)
				{
					loadingScript.deductFromTotalGoldCoins(cost);
				}
				else
				{
					loadingScript.deductFromTotalGems(cost);
				}
				if (upgrade3 <= _progressX - _progressX / 5)
				{
					upgrade3 += _progressX / 5;
				}
				if (shield_prop == 0)
				{
					loadingScript.setFlurryEvent("ShieldUpgrade1");
				}
				if (shield_prop == 1)
				{
					loadingScript.setFlurryEvent("ShieldUpgrade2");
				}
				if (shield_prop == 2)
				{
					loadingScript.setFlurryEvent("ShieldUpgrade3");
				}
				if (shield_prop == 3)
				{
					loadingScript.setFlurryEvent("ShieldUpgrade4");
				}
				if (shield_prop == 4)
				{
					loadingScript.setFlurryEvent("ShieldUpgrade5");
				}
				if (shield_prop < 5)
				{
					shield_prop++;
				}
				PlayerPrefs.SetInt("Upgrade3", shield_prop);
				Debug.Log("UPGRADES : shield_prop " + shield_prop);
			}
			else if (!showInsufficientFundsStatus)
			{
				showInsufficientFundsStatus = true;
			}
		}
		// Icons mark the currency of each next price and are skipped at the top level. A coin is a
		// square 5% of the screen width; a gem is twice that size and placed further left, e.g. 54
		// versus 108 pixels on a 1080-wide screen.
		float iconOffsetX = 0f;
		float coinIconSize = Screen.width * 0.05f;
		float gemIconSize = Screen.width * 0.1f;
		if (PlayerPrefs.GetInt("Upgrade1") != 5)
		{
			if (cost_magnet_type[magnet_prop] == 0)
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.68f, Screen.height / 2f * 1.01f, coinIconSize, coinIconSize), goldCoin);
			}
			else
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.59f, Screen.height / 2f * 1.01f, gemIconSize, gemIconSize), gemIcon);
			}
		}
		if (PlayerPrefs.GetInt("Upgrade2") != 5)
		{
			if (cost_multiplier_type[frenzytime_prop] == 0)
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.68f, Screen.height / 2f * 1.31f, coinIconSize, coinIconSize), goldCoin);
			}
			else
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.59f, Screen.height / 2f * 1.27f, gemIconSize, gemIconSize), gemIcon);
			}
		}
		if (PlayerPrefs.GetInt("Upgrade3") != 5)
		{
			if (cost_shield_type[shield_prop] == 0)
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.68f, Screen.height / 2f * 1.6f, coinIconSize, coinIconSize), goldCoin);
			}
			else
			{
				GUI.DrawTexture(new Rect(iconOffsetX + Screen.width / 2f * 1.59f, Screen.height / 2f * 1.6f, gemIconSize, gemIconSize), gemIcon);
			}
		}
	}

	private void showInsufficientFundsPopup()
	{
	}

	/// <summary>
	/// Draws a buy button, price icon and lock icon over a car the player does not own. Car 0, and
	/// any car whose "CarPurchasedN" flag is 1, draw nothing here.
	/// </summary>
	private void drawBuyButtonForCars()
	{
		if (selectedCar == 0)
		{
			return;
		}
		if ((selectedCar == 1 && PlayerPrefs.GetInt("CarPurchased1") == 1) || (selectedCar == 2 && PlayerPrefs.GetInt("CarPurchased2") == 1) || (selectedCar == 3 && PlayerPrefs.GetInt("CarPurchased3") == 1) || (selectedCar == 4 && PlayerPrefs.GetInt("CarPurchased4") == 1))
		{
			return;
		}
		// Car 1 costs 4000 coins, car 2 costs 10000 coins, car 3 costs 40 gems and car 4 costs 100
		// gems. currencyType selects the currency as in the upgrade buttons.
		int price = 4000;
		int currencyType = 0;
		if (selectedCar == 1)
		{
			price = 4000;
			currencyType = 0;
		}
		if (selectedCar == 2)
		{
			price = 10000;
			currencyType = 0;
		}
		if (selectedCar == 3)
		{
			price = 40;
			currencyType = 1;
		}
		if (selectedCar == 4)
		{
			price = 100;
			currencyType = 1;
		}
		// Button reads, for example, "BUY 10000" for car 2.
		if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.35f, loadingScript.blockHeight * 0.6f), "BUY " + price, buyButtonStyle))
		{
			if (loadingScript.getPurchaseScreenStatus())
			{
				return;
			}
			GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (gamesoundsfx != null)
			{
				gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			int funds = (currencyType != 0) ? loadingScript.getTotalGems() : loadingScript.getTotalGoldCoins();
			if (price <= funds)
			{
				if (currencyType == 0)
				{
					loadingScript.deductFromTotalGoldCoins(price);
				}
				else
				{
					loadingScript.deductFromTotalGems(price);
				}
				// "CarPurchased" holds the last car bought, while the per-car flags mark
				// ownership; those flags are checked above and by handleRaceButton.
				PlayerPrefs.SetInt("CarPurchased", selectedCar);
				if (selectedCar == 1)
				{
					PlayerPrefs.SetInt("CarPurchased1", 1);
					loadingScript.setFlurryEvent("CarPurchased1");
				}
				if (selectedCar == 2)
				{
					PlayerPrefs.SetInt("CarPurchased2", 1);
					loadingScript.setFlurryEvent("CarPurchased2");
				}
				if (selectedCar == 3)
				{
					PlayerPrefs.SetInt("CarPurchased3", 1);
					loadingScript.setFlurryEvent("CarPurchased3");
				}
				if (selectedCar == 4)
				{
					PlayerPrefs.SetInt("CarPurchased4", 1);
					loadingScript.setFlurryEvent("CarPurchased4");
				}
			}
			else if (!showInsufficientFundsStatus)
			{
				showInsufficientFundsStatus = true;
			}
		}
		// Icons below are still drawn in the same call that completes a purchase; the next OnGUI
		// call returns early through the ownership check.
		if (currencyType == 0)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.59f, Screen.height * 0.415f, Screen.width * 0.04f, Screen.width * 0.04f), goldCoin);
		}
		else
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.555f, Screen.height * 0.395f, Screen.width * 0.107f, Screen.width * 0.107f), gemIcon);
		}
		GUI.DrawTexture(new Rect(Screen.width * 0.42f, Screen.height * 0.22f, Screen.width * 0.15f, Screen.width * 0.15f), lockIcon);
	}

	/// <summary>
	/// Draws full-width message overlays, which sit on top because OnGUI calls this last. The funds
	/// message closes on the OK button or the Escape key; the unowned-car message closes only on
	/// OK.
	/// </summary>
	private void drawErrorMsgs()
	{
		if (showInsufficientFundsStatus)
		{
			GUI.Box(new Rect(0f, Screen.height * 0.4f, Screen.width, Screen.height * 0.2f), string.Empty, errorMsgBGStyle);
			GUI.Label(new Rect(0f, Screen.height * 0.33f, Screen.width, Screen.height * 0.2f), "Not enough funds to purchase this item.", errorMsgStyle);
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				showInsufficientFundsStatus = false;
			}
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				showInsufficientFundsStatus = false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.08f), "OK", okButtonStyle))
			{
				GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
				if (gamesoundsfx != null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
				showInsufficientFundsStatus = false;
			}
		}
		if (showcarNotEquippedStatus)
		{
			GUI.Box(new Rect(0f, Screen.height * 0.4f, Screen.width, Screen.height * 0.2f), string.Empty, errorMsgBGStyle);
			GUI.Label(new Rect(0f, Screen.height * 0.33f, Screen.width, Screen.height * 0.2f), "Car selected is not purchased.", errorMsgStyle);
			if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.1f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.08f), "OK", okButtonStyle))
			{
				GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
				if (gamesoundsfx != null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
				showcarNotEquippedStatus = false;
			}
		}
	}

	/// <summary>
	/// Draws one dot per car in a row, using selTexture for the selected car. For the selected car
	/// only, it also loads that car's row of defaultCar and its camera target. The dots sit at 0.9,
	/// 1.0, 1.1, 1.2 and 1.3 times Screen.width / 2.25, which on a 1080-wide screen is 432, 480,
	/// 528, 576 and 624 pixels.
	/// </summary>
	private void drawDotsForCarSelection()
	{
		// The offsets are all 0, so each target matches Start's: 1.5 up and 6 behind the car,
		// looking 7 past it at y -5.
		float camOffsetY = 0f;
		float camOffsetZ = 0f;
		float lookAtOffsetY = 0f;
		float dotSize = loadingScript.blockWidth / 24f;
		float dotY = loadingScript.centeredHeight * 0.75f;
		float dotSpacing = Screen.width / 2.25f;
		if (selectedCar == 0)
		{
			GUI.DrawTexture(new Rect(dotSpacing * 0.9f, dotY, dotSize, dotSize), selTexture);
			car1 = defaultCar[0, 0];
			car2 = defaultCar[0, 1];
			car3 = defaultCar[0, 2];
			_carPos = new Vector3(playerCar1.transform.position.x, 1.5f + camOffsetY, playerCar1.transform.position.z - 6f + camOffsetZ);
			_lookatpos = new Vector3(playerCar1.transform.position.x, -5f + lookAtOffsetY, playerCar1.transform.position.z + 7f);
			// Each call moves _newPos a further twice-deltaTime share from the live camera
			// position toward the car, so the camera glides whenever selectedCar changes.
			_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime * 2f);
		}
		else
		{
			GUI.DrawTexture(new Rect(dotSpacing * 0.9f, dotY, dotSize, dotSize), unselTexture);
		}
		if (selectedCar == 1)
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1f, dotY, dotSize, dotSize), selTexture);
			car1 = defaultCar[1, 0];
			car2 = defaultCar[1, 1];
			car3 = defaultCar[1, 2];
			_carPos = new Vector3(playerCar2.transform.position.x, 1.5f + camOffsetY, playerCar2.transform.position.z - 6f + camOffsetZ);
			_lookatpos = new Vector3(playerCar2.transform.position.x, -5f + lookAtOffsetY, playerCar2.transform.position.z + 7f);
			_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime * 2f);
		}
		else
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1f, dotY, dotSize, dotSize), unselTexture);
		}
		if (selectedCar == 2)
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.1f, dotY, dotSize, dotSize), selTexture);
			car1 = defaultCar[2, 0];
			car2 = defaultCar[2, 1];
			car3 = defaultCar[2, 2];
			_carPos = new Vector3(playerCar3.transform.position.x, 1.5f + camOffsetY, playerCar3.transform.position.z - 6f + camOffsetZ);
			_lookatpos = new Vector3(playerCar3.transform.position.x, -5f + lookAtOffsetY, playerCar3.transform.position.z + 7f);
			_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime * 2f);
		}
		else
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.1f, dotY, dotSize, dotSize), unselTexture);
		}
		if (selectedCar == 3)
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.2f, dotY, dotSize, dotSize), selTexture);
			car1 = defaultCar[3, 0];
			car2 = defaultCar[3, 1];
			car3 = defaultCar[3, 2];
			_carPos = new Vector3(playerCar4.transform.position.x, 1.5f + camOffsetY, playerCar4.transform.position.z - 6f + camOffsetZ);
			_lookatpos = new Vector3(playerCar4.transform.position.x, -5f + lookAtOffsetY, playerCar4.transform.position.z + 7f);
			_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime * 2f);
		}
		else
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.2f, dotY, dotSize, dotSize), unselTexture);
		}
		if (selectedCar == 4)
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.3f, dotY, dotSize, dotSize), selTexture);
			car1 = defaultCar[4, 0];
			car2 = defaultCar[4, 1];
			car3 = defaultCar[4, 2];
			_carPos = new Vector3(playerCar5.transform.position.x, 1.5f + camOffsetY, playerCar5.transform.position.z - 6f + camOffsetZ);
			_lookatpos = new Vector3(playerCar5.transform.position.x, -5f + lookAtOffsetY, playerCar5.transform.position.z + 7f);
			_newPos = Vector3.Slerp(loadingScript.menuCam.transform.position, _carPos, Time.deltaTime * 2f);
		}
		else
		{
			GUI.DrawTexture(new Rect(dotSpacing * 1.3f, dotY, dotSize, dotSize), unselTexture);
		}
	}

	/// <summary>
	/// Draws the race button and fuel icon. A press sends RACE_STARTED even when loadingScript
	/// reports too little fuel, but goes further only when there is enough. Car 0 or an owned car
	/// has its three PROPVAL values saved, becomes "CarNum", and starts loading ingameScene through
	/// loadingScript.setBG; an unowned car raises the unowned-car overlay instead.
	/// </summary>
	private void handleRaceButton()
	{
		if (GUI.Button(new Rect(Screen.width / 2f - loadingScript.blockWidth / 1.3f, Screen.height * 0.89f, loadingScript.blockWidth * 1.6f, loadingScript.blockHeight * 1.1f), "Race  1", loadingScript.style))
		{
			GameObject gamesoundsfx = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (gamesoundsfx != null)
			{
				gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			// A true result blocks the race.
			bool notEnoughFuel = loadingScript.checkForFuelCount();
			loadingScript.setFlurryEvent("RACE_STARTED");
			if (!notEnoughFuel)
			{
				// Car 0 saves 40, 3 and 1. Cars 1 to 4 save 50/4/2, 60/5/3, 80/6/4 and 60/10/5
				// under the keys Car2 to Car5.
				if (selectedCar == 0)
				{
					PlayerPrefs.SetInt("Car1PROPVAL1", 40);
					PlayerPrefs.SetInt("Car1PROPVAL2", 3);
					PlayerPrefs.SetInt("Car1PROPVAL3", 1);
					carEquipedStatus = true;
				}
				if (selectedCar == 1 && PlayerPrefs.GetInt("CarPurchased1") == 1)
				{
					PlayerPrefs.SetInt("Car2PROPVAL1", 50);
					PlayerPrefs.SetInt("Car2PROPVAL2", 4);
					PlayerPrefs.SetInt("Car2PROPVAL3", 2);
					carEquipedStatus = true;
				}
				if (selectedCar == 2 && PlayerPrefs.GetInt("CarPurchased2") == 1)
				{
					PlayerPrefs.SetInt("Car3PROPVAL1", 60);
					PlayerPrefs.SetInt("Car3PROPVAL2", 5);
					PlayerPrefs.SetInt("Car3PROPVAL3", 3);
					carEquipedStatus = true;
				}
				if (selectedCar == 3 && PlayerPrefs.GetInt("CarPurchased3") == 1)
				{
					PlayerPrefs.SetInt("Car4PROPVAL1", 80);
					PlayerPrefs.SetInt("Car4PROPVAL2", 6);
					PlayerPrefs.SetInt("Car4PROPVAL3", 4);
					carEquipedStatus = true;
				}
				if (selectedCar == 4 && PlayerPrefs.GetInt("CarPurchased4") == 1)
				{
					PlayerPrefs.SetInt("Car5PROPVAL1", 60);
					PlayerPrefs.SetInt("Car5PROPVAL2", 10);
					PlayerPrefs.SetInt("Car5PROPVAL3", 5);
					carEquipedStatus = true;
				}
				// carEquipedStatus and raceStatus are reset as soon as they are read, so each
				// press starts from false.
				if (carEquipedStatus)
				{
					carEquipedStatus = false;
					PlayerPrefs.SetInt("CarNum", selectedCar);
					raceStatus = true;
				}
				else
				{
					showcarNotEquippedStatus = true;
				}
				if (raceStatus)
				{
					raceStatus = false;
					loadingScript.loadingText = "Planting Trees...";
					loadingScript.setBG(true, "ingameScene", 200, false);
					Debug.Log("ingamescene trigger: race button");
				}
			}
		}
		GUI.DrawTexture(new Rect(Screen.width * 0.66f, Screen.height * 0.905f, Screen.width * 0.1f, Screen.width * 0.1f), fuelIcon);
	}

	/// <summary>
	/// Every frame, this turns off the camera's own movement through moveforward and hands it the
	/// latest _newPos and _lookatpos. The sound timer counts up to 0.1 seconds and then sets
	/// doonceCamInSound once.
	/// </summary>
	private void handleCamera()
	{
		if (camInSoundTime >= 0.1f)
		{
			if (!doonceCamInSound)
			{
				doonceCamInSound = true;
			}
		}
		else
		{
			camInSoundTime += Time.deltaTime;
		}
		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(false);
		loadingScript.menuCam.GetComponent<moveforward>().setPos(_newPos);
		loadingScript.menuCam.GetComponent<moveforward>().setLookAtPos(_lookatpos);
	}

	/// <summary>
	/// Writes three fixed stat lines for the selected car; the text is not read from the PROPVAL
	/// values that handleRaceButton saves.
	/// </summary>
	private void drawStatsForCars()
	{
		if (selectedCar == 0)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.2f), "Speed      120", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.27f, Screen.width * 0.5f, Screen.height * 0.2f), "Health      3", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.5f, Screen.height * 0.2f), "Frenzy    1X", carStatsStyle);
		}
		if (selectedCar == 1)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.2f), "Speed      130", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.27f, Screen.width * 0.5f, Screen.height * 0.2f), "Health       4", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.5f, Screen.height * 0.2f), "Frenzy     2X", carStatsStyle);
		}
		if (selectedCar == 2)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.2f), "Speed      140", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.27f, Screen.width * 0.5f, Screen.height * 0.2f), "Health      5", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.5f, Screen.height * 0.2f), "Frenzy     3X", carStatsStyle);
		}
		if (selectedCar == 3)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.2f), "Speed      160", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.27f, Screen.width * 0.5f, Screen.height * 0.2f), "Health      6", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.5f, Screen.height * 0.2f), "Frenzy    4X", carStatsStyle);
		}
		if (selectedCar == 4)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.2f), "Speed      140", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.27f, Screen.width * 0.5f, Screen.height * 0.2f), "Health     10", carStatsStyle);
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.29f, Screen.width * 0.5f, Screen.height * 0.2f), "Frenzy    5X", carStatsStyle);
		}
	}

	/// <summary>
	/// Shows each upgrade's current duration and, below the top level, the gain from the next level
	/// in green beside it. For example, magnet level 1 shows "Duration 12 sec" and "(+4sec)", since
	/// level 2 lasts 16. At level 5 the label reads 50 sec (MAX).
	/// </summary>
	private void drawDescriptionLabels()
	{
		if (PlayerPrefs.GetInt("Upgrade1") != 5)
		{
			float magnetTimeGain = getMagnetPropTime(magnet_prop + 1) - getMagnetPropTime(magnet_prop);
			// descStyle is shared by all the labels, so the colour is set before each label and
			// put back to white afterwards.
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.52f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration " + getMagnetPropTime(magnet_prop) + " sec ", descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect(Screen.width * 0.48f, Screen.height * 0.52f, Screen.width * 0.9f, Screen.height * 0.1f), "(+" + magnetTimeGain + "sec)", descStyle);
			descStyle.normal.textColor = Color.white;
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.52f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration " + getMagnetPropTime(magnet_prop) + " sec (MAX)", descStyle);
		}
		if (PlayerPrefs.GetInt("Upgrade2") != 5)
		{
			float frenzyTimeGain = getFrenzyPropTime(frenzytime_prop + 1) - getFrenzyPropTime(frenzytime_prop);
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.665f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration  " + getFrenzyPropTime(frenzytime_prop) + " sec ", descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect(Screen.width * 0.48f, Screen.height * 0.665f, Screen.width * 0.9f, Screen.height * 0.1f), "(+" + frenzyTimeGain + "sec)", descStyle);
			descStyle.normal.textColor = Color.white;
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.665f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration  " + getFrenzyPropTime(frenzytime_prop) + " sec (MAX)", descStyle);
		}
		if (PlayerPrefs.GetInt("Upgrade3") != 5)
		{
			float shieldTimeGain = getShieldPropTime(shield_prop + 1) - getShieldPropTime(shield_prop);
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.81f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration  " + getShieldPropTime(shield_prop) + " sec ", descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect(Screen.width * 0.48f, Screen.height * 0.81f, Screen.width * 0.9f, Screen.height * 0.1f), "(+" + shieldTimeGain + "sec)", descStyle);
			descStyle.normal.textColor = Color.white;
		}
		else
		{
			GUI.Label(new Rect(Screen.width * 0.12f, Screen.height * 0.81f, Screen.width * 0.9f, Screen.height * 0.1f), "Duration  " + getShieldPropTime(shield_prop) + " sec (MAX) ", descStyle);
		}
	}

	/// <summary>
	/// Runs several times per frame, once per GUI event, so every step here repeats each time. Draw
	/// order sets the layering: the bars and stats box first, then the full-screen upgradePanel
	/// over them, then buttons, dots, stats, the race button and descriptions, and finally the
	/// error overlays on top.
	/// </summary>
	private void OnGUI()
	{
		// Reference layout is 1080 by 1920, so 1080 * scaleX equals Screen.width and the panel
		// always fills the screen.
		float scaleX = Screen.width / 1080f;
		float scaleY = Screen.height / 1920f;
		handleSwipeInput();
		drawProgressBars();
		GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.25f, Screen.width * 0.27f, Screen.height * 0.08f), string.Empty, carStatsPanelStyle);
		GUI.DrawTexture(new Rect(0f, 0f, 1080f * scaleX, 1920f * scaleY), upgradePanel);
		drawBuyButtonForUpgrades();
		drawDotsForCarSelection();
		selected = 1;
		drawBuyButtonForCars();
		drawStatsForCars();
		handleRaceButton();
		drawDescriptionLabels();
		drawErrorMsgs();
	}
}
