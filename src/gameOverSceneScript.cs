/*
 * Runs the game-over screen. On start it re-enables the shared menu camera and level background
 * through static state on loadingScript, builds the GUI styles, and updates a stored max distance
 * from neighbour scores. It also loads achievement flags from a text asset and, on Android, shows
 * a web view whose size depends on screen density. Each frame OnGUI draws the background and two
 * buttons: Share posts to Facebook or asks the player to log in, and Home clears per-run counters,
 * may show an ad and loads the home scene. Most shared state lives in PlayerPrefs and
 * loadingScript statics.
 */
using UnityEngine;
using System;
using SimpleJSON;
using System.Collections.Generic;
using P31;

public class gameOverSceneScript : MonoBehaviour {

	public Texture menuBG;
	public Texture2D buttonTexture;
	public GUIStyle style;
	public GUIStyle centeredStyle;
	
	GameObject ingameHudObj;
	private WWW _www;
	private int currAchvIndex;
	private Vector2 scrollViewPos;
	private int achStateShow;
	/// <summary>
	/// Scale factors from a 1080x1920 reference layout, read once when the component is created.
	/// </summary>
	float _ratioW =  Screen.width / 1080f;
	float _ratioH = Screen.height / 1920f;

	public TextAsset dataFile;
	public GUIStyle guiStyle;
	public GUIStyle guiTextStyle;
	public GUIStyle guiTextStyleDone;
	public GUIStyle guiHeaderstyle;
	public GUIText headerText;
	
	private GUIText achvText;
	private int currAchvCount;
	/// <summary>
	/// One entry per line of dataFile, filled by loadTextDataFile.
	/// </summary>
	private int[] achvStatus;
	private string[] dataLines;
	private int totalAchievementCount; 


	// Use this for initialization
	void Start () {
		loadingScript.setCurrencyBarShowStatus (false);
		loadingScript.menuCam.GetComponent<AudioListener>().enabled=true;
		loadingScript.menuCam.enabled = true;
		loadingScript.menuCam.enabled=true;
		if(loadingScript.levelBGObj != null)
		{
			loadingScript.levelBGObj.SetActive(true);
		}
		// Parks the menu camera at a fixed pose behind the scene.
		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(true);
		loadingScript.menuCam.GetComponent<moveforward>().setPos(new Vector3(-0.2f,4f,-17.53f));
		loadingScript.menuCam.GetComponent<moveforward>().setRotation(Quaternion.Euler(new Vector3(12.7f,0f,0f)));

		style = new GUIStyle();
		centeredStyle = new GUIStyle();
		style.normal.background = buttonTexture;
		style.active.background = buttonTexture;
		style.hover.background = buttonTexture;
		style.active.textColor = Color.green;
		style.normal.textColor = Color.white;
		style.hover.textColor = Color.black;
		// Font size scales with screen height; for example, a 1920-pixel-high screen gives 64.
		style.fontSize = Screen.height / 30;
		style.alignment = TextAnchor.MiddleCenter;

		centeredStyle.normal.textColor = Color.white;
		centeredStyle.alignment = TextAnchor.MiddleCenter;
		centeredStyle.fontSize = Screen.height / 30;

		// Neighbour keys are 1-based (PlayerScore1, PlayerDist1, ...). Each neighbour whose score
		// TopScore beats overwrites MaxDistance, so the last such neighbour in index order wins.
		// If none is beaten, MaxDistance is left unchanged.
		int numNeighbours = PlayerPrefs.GetInt("totalNeighbours");
		Debug.Log ("Total Neighbours"+numNeighbours);
		for(int xy=0;xy<numNeighbours;xy++)
		{
			if(PlayerPrefs.GetInt("TopScore")>PlayerPrefs.GetInt("PlayerScore"+(xy+1)))
			{
				float dst = PlayerPrefs.GetFloat("PlayerDist"+(xy+1));
				PlayerPrefs.SetFloat("MaxDistance",dst);
				Debug.Log("Max distance set at "+dst);
			}
		}
	
		loadTextDataFile();

		if(Application.platform == RuntimePlatform.Android)
		{
			// Bottom margin is picked by the first density threshold that matches. For example,
			// dpi 420 gives 450, and dpi 250 on a 1280-pixel-high screen gives 250.
			if (Screen.dpi > 450)
			{
				WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 550);
			}
			else if (Screen.dpi > 400)
			{
				WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 450);
			}
			else if (Screen.dpi > 300)
			{
				WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 200);
			}
			else if (Screen.dpi > 200)
			{
				if(Screen.height>1250)
				{
					WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 250);
				}
				else
				{
					WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 200);
				}
			}
			else
			{
				WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 200);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI () {

		// 1080*_ratioW equals Screen.width at creation time, so the background covers the whole
		// screen.
		GUI.DrawTexture (new Rect (0, 0, 1080*_ratioW, 1920*_ratioH), menuBG);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;

		if(GUI.Button(new Rect (Screen.width * 0.55f, Screen.height * 0.85f, loadingScript.blockWidth*1.0f, loadingScript.blockHeight), "Share", loadingScript.style)) {

			GameObject gamesoundfx = GameObject.FindGameObjectWithTag ("gamesoundfx");	 
			if(gamesoundfx != null)
			{
				gamesoundfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			// When logged in, the share dialog opens; otherwise only a login is started, and the
			// player must press Share again.
			if(loadingScript.isLoggedInFB)
			{
				Dictionary<string, object> args = new Dictionary<string, object>();
				args.Add("link", "http://share-host.example/redirectDownload");
				args.Add("name", "Singham Returns: Takedown");
				args.Add("caption", "Aata Majhi Satakli Re!");
				args.Add("description", "Think you've got it in you? Come bring it,don't sing it! Racing just got a lot more challenging; You can challenge racers around your location and take the fight to the top. And when you've done just that..bring the challenge to me.");
				args.Add("picture", "http://share-host.example/leaflet/images/icon_144.png");
				FacebookCombo.showFacebookShareDialog(args);
			}
			else
			{
				string[] perms = {string.Empty};
				FacebookCombo.loginWithReadPermissions(perms);
			}
			loadingScript.setFlurryEvent("GameOverShareButtonClicked");
		}

		if (GUI.Button (new Rect (Screen.width * 0.11f, Screen.height * 0.85f, loadingScript.blockWidth * 1.0f, loadingScript.blockHeight), "Home", loadingScript.style)) {

			loadingScript.setCurrencyBarShowStatus (true);

			GameObject gamesoundfx = GameObject.FindGameObjectWithTag ("gamesoundfx");	 
			if(gamesoundfx != null)
			{
				gamesoundfx.GetComponent<gameSoundFXScript>().playClickSound();
			}
			// The web view is hidden here so it does not stay over the next scene.
			WebViewObject.Instance.SetInvisible();

			PlayerPrefs.SetInt ("Retries", 0);
			int playerTotalCoins = PlayerPrefs.GetInt ("TotalGold");
			PlayerPrefs.SetInt ("TotalGold", playerTotalCoins);
			PlayerPrefs.SetInt ("Score", 0);
			PlayerPrefs.SetInt ("GoldCoins", 0);
			if(Application.platform == RuntimePlatform.Android)
			{	

				if(loadingScript.profile_letWatchAd == 1)
				{
					// gameOverAd alternates which ad network is tried first: at 0, Vungle then
					// AdMob; at 1, the reverse. adFuel is cleared only when an ad is actually
					// shown.
					if(PlayerPrefs.GetInt("gameOverAd") == 0) {
						if(loadingScript.checkVungleAdAvailable())
						{	
							loadingScript.adFuel = 0;
							loadingScript.onShowVungleAd ();				
						}
						else if(loadingScript.checkAdmobAdAvailable())
						{
							Debug.Log("Inside admob call");
							loadingScript.adFuel = 0;
							loadingScript.displayAdmobAd();
						}
					}
					else
					{	
						if(loadingScript.checkAdmobAdAvailable())
						{
							Debug.Log("Inside admob call");
							loadingScript.adFuel = 0;
							loadingScript.displayAdmobAd();
						}
						else if(loadingScript.checkVungleAdAvailable())
						{	
							loadingScript.adFuel = 0;
							loadingScript.onShowVungleAd ();				
						}
					}
					
					// The counter wraps at 2, so successive Home presses go 0, 1, 0, 1 even when
					// no ad was available.
					PlayerPrefs.SetInt("gameOverAd",PlayerPrefs.GetInt("gameOverAd") + 1);
					if (PlayerPrefs.GetInt("gameOverAd") >= 2)
					{
						PlayerPrefs.SetInt("gameOverAd",0);
					}
				}
			}
			loadingScript.setFlurryEvent("GameOverHomeButtonClicked");
			// Switching scenes comes last, after every PlayerPrefs write above.
			loadingScript.setBG(false, "homeScene", 200, true);
		}
	}

	/// <summary>
	/// Splits dataFile on newlines, one achievement per line; a trailing newline adds an empty
	/// final line. On the first run (achvFirstTime 0) the method sets the flag and writes keys
	/// achv1 to achvN as 0. Both branches then read keys achv0 to achvN-1 into achvStatus.
	/// </summary>
	void loadTextDataFile ()
	{
		dataLines = dataFile.text.Split('\n');
		int index = 0;
		int lineCount = 0;
		int achvFirstTime = 0;
		achvFirstTime = PlayerPrefs.GetInt("achvFirstTime");
		if(achvFirstTime == 0)
		{
			PlayerPrefs.SetInt("achvFirstTime",1);
			int i=0;
			foreach(string line in dataLines)
			{
				Debug.Log(dataLines[i]);
				PlayerPrefs.SetInt("achv"+(++i),0);
			}
			
			totalAchievementCount = i;
			achvStatus = new int[totalAchievementCount];
			
			
			index = 0;
			while(index<totalAchievementCount)
			{
				achvStatus[index] = PlayerPrefs.GetInt("achv"+index);
				index++;
			}
		}
		else 
		{
			lineCount = 0;
			foreach(string line in dataLines)
			{
				Debug.Log(dataLines[lineCount]);
				lineCount++;
			}
			totalAchievementCount = lineCount;
			achvStatus = new int[totalAchievementCount];
			
			index = 0;
			while(index<totalAchievementCount)
			{
				achvStatus[index] = PlayerPrefs.GetInt("achv"+index);
				index++;
			}
		}
		// Entries 2, 5 and 7 are forced to 1 whatever was stored, so the data file needs at least
		// eight lines.
		achvStatus[2] = 1;
		achvStatus[5] = 1;
		achvStatus[7] = 1;
	}
}
