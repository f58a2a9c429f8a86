/*
 * Runs game startup and a menu layer that stays alive across scene loads. It shows the splash
 * logos and the location or offline prompt, then registers the device with the game server. After
 * that, a chain of WWW coroutines fetches the profile, the notification log and a recommendation.
 * Most state sits in static fields, so other scripts read currency, fuel, profile data and flags
 * such as loadingBG, sceneName and isOffline without holding the object. Update advances timers,
 * the scene-load countdown and fuel regeneration, and OnGUI draws the overlays, currency bar and
 * purchase and fuel panels. Gold, gems and fuel are written to PlayerPrefs as they change, and the
 * fuel clock is saved on pause or quit and rebuilt by checkFuelTimer.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
using SimpleJSON;
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// Start keeps the first copy in instance and marks it to survive scene loads, and any later copy
/// destroys itself. So the coroutines, SDK listeners and OnGUI overlays all run on one object.
/// </summary>
public class loadingScript : MonoBehaviour
{
    //textures
    public Texture relianceLogo;

    public Texture locationMsgBG;

    public GUIStyle offlineStyle;
    public Texture offlineTex;
    public GUIStyle splashStyle;
    public Texture splashBG;
    public Texture swipeHand;
    public Texture greyPatch;
    public Texture upgradeTutorial;
    public Texture minusTex;
    public GUIStyle crossButtonStyle;
    public GUIStyle googleButtonStyle;
    public Texture titleBG;
    public Texture greyBG;
    public GUIStyle goldCountValStyle;
    public Texture goldPurchaseBG;
    public Texture cashPurchaseBG;
    public Texture goldCoin;
    public Texture gemIcon;
    public Texture fuelIcon;
    public Texture menuBG;
    public Texture currencyBackPanel;
    public GUIStyle currencyStyle;
    public Texture2D buttonTexture;
	/// <summary>
	/// registerNewUser(string) assembles the full registration request here. The debug log prints
	/// it only up to the &amp;ufk= parameter, so the Facebook access token stays out of the log.
	/// </summary>
	public	string _baseUrl=string.Empty;
    public GameObject levelBGPrefab1;
    public GameObject levelBGPrefab2;
    public GameObject levelBGPrefab3;
    public GameObject levelBGPrefab4;
    public GameObject levelBGPrefab5;
	/// <summary>
	/// Set to 1 when registerNewUser, getProfileInfo or getLog starts a request, and back to 0 when
	/// a reply is handled. While it is 1, Update stops advancing loadingCounter, so a queued scene
	/// waits for the server. Several callers also skip a new registerNewUser call while it is 1.
	/// </summary>
	public static int	loadingWait = 0;
	public static int	currency_gold = 0;
	public static int	currency_gems = 0;
	public static int	fuelCount = 0;
    public static int   LINEGAP = 50;
	/// <summary>
	/// Frames counted toward a queued scene load. Update adds one per frame while loadingWait is 0
	/// and loads sceneName when the count equals maxLoadingCounter; setBG resets it and sets the
	/// limit. At 60 frames per second, a limit of 200 is about 3.3 seconds of loading screen.
	/// </summary>
	public static int	loadingCounter=0;
	public static int	maxLoadingCounter=500;
    /// <summary>
    /// While true, OnGUI draws the full-screen loading overlay with loadingText and the spinner,
    /// and Update may load sceneName. Update clears it once Application.loadedLevelName equals
    /// sceneName.
    /// </summary>
    public static bool loadingBG = false;
    /// <summary>
    /// True during the splash logos and the Tap to Continue screen. Update clears it on the first
    /// touch or mouse release, and showTopBar draws nothing while it is set.
    /// </summary>
    public static bool title = false;
	/// <summary>
	/// Scene requested through setBG. setBG ignores a request for the name already stored, so the
	/// same scene cannot be queued twice in a row. An empty value means nothing has been queued,
	/// which getLog and the location buttons test for.
	/// </summary>
	static string sceneName=string.Empty;
    /// <summary>
    /// Randomly chosen backdrop, created once by setupMenuItems and kept across scene loads. A
    /// duplicate script instance hides it instead of making another.
    /// </summary>
    public static GameObject levelBGObj;
	/// <summary>
	/// When setBG sets this, the next Update loads sceneName at once without waiting for
	/// loadingCounter. It then clears the queued scene through setBG(false, empty, 0, false).
	/// </summary>
	private	static bool skip=false;
	/// <summary>
	/// Retry counter shared by the registration, profile, log and score requests; each one retries
	/// while it is below 3. A success in registration, profile or log resets it for the others.
	/// Update only loads a queued scene while it is 0.
	/// </summary>
	public	static int	networkErrorCount=0;
    Texture2D
        loadingBarTexture1,
        loadingBarTexture2;
    /// <summary>
    /// Solid fill that style3 uses for the filled part of the three progress-bar methods. It is
    /// static so setProgressBarColor can recolour all of them at once.
    /// </summary>
    public static Texture2D loadingBarTexture3;
    Texture2D 
    loadingBarTexture4;
    /// <summary>
    /// Starts as the fbempty resource in Start. It is replaced by the Facebook profile picture when
    /// getFaceBookCredentials receives one.
    /// </summary>
    public static Texture2D profile_pic;
    public static Texture2D ring_texture;
    /// <summary>
    /// Switches between the fbicon and fbiconsel resources as the Facebook session is reported
    /// invalid or valid.
    /// </summary>
    public static Texture2D fbIcon;
	/// <summary>
	/// Only written into a debug log in this class.
	/// </summary>
	public static string address = "Getting your location.";
    /// <summary>
    /// mapHeight feeds baseHeight in Start (20 + mapHeight + centeredHeight); mapWidth is not read
    /// in this class.
    /// </summary>
    public static int mapWidth = 512, mapHeight = 379;
    /// <summary>
    /// -1 after a maintenance reply to getProfile, 2 after a profile has been parsed.
    /// checkFuelTimer does nothing unless this is 2 or the game is offline.
    /// </summary>
    public static int profile_error=0;
    public string profile_username;
    public string profile_devicename;
    /// <summary>
    /// Server user id parsed from the registration reply and saved as IdS. The requests in this
    /// class send the saved IdS rather than this field.
    /// </summary>
    public int id;
    public float profile_latitude;
    public float profile_longitude;
    /// <summary>
    /// Set to 1 in Start when a GCM registration id was saved in an earlier run.
    /// </summary>
    public int register;
    /// <summary>
    /// Facebook user id filled in by getFaceBookCredentials and sent as ufb during registration.
    /// While it is empty, getFaceBookCredentials is allowed to run.
    /// </summary>
    public static string profile_fb_user_id = string.Empty;
    public static string profile_name = string.Empty;
    public static int profile_challenges_played = 0;
    public static int profile_challenges_won = 0;
    public static int profile_challenges_lost = 0;
    public static int profile_top_score = 0;
    public static int profile_user_level = 0;
    public static int profile_user_xp = 0;
    /// <summary>
    /// Server clock parts from fields 8 to 13 of the profile reply. checkFuelTimer assembles them
    /// into profile_DateTime, so online fuel gain is measured on the server clock rather than the
    /// device clock.
    /// </summary>
    public static int profile_curr_day = 0;
    public static int profile_curr_month = 0;
    public static int profile_curr_year = 0;
    public static int profile_curr_hour = 0;
    public static int profile_curr_min = 0;
    public static int profile_curr_sec = 0;
    public static int profile_letWatchAd = 0;
	/// <summary>
	/// When non-empty, OnGUI covers the screen with this message and an OK button. OK resets the
	/// counters, tries registration again and loads homeScene. getLog sets it once its retries run
	/// out.
	/// </summary>
	public	static string errorMsg=null;
	public bool tokenSent;
	/// <summary>
	/// Every fuel time derives from this value: one unit takes timetoRefuel*60 = 900 seconds, a
	/// full refill takes timetoRefuel*5 = 75 minutes, and the pause reminder is set (5 - fuelCount)
	/// * 15 minutes ahead.
	/// </summary>
	public static int	timetoRefuel = 15; //sets the refuel rate for every 15 minutes
	private static List<object> friends = null;
	private static Dictionary<string,string> profile = null;
	/// <summary>
	/// Slot of the neighbour picture that gotNeighbourPic is waiting for. Each callback stores into
	/// this slot and then advances it.
	/// </summary>
	public static int neighbourPic = 0;
	/// <summary>
	/// Next free slot in friendsProfile. gotFriendPic stores each picture in arrival order and
	/// increments it.
	/// </summary>
	public static int profilePicLoaded = 0;
	/// <summary>
	/// No array is created here, so neighbourProfiles and friendsProfile must be sized before
	/// gotNeighbourPic or gotFriendPic writes into them.
	/// </summary>
	public static Texture[] neighbourProfiles;
	public static Texture[] friendsProfile;
	public static int bestNeighbour=0;
	public static int bestFriend=0;
	/// <summary>
	/// Parallel arrays rebuilt by getLog, each of length notifications. Index i in every array
	/// describes the same log entry.
	/// </summary>
	public static int[] opponent_id;
	public static string[] opponent_name;
	public static int[] xp;
	public static string[] notif_date;
	public static int[] opponent_score;
	/// <summary>
	/// Total of xp over the current log entries. It is reset to 0 and summed again on each
	/// successful getLog reply.
	/// </summary>
	public static int sumxp = 0;
	/// <summary>
	/// setupMap adds pub=0 to the nearby-map URL when this is true and pub=1 when it is false.
	/// </summary>
	public static bool location=true;	
	public static bool	fb=false;
	public static bool resettingEntries = false;
	/// <summary>
	/// Set from the Facebook session check in Start and by loginSuccess. While it is true,
	/// registerNewUser appends the Facebook id and access token.
	/// </summary>
	public static bool isLoggedInFB = false;
	/// <summary>
	/// Number of entries in the last log reply. notifications_alert becomes 1 when this count
	/// differs from the one saved in PlayerPrefs.
	/// </summary>
	public static int notifications=0;
	public static int notifications_alert=0;
	public static int playMusicAfterPause=0;
	/// <summary>
	/// While true, getLog does not jump to homeScene after the log arrives.
	/// </summary>
	public static bool	loadingCheck=false;
	/// <summary>
	/// 0 until the player answers the location prompt with Accept or Random. On mobile,
	/// registerNewUser returns at once while it is 0, so GCM registration alone cannot start the
	/// server chain.
	/// </summary>
	public static int locationNotif=0;
	/// <summary>
	/// Set to 1 when the list of friends who have the app differs from the saved FBFriendList.
	/// </summary>
	public static int facebook_alert=0;
    public static string _bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID"; 
    public static string _interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public static string distanceLeaderboardID = "YOUR_DISTANCE_LEADERBOARD_ID";
    public static string frenzyLeaderboardID = "YOUR_FRENZY_LEADERBOARD_ID";
    public static string areaLeaderboardID = "YOUR_AREA_LEADERBOARD_ID";
	/// <summary>
	/// 1 after a recommendation image has loaded into recommendationTexture, 0 after a failed image
	/// request. checkForRecommendation offers a recommendation only while it is 1.
	/// </summary>
	public static int recommendationLoaded=0;
	/// <summary>
	/// Retry budget shared by the recommendation text and image requests. getLog resets it before
	/// each new recommendation fetch.
	/// </summary>
	private int recommendationErrorCount=0;
	private int updateProfileErrorCount=0;
	public static bool showRecommendation=false;
	/// <summary>
	/// Reference time for fuel: the server time from the profile reply, or device UTC when offline.
	/// storeFuelParametersOnExit adds the session length to it to get the quit time it saves.
	/// </summary>
	private DateTime profile_DateTime;
	/// <summary>
	/// Device UTC at the last checkFuelTimer run; the session length is measured from here.
	/// </summary>
	private DateTime startDateTime;
	/// <summary>
	/// Clone of the scene's main camera, made in setupMenuItems and kept across scene loads.
	/// </summary>
	public static Camera menuCam;
	public static bool showLocationNotification = false;
	//Ad related
	public static int adFuel = 0;

    #region temporary
	public static bool showLogin=false;
    public static bool showExit = false;
    public static bool showPauseConfirm = false;
	/// <summary>
	/// Set by checkNetwork when the probe request fails. Server calls here return early while it is
	/// true, and fuel timing switches to the device clock.
	/// </summary>
	public static bool isOffline=false;

	public static bool storyModeStatus=false;
	public GUIStyle simpleMessageStyle;
	public GUIStyle fuelButtonStyle;
	public static int	menuMusicId=0;
	public static int	ingameMusicId=0;
	/// <summary>
	/// Set when the title screen is left by a touch; a mouse release does not set it.
	/// </summary>
	public static bool	taptocontinueStatus=false;
	public Texture crossIcon;
   
    #endregion
	    // 1 second = 1.0, 60 seconds = 1 minute, so 15minutes = 15 * 60

	private float fuelTimerElapsed = 0.0f;  //(0 - timetoRefuel) in minutes.
	private float fuelTimerStart;

	public static bool	showCurrencyBar=false;
	public	static bool	showPurchaseScreenStatus=false;
	/// <summary>
	/// Vertical offset of the currency bar. It starts half a screen above the top and eases toward
	/// 0 when shown, or back to -0.5 of the screen height when hidden.
	/// </summary>
	float	currencyBarOffset=-Screen.height*0.5f; 
 	public	Texture plusFeedbackIcon;
	public static bool	notenoughfuelStatus=false;
	/// <summary>
	/// Seconds until the next fuel unit. It starts at 15 * 60 = 900 and counts down in
	/// updateFuelPanel while the tank is below 5.
	/// </summary>
	private	static float currFuelTimer=timetoRefuel*60;
	/// <summary>
	/// Offset of the fuel panel, eased toward 0 when open and toward -0.75 of the screen height
	/// when closed.
	/// </summary>
	float fuelPanelOffset=-Screen.height*0.75f;
	public Texture blankPanel;
	/// <summary>
	/// Changed through setUpgradeTutorialStatus. While it is true, OnGUI draws the upgrade tutorial
	/// with the moving hand.
	/// </summary>
	private static bool upgradeTutorialStatus = false;
	/// <summary>
	/// Horizontal position of the tutorial hand. OnGUI moves it right and wraps it back to 30% of
	/// the width.
	/// </summary>
	float	swipeHandX=Screen.width*0.3f;

	string	productTitle="500 Gold Coins";
	public  Texture2D	spinner;
  	/// <summary>
  	/// GUI matrix saved before the spinner is rotated, so OnGUI can restore it before drawing other
  	/// controls.
  	/// </summary>
  	private Matrix4x4 baseMatrix;
    private Vector2 pivotPoint;
	/// <summary>
	/// Spinner angle in degrees, increased by one each time OnGUI draws the loading overlay.
	/// </summary>
	private	int		rotAngle;
	
	/// <summary>
	/// Makes OnGUI show the offline screen with its Offline and Try Again buttons.
	/// </summary>
	public static bool showOfflineMsg=false;
	string profile_image_url = string.Empty;
	/// <summary>
	/// Id of the last product the player tried to buy. It is static so reattemptPurchase can repeat
	/// that purchase and credit the same amount.
	/// </summary>
	public static string product_id;
	/// <summary>
	/// Ids of friends who have the app, each followed by '~'. The list is sent as uff and cached in
	/// FBFriendList once the server accepts it.
	/// </summary>
	string fbfriendslist=string.Empty;
	/// <summary>
	/// Write index used while caching the store catalogue; its final value becomes the Products
	/// count.
	/// </summary>
	private int	idx;
	/// <summary>
	/// Leaderboard rows from the last loadScoresSucceededEvent: column 0 is the formatted rank, 1
	/// the display name, 2 the formatted score.
	/// </summary>
	public static string[,] leaderBoardData;
	/// <summary>
	/// Image of the current recommendation. Each getRecommendationImage call destroys it and
	/// creates a new one.
	/// </summary>
	public static Texture2D recommendationTexture;
	public Texture2D panelTexture;
	private	DateTime onQuitDateTime;
	/// <summary>
	/// Repair outcome: -1 untouched, 1 repaired (purchase succeeded or ad watched past 80%), 0
	/// purchase failed, 2 ad stopped too early.
	/// </summary>
	public int	respawnInAppStatus=-1;
	/// <summary>
	/// Set when a repair button is pressed. In this class it is cleared only when the repair
	/// purchase fails, or through setRespawnInAppInProgress.
	/// </summary>
	public bool	respawnInappInProgress = false;
	/// <summary>
	/// Gem product that showInAppForRespawn picks from the retry count.
	/// </summary>
	private	string	respawnProducId;
	
	
    /// <summary>
    /// Replaces the gold total and saves it as TotalGold. showTopBar rereads PlayerPrefs on each
    /// draw, so the bar shows the new value right away.
    /// </summary>
    public static void setTotalGoldCoins(int _gold)
    {
        currency_gold = _gold;
		PlayerPrefs.SetInt("TotalGold",currency_gold);
		Debug.Log("set total coins : "+_gold);
    }

    public static int getTotalGoldCoins()
    {
        return currency_gold;
    }

    /// <summary>
    /// Subtracts from the cached total and saves the result as TotalGold. Checking the balance
    /// first is the caller's job.
    /// </summary>
    public static void deductFromTotalGoldCoins(int _deduct)
    {
        currency_gold -= _deduct;
        PlayerPrefs.SetInt("TotalGold", currency_gold);
        Debug.Log("Deducted coins : "+_deduct);
    }

    public static int getTotalGems()
    {
        return currency_gems;
    }

    /// <summary>
    /// This overload takes a value, sets the gem total to it and saves TotalGems. The overload
    /// without arguments returns the total.
    /// </summary>
    public static void getTotalGems(int _gems)
    {
        currency_gems = _gems;
        PlayerPrefs.SetInt("TotalGems", currency_gems);
    }

    /// <summary>
    /// Subtracts gems and saves TotalGems; the caller checks the balance first.
    /// </summary>
    public static void deductFromTotalGems(int _deduct)
    {
        currency_gems -= _deduct;
        PlayerPrefs.SetInt("TotalGems", currency_gems);
        Debug.Log("Deducted cash : " + _deduct);
    }

    /// <summary>
    /// Adds gems and saves TotalGems immediately, so the amount survives a quit before any later
    /// save.
    /// </summary>
    public static void addToTotalGems(int _add)
    {
        currency_gems += _add;
        PlayerPrefs.SetInt("TotalGems", currency_gems);
        Debug.Log("Added cash : " + _add);
    }


    /// <summary>
    /// Queues a scene behind the loading screen. value turns the overlay on, maxLoad is the frame
    /// countdown and value2 loads on the next frame instead. A request for the scene already stored
    /// is ignored. Example: setBG(true, "homeScene", 200, false) shows the overlay and loads after
    /// 200 counted frames, about 3.3 s at 60 fps while no request is pending.
    /// </summary>
    public static void setBG(bool value, string scene, int maxLoad, bool value2) 
	{
		Debug.Log("Inside set bg"+scene+"<<"+sceneName);
		if (!sceneName.Equals (scene)) {
			loadingBG = value;
			sceneName = scene;
			loadingCounter=0;
			maxLoadingCounter=maxLoad;
			skip=value2;
		}
	}
	/// <summary>
	/// Rebuilds fuel after time away by comparing a reference time with the quit time saved by
	/// storeFuelParametersOnExit. A gap of 75 minutes or more, or no saved quit time, fills the
	/// tank. Shorter gaps add one unit per 15 minutes, rounded, and clamp the count to 0..5.
	/// Example: 2 units saved and 40 minutes away gives 40/15 = 2.67, which rounds to 3, for a
	/// total of 5.
	/// </summary>
	void checkFuelTimer()
	{
		Debug.Log("FUELTIMER: checkFuelTimer");
		// Online, the reference time is the server clock from a parsed profile, so nothing changes
		// until profile_error is 2 unless the game is offline.
		if(profile_error==2 || isOffline)
		{
			if(isOffline)
			{
				profile_DateTime=new DateTime();
				profile_DateTime=DateTime.UtcNow;
			}else
			{
			    // Online, the reference time is the server time from the last profile reply, not
			    // the device clock.
			    profile_DateTime=new DateTime(profile_curr_year, profile_curr_month,profile_curr_day,profile_curr_hour, profile_curr_min, profile_curr_sec );
			}
			
			startDateTime=new DateTime();
			startDateTime=DateTime.UtcNow;
			onQuitDateTime = new DateTime();
			Debug.Log("FUELTIMER:        profileTime:   "+profile_DateTime);
			Debug.Log("FUELTIMER:        startTime:   "+startDateTime);
			
			bool fillTank=false;
			// A missing key reads as 0, so a saved year of 0 means no quit time has been stored
			// yet.
			int onQuitday=PlayerPrefs.GetInt("OnQuitFuelDay");
			int onQuitmonth = PlayerPrefs.GetInt("OnQuitFuelMonth");
			int onQuityear = PlayerPrefs.GetInt("OnQuitFuelYear");
			int onQuithour= PlayerPrefs.GetInt("OnQuitFuelHour");
			int onQuitmin= PlayerPrefs.GetInt("OnQuitFuelMin");
			int onQuitsec= PlayerPrefs.GetInt("OnQuitFuelSec");
			Debug.Log("FUELTIMER: inside check fuel timer onquit time: Day: "+
				onQuitday+"    "+onQuithour+"hh:"+onQuitmin+"mm:"+onQuitsec+"ss");
			// First run: the quit time is set to now, giving a zero gap, and fillTank grants a
			// full tank below.
			if(onQuityear == 0)
			{
				fillTank=true;
				onQuitDateTime = DateTime.UtcNow;
				onQuitday=startDateTime.Day;
				onQuitmonth=startDateTime.Month;
				onQuityear=startDateTime.Year;
				onQuithour=startDateTime.Hour;
				onQuitmin=startDateTime.Minute;
				onQuitsec=startDateTime.Second;
								
			}
				
			onQuitDateTime=new DateTime(onQuityear, onQuitmonth, onQuitday, onQuithour, onQuitmin, onQuitsec);
			Debug.Log("FUELTIMER: OnQuit dateTime    --> "+onQuitDateTime);			

			TimeSpan timeDiff=new TimeSpan();
			// The gap is negative when the reference clock is behind the saved quit time. The
			// clamp further down keeps the count from dropping below 0.
			timeDiff=profile_DateTime-onQuitDateTime;
			Debug.Log("FUELTIMER: timespan in minutes: "+timeDiff.TotalMinutes);
			if(timeDiff.TotalMinutes>=(timetoRefuel*5)  || onQuityear==0)
			{

				fillTank=true;
			}else
			{
				currFuelTimer=timetoRefuel*60;
				// Example: 1 unit saved and 20 minutes away gives 1 + round(1.33) = 2 units.
				fuelCount = PlayerPrefs.GetInt("TotalFuel")+Mathf.RoundToInt((float)(timeDiff.TotalMinutes/timetoRefuel));
				
				Debug.Log("FUELTIMER: ----->fuelCount after calculation: "+fuelCount);
				if(fuelCount >= 5)
				fuelCount=5;
				if(fuelCount < 0)
				    fuelCount=0;
				PlayerPrefs.SetInt("TotalFuel", fuelCount);

				// Within one refuel period, the countdown continues from the saved LastFuelMin and
				// LastFuelSec minus the seconds away. Example: saved 10:00 (600 s) and 4 minutes
				// away leaves 360 s. Longer gaps restart the countdown at 900 s.
				if(timeDiff.TotalMinutes<=timetoRefuel) //difference is less than refuel time, reduce that from refuel timer. 
				{
					//if time is lesser than this value, decrement from currFuelTimer; 
					int tlmin=PlayerPrefs.GetInt("LastFuelMin");
					int tlsec=PlayerPrefs.GetInt("LastFuelSec");
					currFuelTimer=tlmin*60+tlsec;
					currFuelTimer=(float) (currFuelTimer-timeDiff.TotalSeconds);
				}
				// Caps the countdown at one full period of 900 s. A negative gap would otherwise
				// push the countdown above that.
				if(currFuelTimer>=timetoRefuel*60)
				currFuelTimer=timetoRefuel*60;

			}
			if(fillTank==true)
			{
				currFuelTimer=timetoRefuel*60;
				fuelCount=5;
				PlayerPrefs.SetInt("TotalFuel", fuelCount);
				Debug.Log("FUELTIMER: ----->Full tank!  "+fuelCount);
			}
		}	
	}
	/// <summary>
	/// On the first call, creates the shared backdrop. Every call clones the main camera as the
	/// menu camera and grants the starter pack once per install. Afterwards it loads the gold, gem
	/// and fuel totals from PlayerPrefs.
	/// </summary>
	void setupMenuItems()
	{
		if (levelBGObj == null) {
			// Random.Range with int arguments excludes the upper bound, so value is 1..15. 1-2
			// picks prefab 1 (2 in 15), 3-6 prefab 2 (4 in 15), 7-10 prefab 3 (4 in 15), 11-13
			// prefab 4 (3 in 15) and 14-15 prefab 5 (2 in 15).
			int	value=UnityEngine.Random.Range(1,16);
			Vector3 temploc=new Vector3(0,0,0);
			int	type=0;
			if (value < 3) {
				levelBGObj = Instantiate (levelBGPrefab1)as GameObject;
				type=0;
			}
			if (value >= 3 && value <= 6) {
				levelBGObj = Instantiate (levelBGPrefab2)as GameObject;
				type=1;
			}
			if (value > 6 && value <= 10) {
				levelBGObj = Instantiate (levelBGPrefab3)as GameObject;
				type=2;
			}
			if (value > 10 && value <= 13) {
				levelBGObj = Instantiate (levelBGPrefab4)as GameObject; 
				type=3;
			}
			if (value > 13) {
				levelBGObj = Instantiate (levelBGPrefab5)as GameObject; 
				type=4;
			}
			
			
			temploc.x=0.0f;
			temploc.y=0.0f;
			temploc.z=0.0f;
			// Each backdrop type gets its own placement. Type 0 shifts 6.46 along x, types 1 to 3
			// sink slightly on y and type 4 rises 5.33. Types 0 and 3 face 90 degrees of yaw and
			// the rest face 270.
			if(type==0)
			{
				temploc.x=6.46f;
			}
            
            if (type == 1)
            {
				temploc.y=-0.05f;
            }
            if (type == 2)
            {
				temploc.y=-0.06f;
            }
            if (type == 3)
            {
				temploc.y=-0.06f;
            }
			
			if(type==4)
			{
				temploc.y=5.33f;
				
			}
			temploc.z=0.0f;
			levelBGObj.transform.position=temploc;
			if(type==0 || type==3)
			{
	            levelBGObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			}else
			{
				levelBGObj.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
			}
			Debug.Log ("level BG added!!");
			DontDestroyOnLoad(levelBGObj);
		}
		// The scene's MainCamera is cloned into menuCam at a fixed menu viewpoint, and the
		// original is destroyed; the clone survives scene loads. A second script instance also
		// clones here, before Start's instance check disables that clone.
		GameObject testCamera = GameObject.FindGameObjectWithTag("MainCamera");
		menuCam=Instantiate(testCamera.camera) as Camera;
		menuCam.transform.position=new Vector3(-0.2F,4f,-17.53f);
		menuCam.transform.rotation = Quaternion.Euler(new Vector3(12.7f, 0, 0));
		menuCam.enabled=true;
		menuCam.GetComponent<AudioListener>().enabled=true;
		DestroyObject(testCamera);
		DontDestroyOnLoad(menuCam);

		// FirstTimeKeyValues marks the starter grant. On a first run it reads 0, so 500 gold, 5
		// gems and a full tank of 5 are saved before the totals are read back.
		int starterpack=0;
		starterpack=PlayerPrefs.GetInt("FirstTimeKeyValues");	
		if(starterpack==0)
		{
			starterpack=1;
			PlayerPrefs.SetInt("FirstTimeKeyValues",1);
		 	currency_gold=500;
			currency_gems=5;
			fuelCount=5;
			PlayerPrefs.SetInt("TotalGold",currency_gold);
			PlayerPrefs.SetInt("TotalGems",currency_gems);
			PlayerPrefs.SetInt("TotalFuel", fuelCount);
		}

		// The totals are read back from PlayerPrefs in both cases, so the cached fields match what
		// is stored.
		currency_gold=PlayerPrefs.GetInt("TotalGold");
        currency_gems = PlayerPrefs.GetInt("TotalGems");
		fuelCount=PlayerPrefs.GetInt("TotalFuel");

	}
    /// <summary>
    /// Picks font sizes by screen width in three bands. Below 640, only centeredStyle changes, to
    /// size 20. From 640 to 1079 the shared styles use 30 and offlineStyle 25; from 1080 up they
    /// use 40 and style uses 60. The static styles must already exist, which is why Start calls
    /// this after creating them.
    /// </summary>
    void adjustFontSizes()
    {
		if (Screen.width < 640) {
			Font font = (Font)Resources.Load("KOMIKAX_ 45");
			centeredStyle.font = font;
			centeredStyle.fontSize = 20;
		}
        
        if (Screen.width >= 640)
        {
            Font font = (Font)Resources.Load("KOMIKAX_ 45");
			int fontSize=40;
			if(Screen.width<1080){
				fontSize = 30;
			}else{
				fontSize=40;
			}
            // The wide-screen sizes are applied only when the font resource loads; otherwise the
            // styles keep their current fonts.
            if (font != null)
            {
				Debug.Log("Loading - BIG SCREEN: Adjust font size to 45");
                goldCountValStyle.font = font;
				goldCountValStyle.fontSize=fontSize;
                currencyStyle.font = font;
				currencyStyle.fontSize=fontSize;
				simpleMessageStyle.font=font;
				simpleMessageStyle.fontSize=fontSize;
				fuelButtonStyle.font=font;
				fuelButtonStyle.fontSize=fontSize;
				offlineStyle.font=font;
				offlineStyle.fontSize=fontSize;
                style1.font = font;
                style1.fontSize = fontSize;
                style2.font = font;
                style2.fontSize = fontSize;
                style3.font = font;
                style3.fontSize = fontSize;
                style.font = font;
                if (Screen.width >= 1080)
                {
                    style.fontSize = 60;
                }
                else
                {
					offlineStyle.fontSize=25;
                    style.fontSize = fontSize;
                }
                centeredStyle.font = font;
				centeredStyle.fontSize=fontSize;
                styleWithoutText.font = font;
				styleWithoutText.fontSize=fontSize;
            }
            else
            {
                Debug.Log("Loading - BIG SCREEN font not loaded");
            }

        }
		
    }
    /// <summary>
    /// Layout grid shared with other screens, computed once in Start from the screen size.
    /// </summary>
    public static int blockWidth = 0, blockHeight = 0, centeredWidth = 0, centeredHeight = 0;
    public static string loadingText = "Loading...";
    public static int bottomHeight = 0, fntSize = 0, baseHeight = 0;
    public Font font, smallFont;
    /// <summary>
    /// style1 to style3 are the black, white and blue progress-bar fills built in Start.
    /// </summary>
    private static GUIStyle style1,style2,style3;
    public static GUIStyle style, centeredStyle, styleWithoutText,arrowButtonStyle,arrowFlipButtonStyle;
    /// <summary>
    /// Start order matters. The network probe and GCM registration begin first, and setupMenuItems
    /// builds the backdrop, camera and starter currency. Only then does the instance check decide
    /// whether this copy survives. The surviving copy sizes the layout, builds the shared styles
    /// and fill textures, fits fonts, starts Facebook and billing, and restores the saved
    /// registration.
    /// </summary>
    void Start()
    {
        GameObject gameMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
        gameMusicObj.GetComponent<gameMusicScript>().playMenuMusic();
        gameMusicObj.GetComponent<gameMusicScript>().setVolume(1f);
        // The probe's result decides which prompt OnGUI shows: the location prompt when online, or
        // the offline screen.
        checkNetwork();
        setFlurryEvent("GameLaunch");
		if (Application.platform == RuntimePlatform.Android) 
		{
            Debug.Log("Setup Receiver");
            string[] projectNumbers = { "YOUR_GCM_PROJECT_NUMBER" };
            GCM.Initialize();

            // Set the callback GCM will use when a message is received. NOTE that there is no reaon to do this in Update as it can be
            // done once as soon as Unity starts up and it will still work
            GCM.SetMessageCallback((table) => {
                Debug.Log("Message!!! in loadingScript " + table.ToString());
                string title_rec = string.Empty;
                string content_rec = string.Empty;
				foreach(string key in table.Keys)
				{
					if(key=="content_title")
					{
						content_rec+=table[key]+Environment.NewLine;
					}
					if(key=="content_text")
					{
						title_rec+=table[key]+Environment.NewLine;
					}
				}
                GCM.ShowToast(content_rec+Environment.NewLine+title_rec);
            });

            // Set the callback GCM will call when registration succeeds. NOTE that there is no reaon to do this in Update as it can be
            // done once as soon as Unity starts up and it will still work
            GCM.SetRegisteredCallback((registrationId) => {
                Debug.Log("GCM Registered!!! " + registrationId);
                PlayerPrefs.SetString("Regid", registrationId);
                registerNewUser(registrationId);

			});
            GCM.Register(projectNumbers);
			
			Debug.Log("Google play game:::::Setting up Play Game Service Listeners");
			setupPlayGameServicesListeners();
        }
        setupMenuItems();
        // A later copy destroys itself, disables the camera clone it just made (menuCam now refers
        // to it) and hides the shared backdrop.
        if (instance)
        {
            Destroy(gameObject);
            menuCam.enabled=false;
            if(levelBGObj!=null)
            {

                levelBGObj.SetActive(false);
            }


            return;
        }
        instance = this;
        showLocationNotification=false;
        relsplashScreenStatus = true;
        title = true;
        // Example at 1080x1920: blockWidth 360, blockHeight 160, centeredWidth 360, centeredHeight
        // 880, bottomHeight 1760, baseHeight 20 + 379 + 880 = 1279, and fntSize 53.
        blockWidth = Screen.width / 3;
        blockHeight = Screen.height / 12;
        centeredWidth = Screen.width / 2 - blockWidth / 2;
        centeredHeight = Screen.height / 2 - blockHeight / 2;
        bottomHeight = Screen.height - blockHeight;
        baseHeight = 20 + mapHeight + centeredHeight;
        fntSize = blockHeight / 3;
        style = new GUIStyle();
        centeredStyle = new GUIStyle();
        styleWithoutText = new GUIStyle();
        style.normal.background = buttonTexture;
        style.active.background = buttonTexture;
        style.hover.background = buttonTexture;
        style.active.textColor = Color.green;
        style.normal.textColor = Color.white;
        style.hover.textColor = Color.black;
        style.alignment = TextAnchor.MiddleCenter;
        style.wordWrap = true;
        style.font = font;
        styleWithoutText.active.textColor = Color.white;
        styleWithoutText.normal.textColor = Color.white;
        styleWithoutText.hover.textColor = Color.white;
        styleWithoutText.wordWrap = true;
        styleWithoutText.alignment = TextAnchor.UpperCenter;
        styleWithoutText.font = smallFont;
        styleWithoutText.padding = new RectOffset(0, 0, 0, 0);
        styleWithoutText.margin = new RectOffset(0, 0, 0, 0);
        centeredStyle.normal.textColor = Color.white;
        centeredStyle.alignment = TextAnchor.MiddleCenter;

		centeredStyle.wordWrap = true;
		centeredStyle.font = font;

        // Each bar colour is a 1x1 texture holding one pixel, which a GUI box stretches over any
        // rectangle. Black is the frame, white the empty segments and blue the fill, which can be
        // recoloured; red is not assigned to a style here.
        loadingBarTexture1 = new Texture2D(1, 1);
        loadingBarTexture2 = new Texture2D(1, 1);
        loadingBarTexture3 = new Texture2D(1, 1);
        loadingBarTexture4 = new Texture2D(1, 1);
        loadingBarTexture1.SetPixel(0, 0, Color.black);
        loadingBarTexture1.wrapMode = TextureWrapMode.Repeat;
        loadingBarTexture1.Apply();
        loadingBarTexture2.SetPixel(0, 0, Color.white);
        loadingBarTexture2.wrapMode = TextureWrapMode.Repeat;
        loadingBarTexture2.Apply();
        loadingBarTexture3.SetPixel(0, 0, Color.blue);
        loadingBarTexture3.wrapMode = TextureWrapMode.Repeat;
        loadingBarTexture3.Apply();
        loadingBarTexture4.SetPixel(0, 0, Color.red);
        loadingBarTexture4.wrapMode = TextureWrapMode.Repeat;
        loadingBarTexture4.Apply();
        
		style1 = new GUIStyle();
        style2 = new GUIStyle();
        style3 = new GUIStyle();
        arrowButtonStyle = new GUIStyle();
        arrowFlipButtonStyle = new GUIStyle();
        style1.normal.background = loadingBarTexture1;
        style1.active.background = loadingBarTexture1;
        style1.hover.background = loadingBarTexture1;
        style1.alignment = TextAnchor.MiddleCenter;
        style2.normal.background = loadingBarTexture2;
        style2.active.background = loadingBarTexture2;
        style2.hover.background = loadingBarTexture2;
        style2.alignment = TextAnchor.MiddleCenter;

        style3.normal.background = loadingBarTexture3;
        style3.active.background = loadingBarTexture3;
        style3.hover.background = loadingBarTexture3;
        style3.alignment = TextAnchor.MiddleCenter;
        profile_pic = Resources.Load("fbempty", typeof(Texture2D)) as Texture2D;
          fbIcon = Resources.Load("fbicon", typeof(Texture2D)) as Texture2D;
          adjustFontSizes();

        // Facebook and billing start only on the two mobile platforms. The session check reports
        // back later and switches between the selected and plain Facebook icons.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				
            //startup code -- kickstart the session
            Json.useSimpleJson = true;
            enabled = true;
            FacebookCombo.init();
			Facebook.instance.debugRequests=false;
			setUpFBResponseListeners();
            Facebook.instance.checkSessionValidityOnServer((isValid) =>
            {
                Debug.Log("checked session validity on server. Is it valid? " + isValid);
                isLoggedInFB = isValid;
                if (isLoggedInFB)
                {
                     fbIcon = Resources.Load("fbiconsel", typeof(Texture2D)) as Texture2D;
                }
                else
                {
                     fbIcon = Resources.Load("fbicon", typeof(Texture2D)) as Texture2D;
                }
            });
			
			// Once billing reports that it is supported, billingSupportedEvent fills the cached
			// product catalogue.
			string key="YOUR_GOOGLE_PLAY_BILLING_PUBLIC_KEY";
			IAP.init(key);
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;

        }


		if (Application.platform == RuntimePlatform.Android) 
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				using (AndroidJavaObject obj = jc.CallStatic<AndroidJavaObject> ("instance"))
				{
					obj.Call("initializeFlurry"); 
					Debug.Log("Start Flurry");
				}
			}

		}
        // Restores the registration that saveNewUserRegisterationInfo stored under the same keys.
        id = PlayerPrefs.GetInt("IdS");
        profile_latitude = PlayerPrefs.GetFloat("ult");
        profile_longitude = PlayerPrefs.GetFloat("ulo");
        profile_username = PlayerPrefs.GetString("name");
        profile_devicename = PlayerPrefs.GetString("deviceid");
        if (PlayerPrefs.GetString("Regid").Length > 0)
        {
            register = 1;
        }
        // loadingCounter counts frames, so the loading delay in seconds depends on this 60 fps
        // cap.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log("Resolution: " + Screen.width + "x" + Screen.height+"x"+Screen.dpi+"   deviceModel: "+SystemInfo.deviceModel+"<<"+SystemInfo.operatingSystem);
		DontDestroyOnLoad(this);

    }
	/// <summary>
	/// Looks the id up in the catalogue cached by billingSupportedEvent (the Products count plus
	/// indexed ProductIds and ProductTitles) and returns the first word of the store title.
	/// Example: "500 Gold Coins" gives "500". It returns "CASH" when nothing is cached, off mobile,
	/// or when the id is not in the catalogue.
	/// </summary>
	public static string getProductTitle(string productID)
	{
		if(PlayerPrefs.GetInt("Products")==0)
		return "CASH";
		else
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
			{
						for(int i=0;i<PlayerPrefs.GetInt("Products");i++)
						{
							if(PlayerPrefs.GetString("ProductIds"+i).Equals(productID))
							{
								return PlayerPrefs.GetString("ProductTitles"+i).Split(' ')[0];
								
							}
						}
			}
		}
		return "CASH";
	}
	/// <summary>
	/// Same lookup for the localised price, returned with a leading space so it can follow words
	/// such as "Repair for". Example: a cached price of "$0.99" comes back as " $0.99". A miss
	/// gives "CASH".
	/// </summary>
	public	static string getProductPrice(string productID)
	{
		if(PlayerPrefs.GetInt("Products")==0)
		{
			return "CASH";
		}
		else
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
			{
						for(int i=0;i<PlayerPrefs.GetInt("Products");i++)
						{
							if(PlayerPrefs.GetString("ProductIds"+i).Equals(productID))
							{
								return " "+PlayerPrefs.GetString("ProductPrices"+i);
							
							}
						}
			}
		}
		return "CASH";
	}
    /// <summary>
    /// Marks the catalogue empty so title and price lookups fall back to "CASH", then requests the
    /// all-time distance leaderboard.
    /// </summary>
    private void billingNotSupportedEvent()
    {
        PlayerPrefs.SetInt("Products", 0);
        PlayGameServices.loadScoresForLeaderboard(distanceLeaderboardID, GPGLeaderboardTimeScope.AllTime, false, true);
    }
	/// <summary>
	/// On Android, asks the store for the ten gold and gem products and caches each returned entry
	/// under its index. The Products count is written after the loop, so lookups see the new count
	/// only with complete entries; a null or empty reply sets it to 0. The leaderboard request runs
	/// straight after the product request is sent, without waiting for its reply.
	/// </summary>
	private void billingSupportedEvent()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			string[] productIds={"nitrorush_gold_1","nitrorush_gold_2","nitrorush_gold_3","nitrorush_gold_4","nitrorush_gold_5","nitrorush_cash_1","nitrorush_cash_2","nitrorush_cash_3","nitrorush_cash_4","nitrorush_cash_5"};
			string[] productIdsAndroid={"nitrorush_gold_1","nitrorush_gold_2","nitrorush_gold_3","nitrorush_gold_4","nitrorush_gold_5","nitrorush_cash_1","nitrorush_cash_2","nitrorush_cash_3","nitrorush_cash_4","nitrorush_cash_5"};
			IAP.requestProductData(null,productIds,productList=>{
            Debug.Log("Product list received");
			if (productList != null && productList.Count > 0)
			{
				idx=0;
				foreach( IAPProduct product in productList )
				{
					PlayerPrefs.SetString("ProductIds"+idx,product.productId);
					PlayerPrefs.SetString("ProductTitles"+idx,product.title);
					PlayerPrefs.SetString("ProductPrices"+idx,product.price);
					PlayerPrefs.SetString("ProductDescriptions"+idx,product.description);
					PlayerPrefs.SetString("ProductCurrencyCode"+idx,product.currencyCode);
					Debug.Log("Product List :"+idx+"<<"+PlayerPrefs.GetString("ProductIds"+idx)+"<<"+PlayerPrefs.GetString("ProductTitles"+idx)+"<<"+PlayerPrefs.GetString("ProductPrices"+idx)+"<<"+PlayerPrefs.GetString("ProductDescriptions"+idx)+"<<"+PlayerPrefs.GetString("ProductCurrencyCode"+idx));
					idx++;
				}
                PlayerPrefs.SetInt("Products", idx);
			}
			else
			{
				Debug.Log("Product List is null");
                PlayerPrefs.SetInt("Products", 0);
			}
			});
            
            }

        PlayGameServices.loadScoresForLeaderboard(distanceLeaderboardID, GPGLeaderboardTimeScope.AllTime, false, true);
    }
    /// <summary>
    /// Sends an analytics event through the native plugin on Android and does nothing elsewhere, so
    /// callers need no platform check.
    /// </summary>
    public static void setFlurryEvent(string _eventString)
    {
		if (Application.platform == RuntimePlatform.Android)
		{
	         using (AndroidJavaClass jc = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
            	{
	            using (AndroidJavaObject obj = jc.CallStatic<AndroidJavaObject> ("instance"))
	           		{
						obj.Call("logEvent",_eventString); 
						Debug.Log("Flurry Event called: "+_eventString);
					}
				}

		}
    }
    /// <summary>
    /// Recolours the shared blue fill; Apply uploads the pixel, and style3, used by all three bar
    /// methods, shows the new colour.
    /// </summary>
    public static void setProgressBarColor(Color _color)
    {
        loadingBarTexture3.SetPixel(0, 0, _color);
        loadingBarTexture3.wrapMode = TextureWrapMode.Repeat;
        loadingBarTexture3.Apply();
    }
    /// <summary>
    /// Second splash phase, run each frame while splashScreenStatus is set. The first logo fades
    /// out at 2 alpha per second (0.5 s) while splashBG fades in at 0.75 per second (about 1.3 s).
    /// After 4 s the phase ends and Update moves on to the Tap to Continue screen.
    /// </summary>
    void updateLanmenoLogo()
    {
        if (relsplashColorAlpha <= 0)
        {
            relsplashColorAlpha = 0;
        }
        else
        {
            relsplashColorAlpha -= Time.deltaTime * 2;
        }
        if (splashColorAlpha >= 1)
        {
            splashColorAlpha = 1.0f;
        }
        else
        {
            splashColorAlpha += Time.deltaTime * 0.75f;
        }
        if (splashScreenTimer >= 4)
        {
            splashScreenTimer = 4;
            splashScreenStatus = false;
        }
        else
        {
            splashScreenTimer += Time.deltaTime;
        }
    }
    /// <summary>
    /// First splash phase. It fades the first logo in at 0.75 alpha per second and holds it until 4
    /// s have passed. It then hands over once, by clearing relsplashScreenStatus and setting
    /// splashScreenStatus.
    /// </summary>
    void updateRelianceLogo()
    {
        if (relsplashColorAlpha >= 1)
        {
            relsplashColorAlpha = 1;
        }
        else
        {
            relsplashColorAlpha += Time.deltaTime * 0.75f;
        }

        if (relsplashScreenTimer >= 4)
        {
            relsplashScreenTimer = 4;
            if (relsplashScreenStatus)
            {
                relsplashScreenStatus = false;
                splashScreenStatus = true;
            }

        }
        else
        {
            relsplashScreenTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Draws one style3 box whose width grows with counter, plus the gaps of the segments already
    /// passed. Example: width 300, maxCtr 10, noofbars 5, offsetx 3 and counter 4 give barWidth 30
    /// and filledBars 4 / (10/5) = 2. The box width is then 4*30 + 2*6 = 132.
    /// </summary>
    public static void drawUpgradesBar(int x, int y, int width, int height, int maxCtr, int counter, int noofbars, int offsetx, int offsety)
    {

        float barWidth = width / maxCtr;

        float subBarWidth = (width-noofbars*(offsetx*2))/ noofbars;
        int barHeight = height - offsety *2;
        int currentBar = 0;
        int cal = maxCtr / width;

        int filledBars = Mathf.FloorToInt(counter / (maxCtr / noofbars));
        GUI.Box(new Rect(x + offsetx, y + offsety, counter * barWidth + filledBars * (offsetx * 2), barHeight), "", style3);

    }
    /// <summary>
    /// Segmented bar centred horizontally with its top at mid-screen; the x and y arguments are not
    /// used. It draws a black frame, noofbars white segments, the full blue segments, and then a
    /// partial blue piece scaled into the next segment.
    /// </summary>
    void drawLoadingProgressBar(int x, int y, int width, int height, int maxLoadCounter, int loadCounter, int noofbars, int offsetx, int offsety)
    {


        float subBarWidth = (width - (noofbars) * (offsetx * 2)) / noofbars;
        int barHeight = height - offsety * 2;
        GUI.Box(new Rect(Screen.width/2-width/2, Screen.height/2, width, height), "", style1);
        int currentBar = 0;
        for (currentBar = 0; currentBar < noofbars; currentBar++)
        {
            GUI.Box(new Rect(Screen.width/2-width/2 + offsetx + currentBar * subBarWidth + currentBar * (offsetx * 2), Screen.height / 2 + offsety, subBarWidth, barHeight), "", style2);
        }
        currentBar = 0;
        // cal is load units per pixel by integer division, so maxLoadCounter must be at least
        // width. loadCounter / cal is the progress in pixels. Example: width 500, maxLoadCounter
        // 1000, noofbars 5, offsetx 5 give cal 2, subBarWidth (500-50)/5 = 90 and 100 px per slot.
        // loadCounter 650 is then 325 px: 3 full segments and a partial of (325-300) * 0.9 = 22.5
        // px.
        int cal = maxLoadCounter / (width);

        int filledBars = Mathf.FloorToInt(loadCounter / cal / (subBarWidth + offsetx*2));

        for (currentBar = 0; currentBar < filledBars; currentBar++)
        {
            GUI.Box(new Rect(Screen.width/2-width/2 + offsetx + currentBar * subBarWidth + currentBar * (offsetx * 2), Screen.height / 2 + offsety, subBarWidth, barHeight), "", style3);
        }
        
        float newBarWidth = subBarWidth / (subBarWidth + offsetx * 2);
        float newWidth=(loadCounter/cal-(filledBars*subBarWidth+(Mathf.Floor(filledBars)*(offsetx*2))))*newBarWidth;
        GUI.Box(new Rect(Screen.width/2-width/2 + offsetx + filledBars * subBarWidth + filledBars * (offsetx * 2), Screen.height / 2 + offsety, newWidth, barHeight), "", style3);
    }
    /// <summary>
    /// Same segmented layout as drawLoadingProgressBar, but at the given x and y over a white
    /// background box. It uses the static style2 and style3, so it needs Start to have run. maxCtr
    /// must be at least width.
    /// </summary>
    public static void drawProgressBar(int x, int y, int width, int height, int maxCtr, int counter, int noofbars, int offsetx, int offsety)
    {

        float subBarWidth = (width - noofbars * (offsetx * 2)) / noofbars;
        int barHeight = height - offsety * 2;

        GUI.Box(new Rect(x, y, width, height), "", style2);

        int currentBar = 0;
        int cal = maxCtr / (width);

        int filledBars = Mathf.FloorToInt(counter / cal / (subBarWidth + offsetx * 2));
        for (currentBar = 0; currentBar < filledBars; currentBar++)
        {
            GUI.Box(new Rect(x + offsetx + currentBar * subBarWidth + currentBar * (offsetx * 2), y + offsety, subBarWidth, barHeight), "", style3);
        }

        //now fill in the last bit.
        //update the last position
        float newBarWidth = subBarWidth / (subBarWidth + offsetx * 2);
        float newWidth = (counter / cal - (filledBars * subBarWidth + (Mathf.Floor(filledBars) * (offsetx * 2)))) *newBarWidth;

        GUI.Box(new Rect(x + offsetx + filledBars * subBarWidth + filledBars * (offsetx * 2), y + offsety, newWidth, barHeight), "", style3);
    }

    /// <summary>
    /// Per-frame driver: starts the location lookup after Accept, relays web-view messages,
    /// performs queued scene loads, runs the splash and title timers, and regenerates fuel.
    /// </summary>
    void Update()
    {
        // The Accept button in OnGUI sets doOnce; handling it here starts the location coroutine
        // once per press.
        if (doOnce)
        {
            doOnce = false;
            setupLocationInfo();
        }
        // checkInternet is set by setInternetEnabled and only cleared here.
        if (checkInternet)
        {
            checkInternet = false;
        }
        
        // Page messages are polled only while the web view is visible.
        if (WebViewObject.Instance.visibility)
        {
            ProcessMessages();
        }

        // Immediate load path, used when setBG's last argument is true. Clearing the queued scene
        // afterwards lets the same scene be queued again later.
        if (skip)
        {
            skip = false;
            Application.LoadLevel(sceneName);
            Debug.Log("loadlevel from update");

            setBG(false, string.Empty, 0, false);
        }
        // Title flow: the first splash runs, then the second, then tapcontinuetimer counts up to 3
        // s. tapColorAlpha climbs from 0 to 1 over a second and snaps back, which makes the Tap to
        // Continue text blink.
        if (title)
        {
            if (splashScreenStatus || relsplashScreenStatus)
            {
                if (relsplashScreenStatus)
                    updateRelianceLogo();
                if (splashScreenStatus)
                    updateLanmenoLogo();
            }
            else 
            {
                if (tapcontinuetimer >= 3)
                {
                    tapcontinuetimer = 3;
                }
                else
                {
                    tapcontinuetimer += Time.deltaTime;
                }
            }
            if (tapColorAlpha >= 1)
            {
                tapColorAlpha = 0;
            }
            else
            {
                tapColorAlpha += Time.deltaTime ;
            }
            // A touch, or a mouse release in the editor, leaves the title. The offline screen
            // appears if the probe failed, otherwise the location prompt. Returning here skips the
            // rest of the frame, including the scene-load check and fuel regeneration.
            if (Input.touchCount > 0)//for mobiles
            {
                title = false;
                if (isOffline)
                {
                    showOfflineMsg=true;
                }
                else
                {
                    showLocationNotification = true;
                }
                taptocontinueStatus=true;
                return;
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    title = false;
					if(isOffline)
					{
						showOfflineMsg=true;
					}
					else
					{
		                 showLocationNotification=true;
					}
                    return;
                }
            }
        }

        // Countdown path: load when the counter has reached exactly maxLoadingCounter, no network
        // error is outstanding and sceneName has more than two characters, which rules out the
        // empty name. Resetting the counter stops a second load on the next frame.
        if (loadingBG && networkErrorCount==0 && loadingCounter >= maxLoadingCounter && sceneName.Length>2 && loadingCounter==maxLoadingCounter)
        {
            loadingCounter = 0;
            Application.LoadLevel(sceneName);
            Debug.Log("loadlevel from networkErrorCount");
        }
		// The countdown pauses while a server request is pending, so the loading screen waits for
		// replies rather than a fixed time.
		if(loadingCounter<maxLoadingCounter && loadingWait==0)
		loadingCounter++;
        // Once the requested scene is active the overlay is dropped. sceneName is kept, so setBG
        // ignores another request for the same scene until a different one is queued.
        if (loadingBG && Application.loadedLevelName == sceneName)
        {
            loadingBG = false;

        }

		// Fuel regenerates on every frame that reaches this point, whether or not a panel is
		// visible.
		updateFuelPanel();
    }
    IEnumerator WaitMethod()
    {
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Set to 2 by the first setAfterProfile call; not read in this class.
    /// </summary>
    int _chkStatus = -1;

    /// <summary>
    /// Shared handle for the last request started by registerNewUser, updateProfile, updateScore or
    /// updateFBFriends. Each coroutine works on its own parameter, so overwriting this does not
    /// disturb a request already running.
    /// </summary>
    static WWW _www;
    bool checkInternet;
    /// <summary>
    /// Splash state: alpha values run 0..1, and the timers count seconds up to a cap of 4 for the
    /// splash phases and 3 for the tap prompt.
    /// </summary>
    bool splashScreenStatus;
    float splashScreenTimer;
    bool relsplashScreenStatus;
    float relsplashScreenTimer;
    float tapcontinuetimer;
    float tapColorAlpha;
    float splashColorAlpha;
    float relsplashColorAlpha;
    bool doonceshowofflinemsg;

    #region static members
    /// <summary>
    /// First surviving instance; Start destroys any later copy.
    /// </summary>
    static loadingScript instance;
    #endregion
    #region loading protocol

    //function used to avoid too many instances.    
    static bool NoInstance()
    {
        // Unity's object-to-bool conversion makes this true only for a live instance; a missing
        // instance is also logged as an error.
        if (!instance)
        {
            Debug.LogError("Loading Screen is not existing in scene.");
        }
        return instance;

    }

    #endregion

    #region networking

	/// <summary>
	/// Saves the registration results under the keys Start reads back on the next launch: IdS, ult,
	/// ulo, name and deviceid.
	/// </summary>
	void	saveNewUserRegisterationInfo()
	{
		PlayerPrefs.SetInt("IdS",id);
		PlayerPrefs.SetFloat("ult",profile_latitude);
		PlayerPrefs.SetFloat("ulo",profile_longitude);
		PlayerPrefs.SetString("name",profile_username);
		PlayerPrefs.SetString("deviceid",profile_devicename);
	}

    /// <summary>
    /// Coroutine that asks the device for a location fix while the loading overlay shows. It polls
    /// every 0.1 s until the service is Running or Failed, and gives up after 20 s (about 200
    /// polls). A fix is saved as ult and ulo and, on mobile with nothing pending, starts
    /// registration. The service is stopped at the end whatever the outcome.
    /// </summary>
    IEnumerator checkLocationInfo()
    {
        loadingBG = true;
        Debug.Log("LOCATION:::Starting location seeking");
        Input.location.Start();
        loadingText = "Tracking your location...";

        float duration = 0f;
        while (duration < 20f)
        {
            if (Input.location.status == LocationServiceStatus.Running || Input.location.status == LocationServiceStatus.Failed)
            {
                //location service running or failed
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                duration += 0.1f;
            }
        }
        //no location service initialized // timed out
        if (duration >= 20f)
        {
            // On timeout, desktop builds and editors save 0,0 and carry on, while devices drop the
            // overlay and show the offline screen.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                PlayerPrefs.SetFloat("ult", 0);
                PlayerPrefs.SetFloat("ulo", 0);
                setFlurryEvent("LocationFound");
            }
            else
            {
                loadingBG = false;
                showOfflineMsg=true;
                Debug.Log("LOCATION::: LocationService Timed out");
                setFlurryEvent("LocationTimeOut");
            }


        }
		// When the service fails, Android shows the native no-GPS dialog. Registration is not
		// started from this path.
		if (Input.location.status == LocationServiceStatus.Failed) {
			setFlurryEvent("LocationPermissionDenied");
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
				{
					Debug.Log ("Inside second using Internet plugin");
					using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
					{
						_plugin.Call("showNoGPSDialog");
						Debug.Log ("Location near: " + address);
					}
					
				}
			}

		}
        if (Input.location.status == LocationServiceStatus.Running)
        {
            //got location info

            profile_latitude = Input.location.lastData.latitude;
            profile_longitude = Input.location.lastData.longitude;
            
               
                PlayerPrefs.SetFloat("ult", profile_latitude);
                PlayerPrefs.SetFloat("ulo", profile_longitude);
				setFlurryEvent("LocationFound");
				 // On mobile, registration waits for this fix. It is skipped when a request is
				 // already pending.
				 if (Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)    
				{
					if(loadingWait==0)
					{

						Debug.Log("After getting location calling registerNewUser 7");
						registerNewUser(PlayerPrefs.GetString("Regid"));
					}
				}
			
        }

        Input.location.Stop();
    }

    void setupLocationInfo()
    {
        StartCoroutine(checkLocationInfo());
    }

    void alertme(string arg)
    {
        Debug.Log("inside alertme " + arg);

    }
	 /// <summary>
	 /// Stores the first non-empty game-services player id as GameCenterIDS and ignores later ones.
	 /// This id is sent as ugc on registration and matched against leaderboard rows to find the
	 /// player's rank.
	 /// </summary>
	 void setDeviceID(string gamecenterid)
    {
        if (gamecenterid.Length > 0)
        {

            if (PlayerPrefs.GetString("GameCenterIDS").Length < 1)
                PlayerPrefs.SetString("GameCenterIDS", gamecenterid);

        }
    }

	 /// <summary>
	 /// Same first-write rule for ProfileNameS. authenticationSucceededEvent writes ProfileNameS
	 /// itself just before calling this, so on that path the key is already set.
	 /// </summary>
	 void setPlayerName(string playername)
    {
        if (playername.Length > 0)
        {

            if (PlayerPrefs.GetString("ProfileNameS").Length < 1)
                PlayerPrefs.SetString("ProfileNameS", playername);

        }
    }
    void afterMaintenance()
    {
		// Clears the wait flag and the error count before registering again. Clearing loadingWait
		// first is what lets the guarded call below run.
		loadingWait = 0;
		networkErrorCount = 0;
		Debug.Log("registering call 8");
		if(loadingWait==0)
		{

			registerNewUser(PlayerPrefs.GetString("Regid"));
		}
    }
	void afterGooglePlayAuthenticateFailure()
	{
		// Starts Google Play sign-in on Android, but only when the player is not signed in and no
		// player id has been stored.
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log("Google play game:::::Before calling authenticate");
			if(!PlayGameServices.isSignedIn() && PlayerPrefs.GetString("GameCenterIDS").Length<1)
            PlayGameServices.authenticate();
			Debug.Log("Google play game:::::After calling authenticate");
		}
	}
	//this is needed when the game is opened.
    void registerNewUser(string regid)
    {
		// Builds and sends the registration request. On mobile it returns early when offline or
		// before the location prompt has been answered; desktop skips these guards. It sets
		// loadingWait before sending, and the reply coroutine continues the chain to the profile
		// fetch.
		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.IPhonePlayer) {
	        Debug.Log("RegisterNewUser :"+PlayerPrefs.GetFloat("ult")+"<<"+PlayerPrefs.GetFloat("ulo")+"<<"+PlayerPrefs.GetString("Regid").Length+"<<"+PlayerPrefs.GetString("GameCenterIDS").Length+"<<"+loadingWait+"<<"+isOffline+"<<"+locationNotif);
            if (isOffline)
                return;
			
			//while starting the app all the parameters are sent.	
			if(locationNotif==0) //this gets set only after location notif screen is shown
			return;
		
			// showLogin is cleared only when a non-zero location is saved, a player id is stored
			// and no request is pending; otherwise it keeps its value.
			if (!((PlayerPrefs.GetFloat("ult") == 0 && PlayerPrefs.GetFloat("ulo") == 0) || 
				(PlayerPrefs.GetString("GameCenterIDS").Length<1||loadingWait==1)))
			{
				showLogin=false;
			}
			
		}
		
        loadingText = "Registering user....";
        // The user name is the device name with spaces turned into underscores, so "My Phone"
        // becomes "My_Phone". If it contains "unknown" and the device id is longer than 6
        // characters, it becomes "Racer_" plus the first 6 characters of the id.
        profile_devicename = SystemInfo.deviceUniqueIdentifier;
        profile_username = SystemInfo.deviceName;
        profile_username = profile_username.Replace(' ', '_');
        if (profile_devicename.Length > 6)
        {
            if (profile_username.Contains("unknown"))
            {
                profile_username = "Racer_" + profile_devicename.Substring(0, 6);
            }
        }
		Debug.Log("GCMID inside registerNewUser:"+PlayerPrefs.GetString("Regid"));
        _baseUrl = "https://game-server.example/rooshsociallayer?";
        _baseUrl = _baseUrl + "udm=" +profile_devicename;
        // A stored ProfileNameS from Facebook or Google Play is used when it is longer than 3
        // characters; otherwise the device-based name is sent.
        if (PlayerPrefs.GetString("ProfileNameS").Length > 3)
            _baseUrl = _baseUrl + "&unm=" + WWW.EscapeURL(PlayerPrefs.GetString("ProfileNameS"));
        else
            _baseUrl = _baseUrl + "&unm=" + WWW.EscapeURL(profile_username);
        _baseUrl = _baseUrl + "&ult=" +PlayerPrefs.GetFloat("ult");
        _baseUrl = _baseUrl + "&ulo=" + PlayerPrefs.GetFloat("ulo");
        _baseUrl = _baseUrl + "&uri=" + PlayerPrefs.GetString("Regid");//registrationid
        _baseUrl = _baseUrl + "&ugc=" + PlayerPrefs.GetString("GameCenterIDS");//game center id
        // upl tells the server the platform: 2 for iOS, 1 for Android, 0 for anything else.
        // getRecommendation uses the same codes as gpl.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _baseUrl = _baseUrl + "&upl=2";
        else if (Application.platform == RuntimePlatform.Android)
            _baseUrl = _baseUrl + "&upl=1";
        else
            _baseUrl = _baseUrl + "&upl=0";

        // The Facebook id and access token are added only while the session is valid.
        if (isLoggedInFB)
        {
            _baseUrl = _baseUrl + "&ufb=" + profile_fb_user_id;
            _baseUrl = _baseUrl + "&ufk=" + FacebookCombo.getAccessToken();
        }
		// Marks a request as pending before sending. The scene countdown pauses and guarded
		// registration callers back off until the reply coroutine clears it.
		loadingWait=1;
		// EscapeURL writes spaces as '+'; this replacement sends them as %20 instead.
		_baseUrl=_baseUrl.Replace("+","%20");
		int tokenPos = _baseUrl.IndexOf("&ufk=");
		Debug.Log("@url--> "+loadingWait+"<<"+(tokenPos >= 0 ? _baseUrl.Substring(0, tokenPos) : _baseUrl));
        _www = new WWW(_baseUrl);
        StartCoroutine(registerNewUser(_www));

    }
    /// <summary>
    /// Probes connectivity by fetching a public web page. The coroutine sets isOffline from whether
    /// the request errored and shows either the location prompt or the offline screen. Try Again on
    /// the offline screen calls this again.
    /// </summary>
    public void checkNetwork()
    {
        Debug.Log("Checking Network");
        WWW _wwt = new WWW("http://www.google.com");
        StartCoroutine(checkNetwork(_wwt));
    }
    IEnumerator checkNetwork(WWW _www)
    {
        yield return _www;
        if (_www.error == null)
        {
            showLocationNotification = true;
            isOffline = false;
        }
        else
        {
            isOffline = true;
            showOfflineMsg=true;

        }
        Debug.Log("Network Checked" + isOffline);
    }

	public void getProfileInfo()
    {

        // Offline, no profile is requested; otherwise the saved IdS is sent and a request is
        // marked pending.
        if (isOffline)
            return;
        string url = "http://game-server.example/getProfile?";
        url = url + "uid="+PlayerPrefs.GetInt("IdS");
        Debug.Log("@url--> " + url);
        loadingWait=1;
        WWW _wwt = new WWW(url);
        StartCoroutine(getProfile(_wwt));
    }

    /// <summary>
    /// Handles the profile reply. A reply starting with -1 sets profile_error to -1 and shows the
    /// maintenance dialog on Android. Otherwise the text splits on '~' into 15 fields: 0 Facebook
    /// id (unused), 1 name, 2 to 4 challenges played, won and lost, 5 top score, 6 level, 7 xp, 8
    /// to 13 server day, month, year, hour, minute and second, and 14 letWatchAd.
    /// </summary>
    IEnumerator getProfile(WWW _www)
    {
        yield return _www;
        // The wait flag is cleared first, so the scene countdown resumes whatever the result.
        loadingWait=0;


        Debug.Log("getProfile Response" + _www.text);
        if (_www.error == null)
        {
            if (_www.text.StartsWith("-1"))
            {
                profile_error = -1;
								
				if (Application.platform == RuntimePlatform.Android){
					using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
					{
						Debug.Log ("Inside getProfile Maintenance");
						using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
						{
							_plugin.Call("showMaintenanceDialog");
							Debug.Log ("Post checking connectivity");
							
						}
						
					}
				}

            }
            else
            {
                networkErrorCount = 0;
				loadingWait=0;
                // profile_error is set to 2 before setAfterProfile, because checkFuelTimer inside
                // it works only once a profile is known.
                profile_error = 2;
                string[] profile = _www.text.Split('~');
                //profile[0] is the fbid.
                profile_name = profile[1];
                profile_challenges_played = int.Parse(profile[2]);
                profile_challenges_won = int.Parse(profile[3]);
                profile_challenges_lost = int.Parse(profile[4]);
                profile_top_score = int.Parse(profile[5]);
                profile_user_level = int.Parse(profile[6]);
                profile_user_xp = int.Parse(profile[7]);

                profile_curr_day = int.Parse(profile[8]);
                profile_curr_month = int.Parse(profile[9]);
                profile_curr_year = int.Parse(profile[10]);
                profile_curr_hour = int.Parse(profile[11]);
                profile_curr_min = int.Parse(profile[12]);
                profile_curr_sec = int.Parse(profile[13]);

                profile_letWatchAd = int.Parse(profile[14]);

                Debug.Log("after getting profile info");
                loadingText = "Checking notifications.";
				// The chain continues: setAfterProfile sets up the bars and fuel, then the
				// notification log is fetched.
				setAfterProfile();
				getLog();
                                                
                Debug.Log(profile_fb_user_id + "<<" + profile_name + "<<" + profile_top_score + "<<" + profile_challenges_played + "<<" + profile_challenges_won + "<<" + profile_challenges_lost + "<<" + profile_user_level + "<<" + profile_user_xp);
            }
        }
        else
        {
            // The request is retried while fewer than 3 errors are counted, so four attempts are
            // made in all. After that it stops with no message and loadingWait left at 0.
            if (networkErrorCount < 3)
            {
				loadingWait=1;
                networkErrorCount++;
                string _baseUrl = "http://game-server.example/getProfile?";
                _baseUrl = _baseUrl + "uid=" + PlayerPrefs.GetInt("IdS");
                Debug.Log("@url--> " + _baseUrl);
                WWW _wwt = new WWW(_baseUrl);
                StartCoroutine(getProfile(_wwt));
            }
        }
    }
	/// <summary>
	/// Opens the fuel panel. plusIndex 3 places the minus icon over the fuel column, and the
	/// purchase screen is closed so the two panels are not shown together.
	/// </summary>
	public void triggerFuelPanel()
	{
		showMinusButton=true;
		plusIndex=3;
		showFuelPanelStatus=true;
		showPurchaseScreenStatus=false;
	}
    /// <summary>
    /// Turns on the multiplier display if that object exists, shows the currency bar and reconciles
    /// fuel. Called from setOfflineMode, checkFuelTimer does work only if isOffline is set or a
    /// profile was parsed earlier.
    /// </summary>
    void setupUtilityBars()
    {
		GameObject multObj=	GameObject.FindGameObjectWithTag("multiplierObj");
		if(multObj!=null)
		{
			multObj.GetComponent<multiplierScript>().setShowMultiplierStatus(true);
		}
		setCurrencyBarShowStatus(true);
		checkFuelTimer();
    }
    bool doonce_checkfuelAndXPValues = false;
    public void setAfterProfile()
    {
        // The first call sets everything up. Later calls, such as profile refreshes after resume,
        // only reconcile fuel again.
        if (!doonce_checkfuelAndXPValues)
        {
            doonce_checkfuelAndXPValues = true;
            
            setupUtilityBars();
            
            _chkStatus = 2;
        }
        else
        {
            checkFuelTimer();
            
        }
    }
    /// <summary>
    /// Hides the web view; setupMap destroys it before building the next one.
    /// </summary>
    public static void removeMap()
    {
        WebViewObject.Instance.SetInvisible();
    }

    /// <summary>
    /// Drains every queued web-view message on each call. '/link' opens the url argument in the
    /// system browser. '/challenge' hides the map, stores the challenge as State, Op_Score, Op_id
    /// and Ch_id, and queues ingameScene behind a 200-frame loading screen. The index, state, score
    /// and cid values must be numeric.
    /// </summary>
    void ProcessMessages()
    {
        while (true)
        {
            WebViewObjectMessage mess = WebViewObject.Instance.PollMessage();
            if (mess == null)
            {
                break;
            }
            Debug.Log("Response:" + mess.path);
            if (mess.path == "/link")
            {
                if (mess.args.ContainsKey("url"))
                {
                    string url = mess.args["url"] as string;
                    Debug.Log("URL:" + url);
                    Application.OpenURL(url);
                }
            }
            else if (mess.path == "/challenge")
            {
                if (mess.args.ContainsKey("index"))
                {
					WebViewObject.Instance.SetInvisible();
                    String opp_id = mess.args["index"] as string;
                    String status = mess.args["state"] as string;
                    String opp_sc = mess.args["score"] as string;
					String	challenge_id = mess.args["cid"] as string;
                    //start game challenge
                    PlayerPrefs.SetInt("State", int.Parse(status));
                    PlayerPrefs.SetInt("Op_Score", int.Parse(opp_sc));
                    PlayerPrefs.SetInt("Op_id", int.Parse(opp_id));
					PlayerPrefs.SetInt("Ch_id", int.Parse(challenge_id));
                    setBG(true, "ingameScene", 200, false);
					Debug.Log("ingamescene trigger: inside map call");
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the map web view for a scene. The old view is destroyed, and a URL is built from
    /// uid, ult and ulo, the screen size and dpi (wth, hgt, dst), and the location choice (pub).
    /// Outside homeScene and loadingScene, scripts are injected so that page clicks reach Unity.
    /// </summary>
    public static void setupMap(string sceneName)
    {


        if (WebViewObject.Instance != null)
            WebViewObject.Instance.Destroy();
        string tmpSceneName = string.Empty;
        String url;
        // First choice of height: above 400 dpi, screens taller than 1500 send the full height and
        // shorter ones subtract 470. From 300 to 400 dpi the full height is sent; lower densities
        // subtract 470.
        if (Screen.dpi > 400.0f)
        {
            if (Screen.height > 1500)
            {
                url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + Screen.height + "&dst=" + Screen.dpi;
            }
            else
            {
                url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-470) + "&dst=" + Screen.dpi;
            }
        }
        else if (Screen.dpi > 300.0f)
        {
            url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + Screen.height + "&dst=" + Screen.dpi;
        }
        else if(Screen.dpi>200.0f)
        {
            url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-470) + "&dst=" + Screen.dpi;
        }
        else{
            url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-470) + "&dst=" + Screen.dpi;
        }
        if (location)
            url+="&pub=0";
        else
            url+="&pub=1";
        
        // tmpSceneName is empty here, so this block runs for every non-empty sceneName and
        // replaces the URL chosen above. Example at 1080x1920 and 440 dpi in homeScene: NearbyMap
        // with hgt 1920 - 470 = 1450. gameOverScene and profileScene get the Map page with pub=0
        // instead, with 470, 300 or 170 subtracted by dpi band.
        if (!sceneName.Equals(tmpSceneName))
        {
            if(sceneName!="gameOverScene" && sceneName!="profileScene")
            {
                if (Screen.dpi > 300.0f)
                {
                    url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-470) + "&dst=" + Screen.dpi;
                }
                else
                {
                    url = "http://game-server.example/NearbyMap?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-270) + "&dst=" + Screen.dpi;
				}

                if (location)
                    url+="&pub=0";
                else
                    url+="&pub=1";
            }
            else
            {
                if (Screen.dpi > 400.0f)
                {
                    url = "http://game-server.example/Map?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-470) + "&dst=" + Screen.dpi+"&pub=0";
                }
                else if (Screen.dpi > 300.0f)
                {
                    url = "http://game-server.example/Map?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-300) + "&dst=" + Screen.dpi+"&pub=0";
                }
                else
                {
                    url = "http://game-server.example/Map?uid=" + PlayerPrefs.GetInt("IdS") + "&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=" + Screen.width + "&hgt=" + (Screen.height-170) + "&dst=" + Screen.dpi+"&pub=0";
                }
            }
            
            tmpSceneName = sceneName;
            Debug.Log("URL:" + url);
        }
        WebViewObject.Instance.Init((bool loadSuc) =>
        {
            if (loadSuc)
                Debug.Log("Load Completed");
            else
                Debug.Log("Load Failed");
        });
        WebViewObject.Instance.LoadURL(url);
		Debug.Log("Scene inside setupmap:"+sceneName+"<<"+url);
        if (sceneName != "homeScene" && sceneName != "loadingScene")
        {
            // The macOS and Windows editors, the macOS player and iOS first get a
            // window.Unity.call helper. It sends a message by briefly adding an iframe whose
            // address starts with 'unity:'. Other platforms skip this script.
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.IPhonePlayer:
                    WebViewObject.Instance.EvaluateJS(
                        "window.addEventListener('load', function() {" +
                        "\twindow.Unity = {" +
                        "\t\tcall:function(msg) {" +
                        "\t\t\tvar iframe = document.createElement('IFRAME');" +
                        "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                        "\t\t\tdocument.documentElement.appendChild(iframe);" +
                        "\t\t\tiframe.parentNode.removeChild(iframe);" +
                        "\t\t\tiframe = null;" +
                        "\t\t}" +
                        "\t}" +
                        "}, false);");
                    break;
            }
            // On every platform that reaches here, a click on the page calls
            // Unity.call('clicked').
            WebViewObject.Instance.EvaluateJS(
                "window.addEventListener('load', function() {" +
                "\twindow.addEventListener('click', function() {" +
                "\t\tUnity.call('clicked');" +
                "\t}, false);" +
                "}, false);");
        }
    }

    /// <summary>
    /// Handles the registration reply. On success the body is the user id, which is saved with the
    /// other registration fields. A pending profile update is then resent, and the profile fetch
    /// and ad setup start. A reply starting with -1 leaves loadingWait at 1, so guarded
    /// registration calls stay blocked until afterMaintenance clears it.
    /// </summary>
    IEnumerator registerNewUser(WWW _www)
    {
		yield return _www;
		
		if(_www.error == null)
		{
			Debug.Log("-----@server call---------registerNewUser--------> SUCCESS!--->data---> "+_www.text);
			if(_www.text.StartsWith("-1"))
			{
				
				if (Application.platform == RuntimePlatform.Android){
					using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
					{
						Debug.Log ("Inside registerNewUser Maintenance");
						using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
						{
							_plugin.Call("showMaintenanceDialog");
							Debug.Log ("Post checking connectivity");
							
						}
						
					}
				}
				
			}
			else
			{
				Debug.Log("Registeration Call success");
				loadingWait=0;
				networkErrorCount=0;
				id=	int.Parse(_www.text);
                saveNewUserRegisterationInfo();
                if (PlayerPrefs.GetInt("UpdateProfile") == 1)
                {
                    updateProfile();
                }
				loadingText = "Getting your profile.";
				getProfileInfo();
				initializeVungle();
				initializeAdmob();
			}
		}else
		{
			Debug.Log("Network failure");
			// With 0, 1 or 2 errors counted, the request is repeated. The fourth failure, at count
			// 3, shows the offline screen and drops the loading overlay. Each retry logs an
			// analytics event numbered by the error count.
			if(networkErrorCount>=3)
			{
                showOfflineMsg = true;
				showLocationNotification=false;
				setFlurryEvent("RegisterNewUserFailureNoInternet"+networkErrorCount);
				loadingBG=false;
			}
			else
			{
				if(networkErrorCount<3)
				{
					setFlurryEvent("RegisterNewUserFailure"+networkErrorCount);
					networkErrorCount++;
					loadingWait=1;
					Debug.Log("RegisterNewUser called from registernewuser call");
					loadingText = "Registering user....";
					registerNewUser(PlayerPrefs.GetString("Regid"));
				}
			}
			Debug.Log("-----@server call---------registerNewUser--------> ERROR!--->data---> "+_www.error);
		}

    }

    private void getLog()
    {
        // Offline, nothing is requested; otherwise the log for IdS is requested and a request is
        // marked pending.
        if (isOffline)
            return;
        string url = "http://game-server.example/getLog?";
        url = url + "uid=" + PlayerPrefs.GetInt("IdS");
        Debug.Log("@url--> " + url);
        loadingWait=1;
        WWW _wwt = new WWW(url);
        
        StartCoroutine(getLog(_wwt));
    }
    /// <summary>
    /// Handles the log reply. '-1' means no entries; otherwise the body is a JSON array whose items
    /// carry id, name, score, xp and date. These are copied into the parallel arrays. A success may
    /// then jump to homeScene and starts the recommendation fetch with a fresh retry budget.
    /// Failures retry three times and then set errorMsg.
    /// </summary>
    IEnumerator getLog(WWW _www)
    {
		yield return _www;
		if(_www.error == null)
		{
			Debug.Log("-----@server call---------getLog--------> SUCCESS!--->data---> "+_www.text);
			
			string _players = _www.text;
			sumxp = 0;
			if(_players.StartsWith("-1"))
			{
				notifications=0;
				loadingWait=0;
				networkErrorCount=0;
				
			}
			else
			{
				loadingWait=0;
				networkErrorCount=0;
				JSONNode allplayers_rooms=JSON.Parse(_players);
				//Load the stored value for total players and if there is a change then show 1 else dont show.
				Debug.Log("Total Notifications:"+allplayers_rooms.Count);

				notifications=allplayers_rooms.Count;
				// The saved count is the last one seen. A different count, higher or lower, raises
				// notifications_alert and saves the new count.
				if(PlayerPrefs.GetInt("notifications")!=notifications)
				{
					notifications_alert=1;
					PlayerPrefs.SetInt("notifications",notifications);

				}
				else
				{
					notifications_alert=0;
				}
				opponent_id=new int[notifications];
				opponent_name=new string[notifications];
				xp=new int[notifications];
				notif_date=new string[notifications];
				opponent_score=new int[notifications];

				for(int i=0;i<notifications;i++)
				{
					opponent_id[i]=	int.Parse(allplayers_rooms[i]["id"].Value);
					opponent_name[i]=	allplayers_rooms[i]["name"].Value;
					opponent_score[i]=	int.Parse(allplayers_rooms[i]["score"].Value);
					xp[i]= int.Parse(allplayers_rooms[i]["xp"].Value);
					sumxp += xp[i];
					notif_date[i]=allplayers_rooms[i]["date"].Value;

				}
			}
			Debug.Log("scenename::"+sceneName);
			// With no scene queued and loadingCheck off, this ends the startup chain. homeScene
			// loads on the next frame through the skip path, and the map is hidden.
			if(sceneName.Equals(string.Empty)  && !loadingCheck)
			{
				setBG(false,"homeScene",200,true);
				removeMap();
			}
            recommendationErrorCount=0;
            getRecommendation();

		}else
		{
            if (networkErrorCount >= 3)
            {
				setFlurryEvent("GetLogFailureNoInternet"+networkErrorCount);
                errorMsg = "Unable to connect to Mothership. Try again.";
            }
            else
            {
				if(networkErrorCount<3)
				{
					setFlurryEvent("GetLogFailure"+networkErrorCount);
					networkErrorCount++;
					getLog();
				}
            }
			Debug.Log("-----@server call---------getLog--------> ERROR!--->data---> "+_www.error);
		}
    }


    private void sortNeighbours()
    {
        int totalN = PlayerPrefs.GetInt("totalNeighbours");
    }
	/// <summary>
	/// Callback chain that loads neighbour pictures one at a time. Slot i is filled from the
	/// Facebook id stored as PlayerFBUID(i+1). A missing or "null" id moves to the next slot by
	/// calling itself with null, which leaves that slot unchanged. The chain stops after slot
	/// totalNeighbours-1; with 3 neighbours, slots 0, 1 and 2 use PlayerFBUID1 to PlayerFBUID3.
	/// </summary>
	public static void gotNeighbourPic(Texture2D pic)
	{

		
		if(pic!=null)
		{
			neighbourProfiles[neighbourPic]=	pic;
			Debug.Log("Pic loaded for neighbour : "+neighbourPic);
		}
		if(neighbourPic<PlayerPrefs.GetInt("totalNeighbours")-1)
		{
		neighbourPic++;
		if(PlayerPrefs.GetString("PlayerFBUID"+(neighbourPic+1)).Equals("null") || PlayerPrefs.GetString("PlayerFBUID"+(neighbourPic+1)).Equals(string.Empty))
		{
			gotNeighbourPic(null);
		}
		else{
		Facebook.instance.fetchProfileImageForUserId(PlayerPrefs.GetString("PlayerFBUID"+(neighbourPic+1)),gotNeighbourPic);
		}
		}
		
	}
    public void submitChallenge()
    {

    }

    public static void resetChallengeKeys()
    {
        // Clears the saved opponent id, opponent score and loot once a challenge is finished.
        PlayerPrefs.DeleteKey("Op_id");
        PlayerPrefs.DeleteKey("Op_Score");
        PlayerPrefs.DeleteKey("Loot");
    }

    /// <summary>
    /// Sends the level and xp for the saved IdS. On failure, UpdateProfile is set to 1, which makes
    /// the next successful registration send it again, and up to three immediate retries run. The
    /// retry count resets only on success.
    /// </summary>
    public void updateProfile()
    {
        string url = "http://game-server.example/updateProfile?uid="+PlayerPrefs.GetInt("IdS")+"&ulv=" + profile_user_level + "&uxp=" + profile_user_xp;
        Debug.Log("Update Profile" + url);
        _www = new WWW(url);
        StartCoroutine(updatedProfile(_www));
    }

    IEnumerator updatedProfile(WWW _www)
    {
        yield return _www;
        if (_www.error == null)
        {
            PlayerPrefs.SetInt("UpdateProfile", 0);
            updateProfileErrorCount = 0;
            Debug.Log("-----@server call---------updatedProfile--------> SUCCESS!--->data---> " + _www.text);
        }
        else
        {
            PlayerPrefs.SetInt("UpdateProfile", 1);
            if (updateProfileErrorCount < 3)
            {
                updateProfileErrorCount++;
                updateProfile();
            }
            Debug.Log("-----@server call---------updatedScore--------> ERROR!--->data---> " + _www.error);
        }
    }
	/// <summary>
	/// Reports a finished match. A score strictly above Op_Score counts as a win (urs=0), and
	/// anything else, ties included, as a loss (urs=1). Unless Op_id is -1, local xp moves by Loot
	/// in the same direction. Example: Score 1200 against 1000 with Loot 50 adds 50 xp and sends
	/// urs=0.
	/// </summary>
	public void updateScore()
    {
		if (isOffline)
			return;
        string url = "http://game-server.example/sessionStatus?" + "uid=" + PlayerPrefs.GetInt("IdS") + "&usc=" + PlayerPrefs.GetInt("Score") + "&oid=" + PlayerPrefs.GetInt("Op_id") + "&ulv=" + profile_user_level +"&lot="+PlayerPrefs.GetInt("Loot");
		if(PlayerPrefs.GetInt("Score")>PlayerPrefs.GetInt("Op_Score"))
		{	
			if(PlayerPrefs.GetInt("Op_id")!=-1)
			{
				profile_user_xp=profile_user_xp+PlayerPrefs.GetInt("Loot");
			}
			
			url+="&urs=0";
		}
		else{
			if(PlayerPrefs.GetInt("Op_id")!=-1)
			{
				profile_user_xp=profile_user_xp-PlayerPrefs.GetInt("Loot");
			}
			url+="&urs=1";
		}
        Debug.Log("Update Score"+url);
		_www = new WWW(url);

		StartCoroutine(updatedScore(_www));
        
	}
	
	IEnumerator updatedScore(WWW _www){
		yield return _www;
		if(_www.error == null)
		{
			Debug.Log("-----@server call---------updatedScore--------> SUCCESS!--->data---> "+_www.text);
		}else
		{
			// Retries by requesting the same URL again while the shared error count is below 3. A
			// success does not reset that count here.
			if(networkErrorCount<3)
			{
				networkErrorCount++;
				StartCoroutine(updatedScore(new WWW(_www.url)));
			}
			Debug.Log("-----@server call---------updatedScore--------> ERROR!--->data---> "+_www.error);

		}
	}
	public void getFaceBookCredentials()
	{
		Debug.Log("Called facebook credentials"+isLoggedInFB+"<<"+profile_fb_user_id);
		// Runs only while logged in and before the Facebook id is known, so it acts once per id.
		// The name is written to ProfileNameS, replacing any earlier name. The picture replaces
		// profile_pic when it arrives, and the friends list is requested.
		if (isLoggedInFB&& profile_fb_user_id.Equals(string.Empty))
		{

		    Facebook.instance.getMe((error, result) =>
		        {
		            if(error != null)
                    {
						setFlurryEvent("FacebookLoginFailure");
		                return;
		            }
					
					if(result == null)
						return;

					profile_fb_user_id = result.id;
					PlayerPrefs.SetString("ProfileNameS",result.name);
					setFlurryEvent("FacebookLoginSuccess");
					if(!profile_fb_user_id.Equals(string.Empty))
					{
					    Facebook.instance.fetchProfileImageForUserId(profile_fb_user_id, (tex) =>
					        {
					            Debug.Log("Got profile picture");

					            if (tex != null)
					            profile_pic = tex;
					        });
						getFBFriends();
					}
		        });

		}
	}

	public void getFBFriends()
    {
		loadingText="Getting your Facebook Friends";
        
		var datas = new Dictionary<string,object>();
		// FQL query for the uid, name and is_app_user flag of each friend of the logged-in user;
		// gotFBFriends keeps the app users.
		datas.Add("q","SELECT uid,name,is_app_user FROM user WHERE uid IN (SELECT uid2 FROM friend WHERE uid1 = me())");

        Facebook.instance.graphRequest("/fql?", Prime31.HTTPVerb.GET, datas, gotFBFriends);
        
        Debug.Log("me Graph Request finished: ");
    }
    /// <summary>
    /// Builds fbfriendslist from friends who have the app. When it differs from the saved
    /// FBFriendList, it raises facebook_alert and uploads the list. An error or an empty result
    /// returns without changing anything.
    /// </summary>
    void gotFBFriends(string error, object obj)
    {
        if(error != null){
			return;
        }
		   
        if(obj == null)
            return;

        FacebookFriendsAppInstalledResult friendslistreceived = Prime31.Json.decodeObject<FacebookFriendsAppInstalledResult>(obj, null);
        Debug.Log("Total Friends:"+friendslistreceived.data.Count);
        foreach(FacebookFriendAppInstalled friend in friendslistreceived.data)
        {
            if(friend.is_app_user)
            {
				fbfriendslist=fbfriendslist+friend.uid+"~";
            }
        }
		if(!PlayerPrefs.GetString("FBFriendList").Equals(fbfriendslist))
		{
			facebook_alert=1;
			updateFBFriends();
		}

        Debug.Log("After Got FB Friends");
    }
	private void updateFBFriends()
	{
		string url = "http://game-server.example/updateFriends?" + "uid=" + PlayerPrefs.GetInt("IdS") +
			"&uff="+fbfriendslist;

		Debug.Log("Update Friends list" + url);
		_www = new WWW(url);
		StartCoroutine(updatedFBFriends(_www));
	}
	
	/// <summary>
	/// FBFriendList is saved only after the server accepts the list, so the next comparison finds a
	/// failed upload again. A failure also resends the list at once.
	/// </summary>
	IEnumerator updatedFBFriends(WWW _www){
		yield return _www;
		if(_www.error == null)
		{
			Debug.Log("-----@server call---------updatedFBFriends--------> SUCCESS!--->data---> "+_www.text);
			PlayerPrefs.SetString("FBFriendList",fbfriendslist);
		}else
		{
			Debug.Log("-----@server call---------updatedFBFriends--------> ERROR!--->data---> "+_www.error);
			updateFBFriends();
		}
	}

    /// <summary>
    /// Fills friendsProfile in arrival order; the array must have room for every picture requested.
    /// </summary>
    public static void gotFriendPic( Texture2D profilePic)
    {
        Debug.Log("Profile Pic loaded for "+profilePicLoaded);

		friendsProfile[profilePicLoaded]=	profilePic;
		profilePicLoaded++;
    }
    void setInternetEnabled()
    {
        checkInternet = true;
    }
    /// <summary>
    /// Switches to a local profile. It writes fixed identity and stats, sets up the bars and fuel,
    /// and stages an offline challenge: opponent id 2, no loot and the target score from
    /// Offline_TargetScore. homeScene then loads on the next frame. The error count and wait flag
    /// are cleared first so no earlier failure holds the loading state.
    /// </summary>
    void setOfflineMode()
    {
        Debug.Log("Calling setOfflineMode**************************************");
        PlayerPrefs.SetInt("IdS", 1);
        PlayerPrefs.SetFloat("ult", 1.132f);
        PlayerPrefs.SetFloat("ulo", 1.132f);
        PlayerPrefs.SetString("name", "Racer");
        PlayerPrefs.SetString("deviceid", "abcdefghijklmnopqrstuvwxyz");
        profile_name = "Racer";
        profile_challenges_played = 10;
        profile_challenges_won = 5;
        profile_challenges_lost = 5;
        profile_top_score = 2000;
        profile_user_level = 1;
        profile_user_xp = 100;
        profile_curr_day = 1;
        profile_curr_month = 5;
        profile_curr_year = 2014;
        profile_curr_hour = 12;
        profile_curr_min = 0;
        profile_curr_sec = 0;
        profile_letWatchAd = 0;
        setupUtilityBars();
        Debug.Log("Inside setup utility bars");
        PlayerPrefs.SetInt("Op_id", 2);
        PlayerPrefs.SetInt("Loot", 0);
        PlayerPrefs.SetInt("Op_Score", PlayerPrefs.GetInt("Offline_TargetScore"));
        //start at homescene after setting offline mode
        networkErrorCount = 0;
        loadingWait = 0;
        setBG(false, "homeScene", 200, true);
    }



    #endregion

    #region create callback

    /// <summary>
    /// Facebook events are routed to this object's handlers; most of them only log.
    /// </summary>
    void setUpFBResponseListeners()
    {
        FacebookManager.sessionOpenedEvent += loginSuccess;
        FacebookManager.loginFailedEvent += loginFailure;
        FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
        FacebookManager.dialogFailedEvent += dialogFailedEvent;
        FacebookManager.graphRequestCompletedEvent += graphCompleted;
        FacebookManager.graphRequestFailedEvent += graphFailed;
        FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
        FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
        FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
    }

    void setupPlayGameServicesListeners()
    {
        // Google Play Games events, Android only. Besides logging, the handlers act on sign-in
        // success and failure and on leaderboard score results.
        if (Application.platform == RuntimePlatform.Android)
        {
            GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
            GPGManager.authenticationFailedEvent += authenticationFailedEvent;
            GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
            GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
            GPGManager.finishedSharingEvent += finishedSharingEvent;
            GPGManager.userSignedOutEvent += userSignedOutEvent;
            GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
            GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;
            GPGManager.loadCloudDataForKeyFailedEvent += loadCloudDataForKeyFailedEvent;
            GPGManager.loadCloudDataForKeySucceededEvent += loadCloudDataForKeySucceededEvent;
            GPGManager.updateCloudDataForKeyFailedEvent += updateCloudDataForKeyFailedEvent;
            GPGManager.updateCloudDataForKeySucceededEvent += updateCloudDataForKeySucceededEvent;
            GPGManager.clearCloudDataForKeyFailedEvent += clearCloudDataForKeyFailedEvent;
            GPGManager.clearCloudDataForKeySucceededEvent += clearCloudDataForKeySucceededEvent;
            GPGManager.deleteCloudDataForKeyFailedEvent += deleteCloudDataForKeyFailedEvent;
            GPGManager.deleteCloudDataForKeySucceededEvent += deleteCloudDataForKeySucceededEvent;
            GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
            GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
            GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
            GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
            GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
            GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;
            GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
            GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
            GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
            GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
        }
    }

    /// <summary>
    /// Shows the notification's tickerText as a native toast on Android. It then refreshes the
    /// profile, which also reconciles fuel and reloads the log.
    /// </summary>
    void notificationReceivedEvent(Dictionary<string, object> dict)
    {
        Debug.Log("notificationReceivedEvent");
        Prime31.Utils.logObject(dict);
        string tickerText = string.Empty;
        foreach (KeyValuePair<string, object> entry in dict)
        {
            if (entry.Key.Equals("tickerText"))
            {
                tickerText = (string)entry.Value;
            }
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
            {
                Debug.Log("Inside Notification received");
                using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
                {
                    _plugin.Call("showToast", tickerText);
                    Debug.Log("Post showing Toast msg");
                }
            }
        }
        getProfileInfo();
    }

    /// <summary>
    /// Marks the session valid, switches to the selected Facebook icon and fetches the user's id,
    /// name, picture and friends.
    /// </summary>
    void loginSuccess()
    {
        setFlurryEvent("FacebookLoginSuccess");
        Debug.Log("Successfully logged in to Facebook from loadingScript");
        isLoggedInFB = true;
        fbIcon = Resources.Load("fbiconsel", typeof(Texture2D)) as Texture2D;
        loadingText = "Getting your Facebook Credentials.";
        getFaceBookCredentials();
    }

    void loginFailure(P31Error error)
    {
        Debug.Log("Facebook login failed: " + error);
        setFlurryEvent("FacebookLoginFailed");
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
            {
                using (AndroidJavaObject obj = jc.CallStatic<AndroidJavaObject>("instance"))
                {
                    obj.Call("showToast", "Unable to connect to Facebook. Try Again Later.");
                }
            }
        }
    }

    void dialogCompletedWithUrlEvent(string url)
    {
        Debug.Log("dialogCompletedWithUrlEvent: " + url);
    }

    void dialogFailedEvent(P31Error error)
    {
        Debug.Log("dialogFailedEvent: " + error);
    }

    void facebokDialogCompleted()
    {
        Debug.Log("facebokDialogCompleted");
    }

    void graphCompleted(object obj)
    {
        Debug.Log("graphRequestCompletedEvent");
        Prime31.Utils.logObject(obj);
    }

    void graphFailed(P31Error error)
    {
        Debug.Log("facebookCustomRequestFailed failed: " + error);
    }

    void reauthorizationSucceededEvent()
    {
        Debug.Log("reauthorizationSucceededEvent");
    }

    void reauthorizationFailedEvent(P31Error error)
    {
        Debug.Log("reauthorizationFailedEvent: " + error);
    }

    void shareDialogFailedEvent(P31Error error)
    {
        Debug.Log("shareDialogFailedEvent: " + error);
    }

    void shareDialogSucceededEvent(Dictionary<string, object> dict)
    {
        Debug.Log("shareDialogSucceededEvent");
        Prime31.Utils.logObject(dict);
        // POSTONWALL records that a share dialog completed.
        PlayerPrefs.SetInt("POSTONWALL", 1);
    }

    /// <summary>
    /// Stores the signed-in player's name as ProfileNameS, and the player id as GameCenterIDS if
    /// none is stored. Both are sent as unm and ugc on the next registration.
    /// </summary>
    void authenticationSucceededEvent(string param)
    {
        Debug.Log("Google play game::::: authenticationSucceededEvent: " + param);
        setFlurryEvent("GooglePlayAuthenticationSuccess");
        GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
        Debug.Log("Google play game::::: Player Info received playerid " + playerInfo.playerId);
        profile_username = playerInfo.name;
        PlayerPrefs.SetString("ProfileNameS", profile_username);
        setPlayerName(playerInfo.name);
        setDeviceID(playerInfo.playerId);
    }

    /// <summary>
    /// Retries sign-in on the first two failures (auth 0 and 1). The third failure gives up: if no
    /// player id exists, the device's unique identifier is stored as GameCenterIDS, and a toast
    /// reports the failure. Later failures repeat that final branch.
    /// </summary>
    void authenticationFailedEvent(string error)
    {
        Debug.Log("Google play game::::: authenticationFailedEvent: " + error);
        if (auth < 2)
        {
            if (!PlayGameServices.isSignedIn() || PlayerPrefs.GetString("GameCenterIDS").Length < 1)
            {
                Debug.Log("Trying to authenticate again::");
                PlayGameServices.authenticate();
            }
            auth++;
        }
        else
        {
            setFlurryEvent("GooglePlayAuthenticationFailed");
            auth = 2;
            if (PlayerPrefs.GetString("GameCenterIDS").Length < 1)
            {
                PlayerPrefs.SetString("GameCenterIDS", SystemInfo.deviceUniqueIdentifier);
            }
            GCM.ShowToast("Google Play Authentication Failure:" + Environment.NewLine + "Unable to authenticate on Google Play.");
        }
    }

    void profileImageLoadedAtPathEvent(Texture2D pic)
    {
    }

    void loadNeighbourPics()
    {
    }

    void licenseCheckFailedEvent()
    {
        Debug.Log("Google play game:::::licenseCheckFailedEvent");
    }

    void profileImageLoadedAtPathEvent(string path)
    {
        Debug.Log("Google play game:::::profileImageLoadedAtPathEvent: " + path);
    }

    void finishedSharingEvent(string errorOrNull)
    {
        Debug.Log("Google play game:::::finishedSharingEvent. errorOrNull param: " + errorOrNull);
    }

    void userSignedOutEvent()
    {
        Debug.Log("userSignedOutEvent");
    }

    void reloadDataForKeyFailedEvent(string error)
    {
        Debug.Log("Google play game:::::reloadDataForKeyFailedEvent: " + error);
    }

    void reloadDataForKeySucceededEvent(string param)
    {
        Debug.Log("Google play game:::::reloadDataForKeySucceededEvent: " + param);
    }

    void loadCloudDataForKeyFailedEvent(string error)
    {
        Debug.Log("Google play game:::::loadCloudDataForKeyFailedEvent: " + error);
    }

    void loadCloudDataForKeySucceededEvent(int key, string data)
    {
        Debug.Log("Google play game:::::loadCloudDataForKeySucceededEvent:" + data);
    }

    void updateCloudDataForKeyFailedEvent(string error)
    {
        Debug.Log("Google play game:::::updateCloudDataForKeyFailedEvent: " + error);
    }

    void updateCloudDataForKeySucceededEvent(int key, string data)
    {
        Debug.Log("Google play game:::::updateCloudDataForKeySucceededEvent: " + data);
    }

    void clearCloudDataForKeyFailedEvent(string error)
    {
        Debug.Log("Google play game:::::clearCloudDataForKeyFailedEvent: " + error);
    }

    void clearCloudDataForKeySucceededEvent(string param)
    {
        Debug.Log("Google play game:::::clearCloudDataForKeySucceededEvent: " + param);
    }

    void deleteCloudDataForKeyFailedEvent(string error)
    {
        Debug.Log("Google play game:::::deleteCloudDataForKeyFailedEvent: " + error);
    }

    void deleteCloudDataForKeySucceededEvent(string param)
    {
        Debug.Log("Google play game:::::deleteCloudDataForKeySucceededEvent: " + param);
    }

    void unlockAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("Google play game:::::unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("Google play game:::::unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    void incrementAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("Google play game:::::incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
    {
        Debug.Log("Google play game:::::incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
    }

    void revealAchievementFailedEvent(string achievementId, string error)
    {
        Debug.Log("Google play game:::::revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
    }

    void revealAchievementSucceededEvent(string achievementId)
    {
        Debug.Log("Google play game:::::revealAchievementSucceededEvent: " + achievementId);
    }

    void submitScoreFailedEvent(string leaderboardId, string error)
    {
        Debug.Log("Google play game:::::submitScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }

    void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
    {
        Debug.Log("Google play game:::::submitScoreSucceededEvent");
        Prime31.Utils.logObject(scoreReport);
    }

    void loadScoresFailedEvent(string leaderboardId, string error)
    {
        Debug.Log("Google play game:::::loadScoresFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
        // A leaderBoardData count of zero marks the table as empty.
        PlayerPrefs.SetInt("leaderBoardData", 0);
    }

    /// <summary>
    /// Copies the rank, name and score of each returned row into leaderBoardData and saves the row
    /// count. The row whose player id equals GameCenterIDS sets the saved Rank.
    /// </summary>
    void loadScoresSucceededEvent(List<GPGScore> scores)
    {
        leaderBoardData = new string[scores.Count, 3];
        int row = 0;
        Debug.Log("Google play game:::::loadScoresSucceededEvent");
        Prime31.Utils.logObject(scores);
        foreach (GPGScore score in scores)
        {
            leaderBoardData[row, 0] = score.formattedRank;
            leaderBoardData[row, 1] = score.displayName;
            leaderBoardData[row, 2] = score.formattedScore;
            if (score.playerId.Equals(PlayerPrefs.GetString("GameCenterIDS")))
            {
                PlayerPrefs.SetString("Rank", string.Empty + score.rank);
            }
            row++;
        }
        PlayerPrefs.SetInt("leaderBoardData", row);
        Debug.Log("LeaderBoard Count" + row);
    }

    public static void setUpgradeTutorialStatus(bool _status)
    {
        upgradeTutorialStatus = _status;
    }

    #endregion

	/// <summary>
	/// Set on a mouse release inside showFuelPanel; not read in this class.
	/// </summary>
	bool	mouseUpStatus=false;
	bool	doOnce=false;
	//for showing the plus and minus button feedbacks.
	bool	showPlusFeedback;
	/// <summary>
	/// Debounce for the top-bar buttons: showPlusFeedback blocks further toggles until plusfbtimer
	/// passes 0.5 s.
	/// </summary>
	float	plusfbtimer=0;
	/// <summary>
	/// Which panel the top bar opened (1 gold, 2 gems, 3 fuel); it also decides where the minus
	/// icon is drawn.
	/// </summary>
	int		plusIndex=0;
	bool	showMinusButton=false;
	
	string[] tmpStringText;
	bool	showFuelPanelStatus=false;
	string	showTimeString;
	/// <summary>
	/// Starts the '-1' fuel animation that updateFBForFuel draws.
	/// </summary>
	private static bool	feedbackFuelStatus=false;

	#region fuel timer
	/// <summary>
	/// Regenerates fuel while the tank is below 5. currFuelTimer counts down by frame time; at 0
	/// one unit is added and saved, and the timer restarts at 900 s. At 5 units the countdown stops
	/// and keeps its value. Example: with 3 units and 120 s left, the fourth unit arrives after 2
	/// minutes and the fifth 15 minutes later.
	/// </summary>
	private void updateFuelPanel()
	{
		if (fuelCount < 5) {		
			if(currFuelTimer<=0)
			{
				if(fuelCount>=5)
				{	
					fuelCount=5;
				}else
				{
				fuelCount+=1;
				}
				PlayerPrefs.SetInt("TotalFuel",fuelCount);
				
				currFuelTimer=timetoRefuel*60;
			}else
			{
				currFuelTimer-=Time.deltaTime;
			}
		}
	}
	#endregion

	#region currency bar in the main screen. shows total gold and cash.
	public static void setCurrencyBarShowStatus(bool _status)
	{
        showCurrencyBar = _status;
	}
	public static bool getPurchaseScreenStatus() //used in homescreen to see if purchasescreen is on. then treak to back button id to hide purchase screen.
	{
		return showPurchaseScreenStatus;
	}
	/// <summary>
	/// Draws the open store panel: plusIndex 1 shows five gold rows on the left, and 2 shows five
	/// gem rows on the right. Each row labels its pack with getProductTitle and shows the
	/// getProductPrice price on its button. A successful purchase credits and saves a fixed amount:
	/// gold 500, 1000, 2000, 3000 or 5000, gems 10, 25, 50, 75 or 100. A failure opens the native
	/// failure dialog.
	/// </summary>
	void showPurchaseScreen()
	{
		float	purchaseUIWidth=(float)512/Screen.width;
		float	purchaseUIHeight=(float)700/Screen.height;
		float	bgWidth=Screen.width*0.7f;
		float	bgHeight=Screen.height*0.55f;
		
		if(plusIndex==1) //gold icon is clicked. 
		{
			GUI.DrawTexture(new Rect(Screen.width*0f,Screen.height*0.05f,bgWidth,bgHeight),goldPurchaseBG);
			
			GUI.Label(new Rect(Screen.width*0.18f,Screen.height*0.1f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_gold_1"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f,Screen.height*0.105f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_gold_1"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            // Both mobile platforms use the same product id. On any other platform product_id
	            // keeps its previous value and no purchase starts.
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_gold_1";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_gold_1";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                // The result arrives later. The total is updated in memory and saved, and
	                // showTopBar rereads TotalGold on each draw.
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Gold500PurchaseSuccess");
	                            currency_gold += 500;
	                            PlayerPrefs.SetInt("TotalGold",currency_gold);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Gold500PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
				
			}
			
			GUI.Label(new Rect(Screen.width*0.18f,Screen.height*0.21f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_gold_2"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f,Screen.height*0.18f*1.2f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_gold_2"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_gold_2";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_gold_2";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Gold1000PurchaseSuccess");
	                            currency_gold += 1000;
	                            PlayerPrefs.SetInt("TotalGold",currency_gold);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Gold1000PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.31f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_gold_3"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f,Screen.height*0.179f*1.7f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_gold_3"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_gold_3";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_gold_3";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Gold2000PurchaseSuccess");
	                            currency_gold += 2000;
	                            PlayerPrefs.SetInt("TotalGold",currency_gold);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Gold2000PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.41f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_gold_4"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f,Screen.height*0.179f*2.3f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_gold_4"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_gold_4";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_gold_4";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Gold3000PurchaseSuccess");
	                            currency_gold += 3000;
	                            PlayerPrefs.SetInt("TotalGold",currency_gold);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Gold3000PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f,Screen.height*0.51f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_gold_5"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f,Screen.height*0.179f*2.8f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_gold_5"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_gold_5";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_gold_5";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Gold5000PurchaseSuccess");
	                            currency_gold += 5000;
	                            PlayerPrefs.SetInt("TotalGold",currency_gold);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Gold5000PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
		}
		if(plusIndex==2)// cash icon is clicked. 
		{
			GUI.DrawTexture(new Rect(Screen.width*0.28f,Screen.height*0.05f,bgWidth,bgHeight),cashPurchaseBG);
			
			GUI.Label(new Rect(Screen.width*0.18f+Screen.width*0.35f,Screen.height*0.095f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_cash_1"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f+Screen.width*0.3f,Screen.height*0.105f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_cash_1"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_cash_1";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_cash_1";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Cash10PurchaseSuccess");
	                            currency_gems += 10;
	                            PlayerPrefs.SetInt("TotalGems",currency_gems);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Cash10PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
				
			}
			
			GUI.Label(new Rect(Screen.width*0.18f+Screen.width*0.35f,Screen.height*0.2f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_cash_2"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f+Screen.width*0.3f,Screen.height*0.18f*1.2f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_cash_2"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_cash_2";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_cash_2";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Cash25PurchaseSuccess");
	                            currency_gems += 25;
	                            PlayerPrefs.SetInt("TotalGems",currency_gems);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Cash25PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f+Screen.width*0.35f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_cash_3"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f+Screen.width*0.3f,Screen.height*0.179f*1.7f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_cash_3"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_cash_3";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_cash_3";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Cash50PurchaseSuccess");
	                            currency_gems += 50;
	                            PlayerPrefs.SetInt("TotalGems",currency_gems);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Cash50PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f+Screen.width*0.35f,Screen.height*0.405f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_cash_4"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f+Screen.width*0.3f,Screen.height*0.179f*2.3f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_cash_4"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_cash_4";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_cash_4";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Cash75PurchaseSuccess");
	                            currency_gems += 75;
	                            PlayerPrefs.SetInt("TotalGems",currency_gems);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Cash75PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
			
			GUI.Label(new Rect(Screen.width*0.16f+Screen.width*0.35f,Screen.height*0.51f,Screen.width*0.3f,Screen.height*0.1f),getProductTitle("nitrorush_cash_5"),goldCountValStyle);
			if(GUI.Button(new Rect(Screen.width*0.355f+Screen.width*0.3f,Screen.height*0.179f*2.8f,Screen.width*0.2f,Screen.height*0.05f),getProductPrice("nitrorush_cash_5"),fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
	            if (Application.platform == RuntimePlatform.Android)
	            {
	                product_id = "nitrorush_cash_5";
	            }
	            else if (Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                product_id = "nitrorush_cash_5";
	            }
				
	            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
	            {
	                IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
	                    {
	                        Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
	                        if (didSucceed)
	                        {
	                            setFlurryEvent("Cash100PurchaseSuccess");
	                            currency_gems += 100;
	                            PlayerPrefs.SetInt("TotalGems",currency_gems);
	                        }
	                        else
	                        {
	                            setFlurryEvent("Cash100PurchaseFailure");
							handlePurchaseFailure();
	                        }
	                    });
	            }
			}
		}
		// The minus icon sits over the plus button that opened the panel; showTopBar draws the
		// fuel column's icon.
		if(showMinusButton)
		{
			if(plusIndex==1)
			GUI.DrawTexture(new Rect(Screen.width*0.252f,-Screen.height*0.001f,Screen.width*0.1f,Screen.width*0.105f),minusTex);
			if(plusIndex==2)
			GUI.DrawTexture(new Rect(Screen.width*0.605f,-Screen.height*0.001f,Screen.width*0.1f,Screen.width*0.105f),minusTex);

		}

	}
	/// <summary>
	/// Draws the currency bar and handles taps on it. It is hidden during story mode, the title
	/// screen and a shown recommendation. The bar slides in or out, and gold, gems and fuel are
	/// reread from PlayerPrefs on each call so changes made elsewhere appear. Taps in the top strip
	/// toggle the gold, gem or fuel panel.
	/// </summary>
	void showTopBar()
	{
	    if(storyModeStatus)
		    return;
	    if(title)
		    return;
		if(showRecommendation)
			return;
		if(showCurrencyBar)
		{
			// The transition sound plays while the incoming bar is between 10% and 11% of the
			// screen height above its resting place.
			if(currencyBarOffset<=-Screen.height*0.1f && currencyBarOffset>=-Screen.height*0.11f)
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playTransitionSound();
				}
			}
			// Eases toward the target by 1.4 × frame time of the remaining distance, about 2.3%
			// per frame at 60 fps. After two seconds about 94% of the gap has been covered.
			currencyBarOffset+=(0-currencyBarOffset)*0.7f*Time.deltaTime*2;
		
		}else
		{
			if(currencyBarOffset>=0 && currencyBarOffset<=Screen.height*0.1f)
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playTransitionSound();
				}
			}
			currencyBarOffset+=(-Screen.height*0.5f-currencyBarOffset)*0.7f*Time.deltaTime*2;
		}
		// A grey veil covers the screen behind the open purchase screen.
		if(showPurchaseScreenStatus)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),greyBG);	
		}
		GUI.DrawTexture(new Rect(0,0+currencyBarOffset,Screen.width,Screen.height*0.07f),currencyBackPanel);
	   			
		currency_gold=PlayerPrefs.GetInt("TotalGold");
		GUI.Label(new Rect(Screen.width*0.12f,Screen.height*0.005f+currencyBarOffset,Screen.width*0.2f,Screen.height*0.05f),""+currency_gold,currencyStyle);
		currency_gems=PlayerPrefs.GetInt("TotalGems");
		GUI.Label(new Rect(Screen.width*0.52f,Screen.height*0.005f+currencyBarOffset,Screen.width*0.2f,Screen.height*0.05f),""+currency_gems,currencyStyle);
		
		fuelCount=PlayerPrefs.GetInt("TotalFuel");
		GUI.Label(new Rect(Screen.width*0.85f,Screen.height*0.005f+currencyBarOffset,Screen.width*0.2f,Screen.height*0.05f),""+fuelCount,currencyStyle);
		if(showCurrencyBar)
		{
			// Escape, the Android back button, closes the open panel while its minus icon shows.
			if(showMinusButton && Input.GetKeyUp(KeyCode.Escape))
			{
				showPlusFeedback=true;
				showMinusButton=false;
				showPurchaseScreenStatus=false;
				showFuelPanelStatus=false;
			}
			// Input.mousePosition counts y from the bottom, so y above 94% of the height is the
			// top strip. The strip is split by x: 0 to 35% gold, 36 to 70% gems and 71 to 100%
			// fuel. Each tap toggles its panel, and showPlusFeedback blocks a second toggle for
			// 0.5 s.
			if (Input.GetMouseButtonUp (0))
			{	
				
				if(Input.mousePosition.x>Screen.width*0.0f)
				{
					if(Input.mousePosition.x<Screen.width*0.35f)
					{
						if(Input.mousePosition.y>Screen.height*0.94f)
						{
							showFuelPanelStatus=false;
							if(!showPlusFeedback)
							{
								GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
								if(gamesoundsfx!=null)
								{
									gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
								}
								showPlusFeedback=true;
								if(showMinusButton)
								{
									showMinusButton=false;
									showPurchaseScreenStatus=false;
								}
								else
								{
									showMinusButton=true;
									showPurchaseScreenStatus=true;
									plusIndex=1;
									setFlurryEvent("CoinPlusButtonClick");
								}
							}
						}
					}
				}
			}
			
			if (Input.GetMouseButtonUp (0))
			{	
				
				if(Input.mousePosition.x>Screen.width*0.36f)
				{
					if(Input.mousePosition.x<Screen.width*0.7f)
					{
						if(Input.mousePosition.y>Screen.height*0.94f)
						{
							showFuelPanelStatus=false;
							if(!showPlusFeedback)
							{
								GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
								if(gamesoundsfx!=null)
								{
									gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
								}
								showPlusFeedback=true;
								if(showMinusButton)
								{
									showMinusButton=false;
									showPurchaseScreenStatus=false;
								}
								else
								{
									showMinusButton=true;
									showPurchaseScreenStatus=true;
									plusIndex=2;
									setFlurryEvent("CashPlusButtonClick");
								}
							}
						}
					}
				}
			}
			// The fuel column opens through triggerFuelPanel; tapping it again closes every panel.
			if (Input.GetMouseButtonUp (0))
			{	
				
				if(Input.mousePosition.x>Screen.width*0.71f)
				{
					if(Input.mousePosition.x<Screen.width*1f)
					{
						if(Input.mousePosition.y>Screen.height*0.94f)
						{
							if(!showPlusFeedback)
							{
								GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
								if(gamesoundsfx!=null)
								{
									gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
								}
								showPlusFeedback=true;
								if(showMinusButton)
								{
									showMinusButton=false;
									showPurchaseScreenStatus=false;
									showFuelPanelStatus=false;
								}
								else
								{
									triggerFuelPanel();
									setFlurryEvent("FuelPlusButtonClick");
								}
							}
						}
					}
				}
			}

			if( showPlusFeedback)
			{
				if(plusfbtimer>=0.5f)
				{
					showPlusFeedback=false;
					plusfbtimer=0;
				}else
				{
					plusfbtimer+=Time.deltaTime;
				}
			}
			// The purchase screen is drawn after the bar, so it sits on top, and it forces the
			// fuel panel closed.
			if(showPurchaseScreenStatus)
			{
				showFuelPanelStatus=false;
				showPurchaseScreen();
			}
			if(showMinusButton && plusIndex==3)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.903f,-Screen.height*0.001f,Screen.width*0.105f,Screen.width*0.105f),minusTex);
			}

			
		}
		// The '-1' fuel animation is drawn last, over the bar.
		updateFBForFuel();
	}
	/// <summary>
	/// Latches notenoughfuelStatus when the tank is empty and returns it. showFuelPanel consumes
	/// the latch and opens the fuel panel on its next draw. With fuel left and no latch set, it
	/// returns false.
	/// </summary>
	public static bool checkForFuelCount()
	{
		if (fuelCount <= 0 && notenoughfuelStatus==false){
			notenoughfuelStatus=true;
		}
		return	notenoughfuelStatus;
	}
	/// <summary>
	/// Draws the sliding fuel panel under the currency bar. It does nothing while the bar is
	/// hidden, and skips drawing while the panel is more than 70% of the screen height above its
	/// place.
	/// </summary>
	private void showFuelPanel()
	{
		if(!showCurrencyBar)
		{
			return;
		}
		if (Input.GetMouseButtonUp (0)) {
			mouseUpStatus=true;
		}
		if(notenoughfuelStatus)
		{
			notenoughfuelStatus=false;
			triggerFuelPanel();
		}
		if(showFuelPanelStatus)
		{
			fuelPanelOffset+=(0-fuelPanelOffset)*0.7f*Time.deltaTime*2;
		}else{
			fuelPanelOffset+=(-Screen.height*0.75f-fuelPanelOffset)*0.7f*Time.deltaTime*2;
		}
		if(fuelPanelOffset<=-Screen.height*0.7f)
		{
			return;
		}
		GUI.DrawTexture(new Rect(Screen.width*0.5f,Screen.height*0.067f+fuelPanelOffset,Screen.width*0.5f,Screen.height*0.3f),blankPanel);
		// Below 5 units, a Watch Ad button appears when an incentivised ad is ready. A Buy Fuel
		// button buys the first gem product and adds 5 units to the current count.
		if (fuelCount < 5) {
			if (checkVungleAdAvailable()) {
				if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.16f+fuelPanelOffset,Screen.width*0.3f,Screen.height*0.07f),"Watch Ad",fuelButtonStyle))
				{
					GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
					if(gamesoundsfx!=null)
					{
						gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
					}
					GameObject gameMusicObj=GameObject.FindGameObjectWithTag("gamemusic");
					if(gameMusicObj!=null)
					{
						gameMusicObj.GetComponent<gameMusicScript>().stopMenuMusic();
					}
					setFlurryEvent("FuelPanelAdButtonClick");
					onShowVungleAdIncentivize();
				}
			}
				if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.22f+fuelPanelOffset,Screen.width*0.3f,Screen.height*0.07f),"Buy Fuel",fuelButtonStyle))
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
					{
		        	    	    IAP.purchaseConsumableProduct("nitrorush_cash_1", (didSucceed, error) =>
		               				{
		               					Debug.Log("purchasing product "+product_id+" result: "+didSucceed);
										if(didSucceed)
										{
											setFlurryEvent("FuelPurchaseSuccess");
											fuelCount=fuelCount+5;
											PlayerPrefs.SetInt("TotalFuel", fuelCount);
											notenoughfuelStatus=false;
											showFuelPanelStatus=false;
											showMinusButton=false;
											showPurchaseScreenStatus=false;
										}else
										{
											setFlurryEvent("FuelPurchaseFailure");
											handlePurchaseFailure();
										}
									});
						
					}
				}
			
		}
		if(showFuelPanelStatus)
		{
			// The countdown is shown as mm:ss; for example, 754.3 s becomes 12:34. A full tank
			// shows "Full Tank!" instead.
			int currFuelTimerMin=Mathf.FloorToInt(currFuelTimer/60f);
			int currFuelTimerSec=Mathf.FloorToInt(currFuelTimer-currFuelTimerMin*60);
			showTimeString=string.Format("{0:00}:{1:00}",currFuelTimerMin,currFuelTimerSec);

			if(fuelCount<5)
			{
				GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.067f+fuelPanelOffset,Screen.width*0.3f,Screen.height*0.2f),showTimeString,simpleMessageStyle);
			}else{
				GUI.Label(new Rect(Screen.width*0.62f,Screen.height*0.067f+fuelPanelOffset,Screen.width*0.3f,Screen.height*0.2f),"Full Tank!",simpleMessageStyle);
			}
		}
		
	}
		
	#endregion
	#region _pause,resume,quit,focus
	/// <summary>
	/// Saves the quit time on the clock that checkFuelTimer compares against: the reference time
	/// plus the session length. Example: server time 12:00 at the last check and 30 minutes played
	/// stores 12:30. Offline, the reference is first reset to the session start, which gives device
	/// time. The remaining countdown is saved as whole minutes and seconds; for example, 754.9 s is
	/// stored as 12 and 34.
	/// </summary>
	void storeFuelParametersOnExit()
	{
		//store the time when it quits.
		TimeSpan diff=DateTime.UtcNow-startDateTime;

		if(isOffline)
		{
			profile_DateTime=startDateTime;
		}
		profile_DateTime=profile_DateTime+diff;
		int	onQuitday=profile_DateTime.Day;
		int onQuitmonth = profile_DateTime.Month;
		int onQuityear = profile_DateTime.Year;
		int onQuithour= profile_DateTime.Hour;
		int onQuitmin= profile_DateTime.Minute;
		int onQuitsec= profile_DateTime.Second;
		if(onQuityear == 0)
		{
			onQuitday=startDateTime.Day;
			onQuitmonth=startDateTime.Month;
			onQuityear=startDateTime.Year;
			onQuithour=startDateTime.Hour;
			onQuitmin=startDateTime.Minute;
			onQuitsec=startDateTime.Second;
		}
		PlayerPrefs.SetInt("OnQuitFuelDay",onQuitday);
		PlayerPrefs.SetInt("OnQuitFuelMonth",onQuitmonth);
		PlayerPrefs.SetInt("OnQuitFuelYear",onQuityear);
		PlayerPrefs.SetInt("OnQuitFuelHour",onQuithour);
		PlayerPrefs.SetInt("OnQuitFuelMin",onQuitmin);
		PlayerPrefs.SetInt("OnQuitFuelSec",onQuitsec);
		//store the fuel timer and the fuel count.
		
		int currFuelTimerMin=Mathf.FloorToInt(currFuelTimer/60f);
		int currFuelTimerSec=Mathf.FloorToInt(currFuelTimer-currFuelTimerMin*60);
		PlayerPrefs.SetInt("LastFuelMin",currFuelTimerMin);
		PlayerPrefs.SetInt("LastFuelSec",currFuelTimerSec);

	}
	
    void OnApplicationResume()
    {
        // Offline, fuel is reconciled here on resume. Online, the profile refresh in
        // OnApplicationPause does it.
        if (isOffline == true)
        {
            Debug.Log("FUELTIMER: OnApplicationResume");
            checkFuelTimer();
        }
    }
	/// <summary>
	/// Pausing saves the fuel time and, on Android, schedules a reminder, stops analytics and
	/// pauses ads. Resuming restarts ads and refreshes the profile for a registered user, which
	/// reconciles fuel through setAfterProfile. When offline, it reconciles fuel directly.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		Debug.Log("FUELTIMER: OnApplicationPause");
		if(pauseStatus)
		{
			storeFuelParametersOnExit();
			//Flurry quit event
			Debug.Log("before calling flurry quit");
			if (Application.platform == RuntimePlatform.Android)
			{
                // The first pause (tracked by FirstNotif) schedules a "firsttime" reminder 10
                // minutes ahead. Later pauses with fuel missing schedule a "fuel" reminder (5 -
                // fuelCount) × 15 minutes ahead; for example, 45 minutes with 2 units.
                if (PlayerPrefs.GetInt("FirstNotif") == 0)
                {
                    setFlurryEvent("FirstNotificationTriggered");
                    startNotificationAlarm("firsttime", 10);
                    PlayerPrefs.SetInt("FirstNotif", 1);
                }
                else if (PlayerPrefs.GetInt("FirstNotif") == 1 && fuelCount < 5)
                {
                    startNotificationAlarm("fuel", (5 - fuelCount) * timetoRefuel);
                    setFlurryEvent("FuelNotificationTriggered");
                }
				using (AndroidJavaClass jc = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
				{
					using (AndroidJavaObject obj = jc.CallStatic<AndroidJavaObject> ("instance"))
					{
						obj.Call("stopFlurry"); 
						Debug.Log("Stopped Flurry");
						onPauseVungle();
					}
				}
				
			}
		}else
		{
			onResumeVungle();
			// IdS reads 0 when no registration is stored, and then no profile is requested.
			if(PlayerPrefs.GetInt("IdS")!=0)
			{
				getProfileInfo();
			}
			if(isOffline)
			{
				Debug.Log("FUELTIMER: OnApplicationPause");
				checkFuelTimer();
			}
		}
	}
	/// <summary>
	/// Quitting saves the fuel time as a pause does and, on Android, stops analytics and pauses
	/// ads.
	/// </summary>
	void OnApplicationQuit()
	{
		storeFuelParametersOnExit();
		//Flurry quit event
		Debug.Log("before calling flurry quit");
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				using (AndroidJavaObject obj = jc.CallStatic<AndroidJavaObject> ("instance"))
				{
					obj.Call("stopFlurry"); 
					Debug.Log("Stopped Flurry");
				}
			}
			onPauseVungle();
		}
	}
	#endregion
	#region calculate location
	/// <summary>
	/// Makes random coordinates for the Random choice and for desktop builds. Latitude is 0 to 90
	/// and longitude 0 to 180, each rounded to three decimals through an N3 string, given a random
	/// sign and saved as ult and ulo. Example: a random value of 0.5 gives latitude 45.000, negated
	/// when the coin flip is 0.
	/// </summary>
	void calculateLocation()
	{
		string lat=(UnityEngine.Random.value*90f).ToString("N3");
		
		Debug.Log("Lattitude:"+lat);
		float posorneg=Mathf.Floor (UnityEngine.Random.value*2f); //get 0 or 1
		float.TryParse(lat, out profile_latitude);
		Debug.Log("posorneg:"+posorneg);
		if(posorneg==0){
			profile_latitude=profile_latitude*-1f;
		}
		
		string longi=(UnityEngine.Random.value*180f).ToString("N3");
		
		Debug.Log("Longitude:"+longi);
		posorneg=Mathf.Floor (UnityEngine.Random.value*2f);
		float.TryParse(longi, out profile_longitude);
		Debug.Log("posorneg:"+posorneg);
		if(posorneg==0){
			profile_longitude=profile_longitude*-1f;
		}
		Debug.Log("Lattitude :"+profile_latitude+"<<"+profile_longitude);
		PlayerPrefs.SetFloat("ult",profile_latitude);
		PlayerPrefs.SetFloat("ulo",profile_longitude);
	}
	#endregion
	/// <summary>
	/// Draws the overlays in a fixed order, later ones on top. The order is: offline screen,
	/// location prompt, exit and leave-session dialogs, loading overlay, splash or title, fuel
	/// panel, currency bar with purchase screen, upgrade tutorial, and finally the error box.
	/// </summary>
	void OnGUI()
	{
        // The ratios scale a 1080x1920 layout, so 1080 × ratioWidth is exactly the screen width.
        float ratioWidth = Screen.width / 1080f;
        float ratioHeight = Screen.height / 1920f;
		if(showOfflineMsg)
		{

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),offlineTex);
			// Offline switches to the local profile. Try Again repeats the connectivity probe,
			// which shows either the location prompt or this screen again.
			if(GUI.Button(new Rect(Screen.width*0.085f,Screen.height*0.79f,Screen.width/2.5f,(Screen.width/8)),"Offline",offlineStyle))
			{
                showOfflineMsg = false;
                setOfflineMode();
			}
			if(GUI.Button(new Rect(Screen.width*0.5f,Screen.height*0.79f,Screen.width/2.5f,(Screen.width/8)),"Try Again",offlineStyle))
			{
                checkNetwork();
            	showOfflineMsg=false;
			}
		}


		if(showLocationNotification)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),locationMsgBG);
			// Accept uses the real location: doOnce makes Update start the lookup. Desktop builds
			// and editors also pick random coordinates and register right away. Either way, the
			// loading overlay comes on if no scene is queued.
			if (GUI.Button(new Rect(Screen.width / 2.8f - (Screen.width/3)/2, Screen.height*0.8f, Screen.width/3.5f, (Screen.width/10)), "Accept",fuelButtonStyle))
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
				doOnce=true;
				locationNotif=1;
				showLocationNotification=false;
				setFlurryEvent("LocationNotifAccepted");
				if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor ||
					Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
				{	
					loadingText = "Registering user....";
					calculateLocation();
					Debug.Log("Registering Call 2");
					if(loadingWait==0)
					{
						
						registerNewUser(string.Empty);
					} 
					multiplierScript.checkMultiplierValues();
				}
				if(!loadingBG && sceneName.Equals(string.Empty))
				{
					loadingBG=true;
				}
				
			}
			// Random skips the location service. Random coordinates are saved, and registration
			// starts now if nothing is pending.
			if (GUI.Button(new Rect(Screen.width / 4.5f * 3 - (Screen.width/3) /  2, Screen.height * 0.8f, Screen.width/3.5f, (Screen.width/10)), "Random",fuelButtonStyle)) 
			{
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
				doOnce=false;
				locationNotif=1;
				calculateLocation();
				setFlurryEvent("LocationNotifRandomized");
				showLocationNotification=false;
				//register new user.
				Debug.Log("Registering call 3");
				if(loadingWait==0)
				{
					registerNewUser(string.Empty);
				}
				if(!loadingBG && sceneName.Equals(string.Empty))
				{
					loadingBG=true;
				}
				
			}
		}
		if (showExit) {
			GUI.DrawTexture(new Rect (Screen.width / 8, Screen.height / 2 - Screen.width/4, Screen.width / 8 * 6, Screen.height / 2.75f),panelTexture);
			GUI.Label(new Rect (Screen.width / 4, Screen.height / 2 - Screen.width/4,Screen.width / 2, Screen.width/3), "Are you sure you want to Exit?", centeredStyle);
			if (GUI.Button(new Rect (Screen.width / 2 - Screen.width /1.5f/ 3, Screen.height / 2 + Screen.width/6, Screen.width / 6, Screen.width/8), "Yes", style)) {
				setFlurryEvent("GameExitEvent");
				Application.Quit ();
			}
			if (GUI.Button(new Rect (Screen.width / 2 + Screen.width /1.5f/ 6, Screen.height / 2 + Screen.width/6, Screen.width / 6, Screen.width/8), "No", style)) {
				setFlurryEvent("GameExitCancelledEvent");
				showExit = false;
			}

		}
		if (showPauseConfirm) {
			GUI.DrawTexture(new Rect (Screen.width / 8, Screen.height / 2 - Screen.width/4, Screen.width / 8 * 6, Screen.height / 2.75f),panelTexture);
			GUI.Label(new Rect (Screen.width / 4, Screen.height / 2 - Screen.width/4, Screen.width / 2, Screen.width/3), "Leave Current Session?", centeredStyle);
			// Leaving a session clears the loot, opponent, score and opponent score. It then loads
			// homeScene on the next frame with the currency bar shown.
			if (GUI.Button(new Rect (Screen.width / 2 - Screen.width /1.5f/ 3, Screen.height / 2 + Screen.width/6, Screen.width / 6, Screen.width/8), "Yes", style)) {
				PlayerPrefs.SetInt ("Loot", 0);
				PlayerPrefs.SetInt ("Op_id", 0);
				PlayerPrefs.SetInt ("Score", 0);
				PlayerPrefs.SetInt ("Op_Score", 0);
				showPauseConfirm = false;
				setBG (true, "homeScene", 200, true);
				setCurrencyBarShowStatus(true);
			}
			if (GUI.Button(new Rect (Screen.width / 2 + Screen.width /1.5f/ 6, Screen.height / 2 + Screen.width/6, Screen.width / 6, Screen.width/8), "No", style)) {
				setFlurryEvent("GameExitCancelledEvent");
				showPauseConfirm = false;
			}
		}

		// Loading overlay: a full-screen box, loadingText below the centre, and a 64 px spinner
		// rotated about the screen centre. GUI.matrix is restored after the spinner so later
		// controls are not rotated.
		if (loadingBG)
		{
            GUI.Box(new Rect(0f, 0f, 1080f * ratioWidth, 1920f * ratioHeight), string.Empty);
            GUI.skin.font = smallFont;
            GUI.Box(new Rect(Screen.width / 2 - blockWidth * 1.5f, Screen.height / 2 + blockHeight, blockWidth * 3, blockHeight), loadingText, centeredStyle);
            baseMatrix = GUI.matrix;
            pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
            GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
            GUI.DrawTexture(new Rect(Screen.width / 2 - 32, Screen.height / 2 - 32, 64, 64), spinner);
            // The angle grows by one degree per OnGUI call. OnGUI runs once per GUI event, so the
            // spin speed follows the event rate.
            rotAngle++;
            GUI.matrix = baseMatrix;
		}

		
        if (title)
        {
            if (splashScreenStatus || relsplashScreenStatus)
            {
                // Both logos share one rectangle and fade by their own alpha, so the second
                // crossfades over the first. GUI.color is reset to opaque after each logo.
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, splashStyle);
                GUI.color=new Color(1.0f,1.0f,1.0f,splashColorAlpha);
                GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height*0.42f , Screen.width * 0.7f, Screen.width * 0.17f), splashBG);
                GUI.color= new Color(1.0f,1.0f,1.0f,1);
                GUI.color = new Color(1.0f, 1.0f, 1.0f, relsplashColorAlpha);
                GUI.DrawTexture(new Rect( Screen.width * 0.15f,Screen.height*0.42f,Screen.width*0.7f,Screen.width*0.26f), relianceLogo);
                GUI.color=new Color(1.0f,1.0f,1.0f,1);
            }
            else
            {
                GUI.DrawTexture(new Rect(0, 0, 1080 * ratioWidth, 1920 * ratioHeight), titleBG);
                if (tapcontinuetimer >= 0)
                {
                    GUI.color = new Color(1.0f, 1.0f, 1.0f, tapColorAlpha);
                    GUI.Box(new Rect(Screen.width / 2 - blockWidth * 1.5f, Screen.height*0.85f, blockWidth * 3, blockHeight), "Tap to Continue", centeredStyle);
                    GUI.color = new Color(1.0f, 1.0f, 1.0f, 1);
                }
            }

        }
		
		showFuelPanel();
		showTopBar();

		// The tutorial hand moves right at 35 px per second from 30% to 55% of the width and then
		// wraps. On a 1080-wide screen that is 324 to 594 px, about 7.7 s per sweep.
		if(upgradeTutorialStatus)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),greyPatch);
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.6f,Screen.height*0.35f),upgradeTutorial);
			GUI.DrawTexture(new Rect(swipeHandX,Screen.height*0.36f,Screen.width*0.1f,Screen.width*0.1f),swipeHand);
			if(swipeHandX>=Screen.width*0.55f)
			swipeHandX=Screen.width*0.3f;
			else
			swipeHandX+=Time.deltaTime*35;
		}

		// Error box: OK resets the retry count and the load countdown, clears the message, retries
		// registration where allowed and loads homeScene directly.
		if (errorMsg != null && errorMsg.Length > 0) {
            
            GUI.skin.font = smallFont;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			GUI.Box(new Rect (0, 0, Screen.width, Screen.height),string.Empty);
			GUI.Box(new Rect(Screen.width/2-blockWidth*1.5f,Screen.height/2+blockHeight,blockWidth*3,blockHeight),errorMsg);
			
			if(GUI.Button(new Rect(Screen.width/2-blockHeight*1f,Screen.height/2+blockHeight*3,blockWidth,blockHeight),"OK",style)){
				GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(gamesoundsfx!=null)
				{
					gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
				}
				networkErrorCount=0;
				loadingCounter=0;
				errorMsg=null;
				
				// In the editor, registration is retried with no GCM id. Elsewhere it is retried
				// only when a saved GCM id longer than 5 characters exists. Both cases require
				// that no request is pending.
				if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				{	
					loadingText = "Registering user....";
					Debug.Log("Registering Call 4");
					if(loadingWait==0)
					{
						registerNewUser(string.Empty);
					} 
				}else
				{
					Debug.Log("GCMID:"+PlayerPrefs.GetString("Regid"));
					if (PlayerPrefs.GetString("Regid").Length>5)
					{	
						Debug.Log("Registering Call 5");							
						if(loadingWait==0){
							registerNewUser(PlayerPrefs.GetString("Regid"));
						}
					}
					
					
				}
				
				Application.LoadLevel("homeScene");
                Debug.Log("loadlevel from GCMID");

			}
			
			
		}
	}
	/// <summary>
	/// Floats a '-1' under the fuel counter. It moves down 50 px per second and disappears after 20
	/// px, about 0.4 s.
	/// </summary>
	private	void updateFBForFuel()
	{
		
		if(feedbackFuelStatus)
		{
			GUI.Label(new Rect(Screen.width*0.8f,Screen.height*0.0f+fuelOffset,Screen.width*0.2f,Screen.height*0.05f),"-1",currencyStyle);
			if(fuelOffset>=20)
			{
				fuelOffset=0;
				feedbackFuelStatus=false;
			}else
			{
				fuelOffset+=Time.deltaTime*50;
			}
		}
	}
	/// <summary>
	/// Spends one unit of fuel. The countdown is saved as LastFuelMin and LastFuelSec, the count is
	/// kept at 0 or above and saved, and the '-1' animation starts. updateFuelPanel then
	/// regenerates from the lower count.
	/// </summary>
	public	static void triggerFBForFuel()
	{
		feedbackFuelStatus=true;
		fuelCount--;

		int currFuelTimerMin=Mathf.FloorToInt(currFuelTimer/60f);
		int currFuelTimerSec=Mathf.FloorToInt(currFuelTimer-currFuelTimerMin*60);
		PlayerPrefs.SetInt("LastFuelMin",currFuelTimerMin);
		PlayerPrefs.SetInt("LastFuelSec",currFuelTimerSec);
		if(fuelCount<=0)
		{
			fuelCount=0;
		}
		PlayerPrefs.SetInt("TotalFuel", fuelCount);
	}
	float fuelOffset=0;
	/// <summary>
	/// auth counts failed Google Play sign-ins; authenticationFailedEvent keeps retrying until it
	/// reaches 2.
	/// </summary>
	int no_of_wins=0,no_of_losses=0,best_score=0,auth=0;

	#region respawninapp
	public	void setRespawnInAppInProgress(bool _status)
	{
		respawnInappInProgress=_status;
	}
	public	bool getRespawnInAppInProgress()
	{
		return respawnInappInProgress;
	}
	public static bool	respawnWatchAdClicked=false;
	/// <summary>
	/// Draws the repair offer at the bottom of the screen and must be called from OnGUI. Retry 0
	/// offers a free repair by ad when one is ready, then returns; without an ad it is treated as
	/// retry 1. Retries 1 to 4 use gem products 1 to 4, and 5 and above use product 5, with the
	/// localised price on the button. Example: retry 2 shows "Repair for" followed by the second
	/// gem product's price.
	/// </summary>
	public void showInAppForRespawn(int _retryCount)
	{
		GUI.Box(new Rect(0,Screen.height*0.82f,Screen.width,Screen.height*0.2f),string.Empty,splashStyle);
		if(_retryCount==0)
		{
			if(checkVungleAdAvailable())
			{
				if (GUI.Button(new Rect (Screen.width*0.2f, Screen.height*0.93f, Screen.width*0.6f, Screen.height*0.06f),"Repair for Free",fuelButtonStyle))
				{	
					respawnInappInProgress=true;
					respawnWatchAdClicked=true;
					GameObject gamesoundsfx=GameObject.FindGameObjectWithTag("gamesoundfx");
					if(gamesoundsfx!=null)
					{
						gamesoundsfx.GetComponent<gameSoundFXScript>().playClickSound();
					}
					
					GameObject gameMusicObj=GameObject.FindGameObjectWithTag("gamemusic");
					if(gameMusicObj!=null)
					{
						gameMusicObj.GetComponent<gameMusicScript>().stopMenuMusic();
					}
					setFlurryEvent("RespawnAdButtonClick");
					//free repair button. show ad
					onShowVungleAdIncentivize();
				}
				
				return;
			}else
			{
				_retryCount=1;
			}
		}
		
		if(_retryCount==1)
		{
			respawnProducId="nitrorush_cash_1";
		}
		if(_retryCount==2)
		{
			respawnProducId="nitrorush_cash_2";
		}
		if(_retryCount==3)
		{
			respawnProducId="nitrorush_cash_3";
		}
		if(_retryCount==4)
		{
			respawnProducId="nitrorush_cash_4";
		}
		if(_retryCount>=5)
		{
			respawnProducId="nitrorush_cash_5";
		}
		
		if (GUI.Button(new Rect (Screen.width*0.2f, Screen.height*0.93f, Screen.width*0.6f, Screen.height*0.06f),"Repair for "+getProductPrice(respawnProducId),fuelButtonStyle))
		{	
			respawnInappInProgress=true;

			setFlurryEvent("RespawnRetryPurchase");
			if (Application.platform == RuntimePlatform.Android)
			{
				product_id = respawnProducId;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				product_id = respawnProducId;
			}
			
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On success, respawnInAppStatus becomes 1 and respawnInappInProgress stays set;
				// no gems are added. On failure, respawnInappInProgress is cleared, the status
				// becomes 0 and the failure dialog is shown.
				IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
				                              {
					Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
					                                  if (didSucceed)
					                                  {
						setFlurryEvent("RespawnPurchaseSuccess"+product_id);
						respawnInAppStatus=1;
					}
					else
					{
						setFlurryEvent("RespawnPurchaseFailure"+product_id);
						respawnInappInProgress=false;
						respawnInAppStatus=0;
						                                      handlePurchaseFailure();
					}
				});
			}
			
		}
		
	}
	/// <summary>
	/// Shows the native purchase-failure dialog on Android and does nothing elsewhere.
	/// </summary>
	public	static void	handlePurchaseFailure()
	{
		if (Application.platform == RuntimePlatform.Android){
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Inside purchase failure dialog");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("showPurchaseFailureDialog");
					Debug.Log ("Post checking connectivity");
					
				}
				
			}
		}
		
	}
	/// <summary>
	/// Repeats the purchase of the last product_id. On success it credits what that product gives
	/// in showPurchaseScreen: 500 to 5000 gold or 10 to 100 gems. Any id outside those ten credits
	/// nothing.
	/// </summary>
	public	static void reattemptPurchase()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IAP.purchaseConsumableProduct(product_id, (didSucceed, error) =>
			                              {
				Debug.Log("purchasing product " + product_id + " result: " + didSucceed);
				                                  if (didSucceed)
				                                  {
					setFlurryEvent("ReattemptPurchaseSuccess"+product_id);
					if(product_id.Equals("nitrorush_gold_1"))
					{
						currency_gold += 500;
						PlayerPrefs.SetInt("TotalGold",currency_gold);
					}else if(product_id.Equals("nitrorush_gold_2"))
					{
						currency_gold += 1000;
						PlayerPrefs.SetInt("TotalGold",currency_gold);
					}else if(product_id.Equals("nitrorush_gold_3"))
					{
						currency_gold += 2000;
						PlayerPrefs.SetInt("TotalGold",currency_gold);
					}else if(product_id.Equals("nitrorush_gold_4"))
					{
						currency_gold += 3000;
						PlayerPrefs.SetInt("TotalGold",currency_gold);
					}else if(product_id.Equals("nitrorush_gold_5"))
					{
						currency_gold += 5000;
						PlayerPrefs.SetInt("TotalGold",currency_gold);
					}else if(product_id.Equals("nitrorush_cash_1"))
					{
						currency_gems += 10;
						PlayerPrefs.SetInt("TotalGems",currency_gems);
					}else if(product_id.Equals("nitrorush_cash_2"))
					{
						currency_gems += 25;
						PlayerPrefs.SetInt("TotalGems",currency_gems);
					}else if(product_id.Equals("nitrorush_cash_3"))
					{
						currency_gems += 50;
						PlayerPrefs.SetInt("TotalGems",currency_gems);
					}else if(product_id.Equals("nitrorush_cash_4"))
					{
						currency_gems += 75;
						PlayerPrefs.SetInt("TotalGems",currency_gems);
					}else if(product_id.Equals("nitrorush_cash_5"))
					{
						currency_gems += 100;
						PlayerPrefs.SetInt("TotalGems",currency_gems);
					}
					
				}
				else
				{
					setFlurryEvent("ReattemptPurchaseFailure"+product_id);
					handlePurchaseFailure();
				}
			});
		}
		
		
	}
	#endregion
	
	#region get recommendations
	/// <summary>
	/// Requests a recommendation. gid names the platform build, lad the last recommended id and gpl
	/// the platform code (2 iOS, 1 Android, 0 other), followed by ult, ulo and ugc.
	/// </summary>
	public void getRecommendation()
	{
		string url = "http://recommend-server.example/getRecco?";
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		url+="gid=com.lanmeno.nitrorushios";
		else if (Application.platform == RuntimePlatform.Android)
		url+="gid=com.lanmeno.nitrorushandroid";
		else
		url+="gid=com.lanmeno.nitrorushother";
		url=url+"&lad="+PlayerPrefs.GetString("LastAd");
		if (Application.platform == RuntimePlatform.Android)
			url+="&gpl=1";
			else	 if (Application.platform == RuntimePlatform.IPhonePlayer)
				url+="&gpl=2";
			else
				url+="&gpl=0";
		
		url=url+"&ult="+PlayerPrefs.GetFloat("ult");
		url=url+"&ulo="+PlayerPrefs.GetFloat("ulo");
		url=url+"&ugc="+PlayerPrefs.GetString("GameCenterIDS");
		Debug.Log("getRecommendation@url--> "+url);
		WWW _wwt = new WWW(url);
		StartCoroutine(getRecommendation(_wwt));

	}
	/// <summary>
	/// Clears the wait flag, then handles the reply. A reply not starting with -1 is JSON with
	/// gameID, gameDisplayIconURL and gameURL. The id is saved as LastAd and sent back as lad next
	/// time, the icon is downloaded, and the link is saved as LastAdURL. Errors retry while
	/// recommendationErrorCount is below 3.
	/// </summary>
	IEnumerator getRecommendation(WWW _www)
	{
		yield return _www;
		loadingWait=0;
		Debug.Log("getRecommendation Response"+_www.text);
		if(_www.error == null)
		{
			if(!_www.text.StartsWith("-1"))
			{
				JSONNode tmpRecommendation=JSON.Parse(_www.text);

				PlayerPrefs.SetString("LastAd",tmpRecommendation["gameID"].Value);
				getRecommendationImage(tmpRecommendation["gameDisplayIconURL"].Value);
				PlayerPrefs.SetString("LastAdURL",tmpRecommendation["gameURL"].Value);
			}
		}else if(recommendationErrorCount<3)
		{
			recommendationErrorCount++;
			getRecommendation();
			
		}
	}
	/// <summary>
	/// Replaces the previous recommendation image: the old texture is destroyed, and
	/// LoadImageIntoTexture resizes the new screen-sized texture to the downloaded image.
	/// </summary>
	public void getRecommendationImage(string _url)
	{
		Debug.Log("getRecommendationImage@url"+_url );
		if(recommendationTexture)
			Destroy(recommendationTexture);
		recommendationTexture = new Texture2D(Screen.width, Screen.height);		
		
		WWW _wwt = new WWW(_url);
		StartCoroutine(getRecommendationImage(_wwt));
	}
	/// <summary>
	/// Polls the download every 0.5 s. On error, recommendationLoaded drops to 0 and the whole
	/// recommendation is requested again while the retry budget lasts.
	/// </summary>
	IEnumerator getRecommendationImage(WWW _www)
	{
		while (!_www.isDone) {
			yield return new WaitForSeconds(0.5f);
		}
		Debug.Log("getRecommendationImage Response");
		if(_www.error != null)
		{
			recommendationLoaded=0;
			if(recommendationErrorCount<3)
			{
				recommendationErrorCount++;
				getRecommendation();
			}
		}else
		{
			recommendationLoaded=1;
			_www.LoadImageIntoTexture(recommendationTexture);
			Debug.Log("Recommendation Image loaded"+recommendationTexture.width+"<<"+recommendationTexture.height);
		}
	}
	/// <summary>
	/// Allows a recommendation at most once per 15 minutes, and only after an image has loaded; a
	/// true result stores the new time. When no time is stored yet, the current time is stored
	/// first, so that call returns false. The time is kept as DateTime.ToBinary text.
	/// </summary>
	public static bool checkForRecommendation()
	{

		System.DateTime curtime=System.DateTime.Now;
		if (PlayerPrefs.GetString("LastAdTime").Length<1) {
			PlayerPrefs.SetString ("LastAdTime", System.DateTime.Now.ToBinary ().ToString ());
		}
		 System.DateTime lasttime;
		 long l = Convert.ToInt64 ( PlayerPrefs.GetString("LastAdTime"));
		 lasttime=System.DateTime.FromBinary ( l);
		
		TimeSpan da = curtime.Subtract(lasttime);
		Debug.Log ("Diff" + da.TotalMinutes);
		if (da.TotalMinutes >= 15) {
			if(recommendationLoaded==1)
			{
				Debug.Log("Recommendation Check:"+recommendationLoaded);
				PlayerPrefs.SetString ("LastAdTime", System.DateTime.Now.ToBinary ().ToString ());
				return true;
			}else
				return false;
			
		}
		return false;
	}

	#endregion

	public void initializeVungle()
	{	
		if (Application.platform == RuntimePlatform.Android && Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Initialize Vungle");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("initializeVungle");
					Debug.Log ("Post initialize Vungle");
					
				}
				
			}
		}
	}
	/// <summary>
	/// Asks the native plugin on each call whether an ad is ready; returns false off Android.
	/// </summary>
	public	static bool checkVungleAdAvailable()
	{
		bool adstatus=false;
		if (Application.platform == RuntimePlatform.Android && Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					adstatus=_plugin.Call<bool>("onVungleAdvertAvailable");
					Debug.Log ("Ad available Vungle:"+adstatus);
					
				}
				
			}
		}
		
		return adstatus;
	}
	/// <summary>
	/// Forwards the pause to the native ad SDK on Android.
	/// </summary>
	public void onPauseVungle()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Inside pause Vungle");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("onVunglePause");
					Debug.Log ("Post pause Vungle");
					
				}
				
			}
		}
	}
	public void onResumeVungle()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Inside resume Vungle");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("onVungleResume");
					Debug.Log ("Post resume Vungle");
					
				}
				
			}
		}
	}
	public static void onShowVungleAd()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Inside show Vungle Ad");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("showVungleAdvert");
					Debug.Log ("Post show Vungle Ad");
					
				}
				
			}
		}
	}
	/// <summary>
	/// Starts an incentivised ad tagged with the saved user id. Unless the ad came from the repair
	/// button, adFuel marks it as a fuel reward for watchedVungleAd.
	/// </summary>
	public static void onShowVungleAdIncentivize()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
			{
				Debug.Log ("Inside show Vungle Ad Incentivized");
				using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
				{
					_plugin.Call("showVungleIncentivisedAdvert",string.Empty+PlayerPrefs.GetInt("IdS"));
					if(!respawnWatchAdClicked)
					{
                        adFuel = 1;
					}
					Debug.Log ("Post show Vungle Ad Incentivized");
					
				}
				
			}
		}
	}
	public void vungleSDKWillCloseAdEvent()
	{
		Debug.Log ("AdClosed");
		//Called after an ad is destroyed but before control is returned to the developer.
	}
	//Called after a video ad view has finished but before control is returned to the developer. Parameters are how many seconds the user watched total and the length of the entire ad itself.
	void onVideoViewEvent (double watched, double totlength)
	{
		Debug.Log("onVideoViewEvent. watched: " + watched + ", length: " + totlength);
		
		// Fraction of the ad watched; for example, 27 s of a 30 s ad gives 0.9. watchedVungleAd
		// receives it as text and parses it back.
		double val = watched / totlength;
		watchedVungleAd(val.ToString());
	}
	/// <summary>
	/// Applies the ad reward from the watched fraction. A fuel ad (adFuel 1) adds one unit and
	/// closes the panels when at least 80% was watched. Otherwise a repair ad sets
	/// respawnInAppStatus to 1 above 80% and to 2 below that; for example, 0.9 gives 1 and 0.5
	/// gives 2. Text that does not parse counts as 0.
	/// </summary>
	public void watchedVungleAd(string adVal)
	{
		Debug.Log("RESPAWN: watchedVungleAd, at start, adFuel:  "+adVal);
		double	tmpAdVal=0;
		double.TryParse(adVal,out tmpAdVal);
		Debug.Log("WatchedVungleAd"+tmpAdVal);
		if(adFuel==1)
		{
			adFuel=0;
			if(tmpAdVal>=0.8f)
			{
				fuelCount=fuelCount+1;
				PlayerPrefs.SetInt("TotalFuel",fuelCount);
				notenoughfuelStatus=false;
				showFuelPanelStatus=false;
				showMinusButton=false;
				showPurchaseScreenStatus=false;
			}
		}else if(respawnWatchAdClicked)
		{
			respawnWatchAdClicked=false;
            if (tmpAdVal > 0.8f)
            {
                respawnInAppStatus = 1;
            }
			else {
                respawnInAppStatus = 2;
			}
		}
	}

	#region Admob
	/// <summary>
	/// Loads an interstitial on Android; checkAdmobAdAvailable reports when it is ready, and
	/// displayAdmobAd shows it.
	/// </summary>
	public void initializeAdmob()
	{
		if (Application.platform == RuntimePlatform.Android){
			AdMobAndroid.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}
	}
	public static void	displayAdmobAd()
	{
		if (Application.platform == RuntimePlatform.Android){
			
			AdMobAndroid.displayInterstital ();
		}
	}
	public	static  bool checkAdmobAdAvailable()
	{
		return AdMobAndroid.isInterstitalReady ();
	}
	#endregion

    /// <summary>
    /// Schedules a native reminder with the given text and a delay in minutes. It returns false in
    /// every case, and its callers here call it only inside an Android check.
    /// </summary>
    public static   bool    startNotificationAlarm(string txt,int mins)
    {
        bool    flag=false;
        
        using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
        {
            using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject>("instance"))
            {
                _plugin.Call("startNotificationAlarm",txt,mins);
                Debug.Log ("Post start Notification Ad");
                
            }
            
        }

        return flag;
    }

}
