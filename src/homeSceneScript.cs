/*
 * Runs the home menu scene with Unity's immediate-mode GUI. On the first launch it shows a
 * tap-through story cutscene. After that it shows a menu whose PLAY button slides in from the
 * left, plus icon buttons that switch scenes, an optional recommendation panel, a one-time top-bar
 * tutorial and a welcome banner. Start reads saved prefs and resets the shared menu camera. Update
 * handles taps and Escape. OnGUI draws the screen and also advances the slide and banner
 * animations, so their speed depends on how often OnGUI is called. Most shared state is held in
 * static fields on loadingScript, which this script both reads and sets.
 */
using System;
using UnityEngine;

public class homeSceneScript : MonoBehaviour
{
    /// <summary>
    /// Horizontal x of the PLAY button. Start moves it off-screen to -Screen.width, and OnGUI eases
    /// it toward its resting or exit target on every call.
    /// </summary>
    private float buttonPos_play = 300.0f;
    private float buttonPos_store = 300.0f;
    public GUIStyle storyTextStyle;
    public Texture storyBG,storyConstable,greyPatch,tutorial_topbar;
    public Texture menuBG, achIcon, settIcon, aboutIcon, playIcon,infoIcon,logIcon, notif_alert;
    public GUIStyle style;
    public GUIStyle buttonStyle;
    private Camera cam;
    public Texture leaderBoardTexture, crossIcon;
    public Texture2D recommendationPanel, recommendationPanelText;
    /// <summary>
    /// Base y of the welcome banner, set in Start to Screen.height + 200. The banner is drawn at
    /// welcomePopup - popupCounter, so a counter of 0 puts it below the screen.
    /// </summary>
    private int welcomePopup;
    /// <summary>
    /// Current rise of the welcome banner. It moves by 1 per OnGUI call and runs between 0 and 350.
    /// </summary>
    private int popupCounter;
    /// <summary>
    /// Welcome banner state: 0 is rising or holding, 1 is falling, 2 is finished. The Facebook
    /// logout path resets it to 0.
    /// </summary>
    private int popDown;
    /// <summary>
    /// Time.time at which the banner reached its full rise. A value of 0 means the hold timer has
    /// not started yet.
    /// </summary>
    private float popupTime;
    private bool fbSelected;
    private bool twitterSelected;
    private bool doOnce;
    /// <summary>
    /// True while the top-bar tutorial is shown. While it is true, OnGUI draws nothing and Update
    /// waits for a tap to dismiss it.
    /// </summary>
    private bool showTut_topbar;
    /// <summary>
    /// Loaded from the "tutorialStatus_topbar" pref, which is 0 when never saved. 0 means not yet
    /// shown, 1 means showing now, -1 means done.
    /// </summary>
    private int tutorialStatus_topbar;
    /// <summary>
    /// True while the story cutscene runs. It is mirrored into loadingScript.storyModeStatus so
    /// other scripts can see it.
    /// </summary>
    private bool storyStatus;
    /// <summary>
    /// Scale factors against a 1080x1920 reference, taken from the screen size when the component
    /// is created. As a result, 1080 * _ratioW gives back that screen width.
    /// </summary>
    private float _ratioW = Screen.width / 1080.0f;
    private float _ratioH = Screen.height / 1920.0f;
    private bool buttonPress_play, buttonPress_store;
    private float tutTimer;
    private bool mouseUpStatus;
    /// <summary>
    /// Current story slide, 0 to 4. It becomes 5 when the story ends.
    /// </summary>
    private int storyIndex;

    void Start()
    {
        // The pref reads 0 when it was never saved, so only an earlier finished story (saved as 1)
        // skips the cutscene.
        int storyMode = PlayerPrefs.GetInt("STORYMODE");
        if(storyMode == 1)
        {
            storyStatus = false;
        }else
        {
            storyStatus = true;
        }
        loadingScript.storyModeStatus = storyStatus;

        storyIndex = 0;
        // Both button positions start one full screen width to the left, so the first OnGUI calls
        // show them sliding in.
        buttonPos_play = -Screen.width;
        buttonPos_store = -Screen.width;
        loadingScript.menuCam.enabled = true;
        loadingScript.menuCam.GetComponent<AudioListener>().enabled = true;
        if (loadingScript.levelBGObj != null)
            loadingScript.levelBGObj.SetActive(true);
        // Puts the shared menu camera back into a fixed moving pose through its moveforward
        // component, whatever scene ran before.
        loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(true);
        loadingScript.menuCam.GetComponent<moveforward>().setPos(new Vector3(-0.2f, 4.0f, -17.53f));
        loadingScript.menuCam.GetComponent<moveforward>().setRotation(Quaternion.Euler(new Vector3(12.7f, 0, 0)));

        welcomePopup = Screen.height + 200;
        doOnce = false;
        

        // The style is replaced here and only gets its font afterwards, so adjustFontSizes must
        // run after this line.
        style = new GUIStyle();

        buttonStyle = new GUIStyle();
        buttonStyle.normal.background = recommendationPanelText;
        buttonStyle.active.background = recommendationPanelText;
        buttonStyle.hover.background = recommendationPanelText;
        buttonStyle.normal.textColor = Color.white;
        buttonStyle.alignment = TextAnchor.MiddleCenter;
        buttonStyle.wordWrap = true;

        // Turns on the multiplier and loot bonus overlays for the menu. OnGUI hides the multiplier
        // again once PLAY starts the exit slide.
        GameObject multiplierObj = GameObject.FindGameObjectWithTag("multiplierObj");
        if (multiplierObj != null)
        {
            multiplierObj.GetComponent<multiplierScript>().setShowMultiplierStatus(true);
            multiplierObj.GetComponent<multiplierScript>().setShowLootBonusStatus(true);
        }

        tutorialStatus_topbar = PlayerPrefs.GetInt("tutorialStatus_topbar");
        // Runs last in Start because it writes into the freshly created style.
        adjustFontSizes();

    }
    void Awake()
    {
        // Awake runs before Start. The panel is flagged only when the check passes and a
        // recommendation texture is marked as loaded (recommendationLoaded == 1).
        if (loadingScript.checkForRecommendation() && loadingScript.recommendationLoaded == 1)
        {
            loadingScript.showRecommendation = true;
        }
    }
    void adjustFontSizes()
    {
        // Screens narrower than 640 keep the default fonts. For example, width 720 gives a menu
        // size of 35 and a story size of 20, and width 1080 gives 45 and 40.
        if (Screen.width >= 640)
        {
            Font font = (Font)Resources.Load("KOMIKAX_ 45");
            int fontSize = 45;
            if (Screen.width < 1080) { fontSize = 35; }
            else { fontSize = 45; }
            // If the font resource is missing, neither style is changed and only a log line is
            // written.
            if (font != null)
            {
                Debug.Log("Multiplier - BIG SCREEN: Adjust font size to 45");
                style.font = font;
                style.fontSize = fontSize;
                storyTextStyle.font = font;
                if (Screen.width < 1080) { storyTextStyle.fontSize = 20; }
                else { storyTextStyle.fontSize = 40; }
            }
            else
            {
                Debug.Log("BIG SCREEN font not loaded");
            }
        }
    }

    void Update()
    {
        // During the story, taps only advance the slides. The tutorial and Escape handling below
        // are skipped.
        if(storyStatus)
        {
            updateStoryMode();
            return;
        }

        if(showTut_topbar)
        {
            // Any mouse or touch release dismisses the tutorial. The -1 status keeps OnGUI from
            // showing it again in this scene instance.
            if(Input.GetMouseButtonUp(0))
            {
                tutTimer = 0.0f;
                showTut_topbar = false;
                tutorialStatus_topbar = -1;
                multiplierScript.setGreyPatchStatus(false);
            }else
            {
                tutTimer += Time.deltaTime;
            }
        }


        // Escape asks for the exit prompt only when no purchase screen is open.
        if (Input.GetKeyDown(KeyCode.Escape) && loadingScript.getPurchaseScreenStatus() == false)
        {
            loadingScript.showExit = true;
        }
      
    }
    private void showStoryMode()
    {
        // Despite its name, posY1 is derived from the width and used as the label's x offset, 10%
        // in from the left.
        float posY1 = Screen.width * 0.1f;
        float posY2 = Screen.height * 0.05f;
        // Side of the square constable image, a quarter of the screen width. The image is drawn at
        // 70% across and 20% down.
        float sizeHeight = Screen.width * 0.25f;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), storyBG);
        if (storyIndex == 0)
        {
            GUI.Label(new Rect(posY1, posY2, Screen.width * 0.8f, Screen.height * 0.3f), "Sir we have Intel on 6 vehicles carrying illegal weapons, stash of black money and forged voting machines making their way to Mumbai city.", storyTextStyle);
            GUI.DrawTexture(new Rect(Screen.width * 0.70f,Screen.height * 0.20f,sizeHeight,sizeHeight),storyConstable);
        }
        if (storyIndex == 1)
        {
            GUI.Label(new Rect(posY1, posY2, Screen.width * 0.8f, Screen.height * 0.3f), "Kuttooh ka jhund kitna bhi bada ho ... uske liye ek sher hi kaafi hota hai", storyTextStyle);
        }
        if (storyIndex == 2)
        {
            GUI.Label(new Rect(posY1, posY2, Screen.width * 0.8f, Screen.height * 0.3f), "Kya baat hai Sir, Intel suggests that vehicles are armored mini trucks. Should I call for aerial support or setup road blocks? Let us take them by surprise!", storyTextStyle);
            GUI.DrawTexture(new Rect(Screen.width * 0.70f, Screen.height * 0.20f, sizeHeight, sizeHeight), storyConstable);
        }
        if (storyIndex == 3)
        {
            GUI.Label(new Rect(posY1, posY2, Screen.width * 0.8f, Screen.height * 0.3f), "Meri zarooratein kam hai, is liye mere zameer mein dum hai. I'll take them down by myself.", storyTextStyle);
        }
        if (storyIndex == 4)
        {
            GUI.Label(new Rect(posY1, posY2, Screen.width * 0.8f, Screen.height * 0.3f), "Jisme hai dum ... to fakht Bajirao Singham", storyTextStyle);
        }

    }
    private void updateStoryMode() 
    {
        if(Input.GetMouseButtonUp(0))
        {
            // The tap on the last slide (4) ends the story and saves STORYMODE = 1, so later
            // launches skip it. Any other tap advances one slide.
            if(storyIndex >= 4)
            {
                storyIndex = 5;
                storyStatus = false;
                loadingScript.storyModeStatus = storyStatus;
                PlayerPrefs.SetInt("STORYMODE", 1);
            }
            else
            {
                storyIndex++;
            }
            // Works on the index after the tap. Moving to slides 1, 3 and 4 lowers the music to
            // 0.25 and plays that slide's cutscene sound. Moving to slide 2, or leaving at 5,
            // restores full volume.
            if(storyIndex == 3)
            {
                //Lowering music so that dialog can be heard
                GameObject music  =  GameObject.FindGameObjectWithTag("gamemusic");
                if (music != null)
                {
                    music.GetComponent<gameMusicScript>().setVolume(0.25f);
                }
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playCutscene2Sound();
                }
            }
            else if(storyIndex == 1)
            {
                //Lowering music so that dialog can be heard
                GameObject music = GameObject.FindGameObjectWithTag("gamemusic");
                if (music != null)
                {
                    music.GetComponent<gameMusicScript>().setVolume(0.25f);
                }
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playCutscene1Sound();
                }

            }
            else if (storyIndex == 4)
            {
                //Lowering music so that dialog can be heard
                GameObject music = GameObject.FindGameObjectWithTag("gamemusic");
                if (music != null)
                {
                    music.GetComponent<gameMusicScript>().setVolume(0.25f);
                }
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playCutscene3Sound();
                }

            }
            else
            {
                GameObject music = GameObject.FindGameObjectWithTag("gamemusic");
                if (music != null)
                {
                    music.GetComponent<gameMusicScript>().setVolume(1.0f);
                }
            }

        }
    }
    void OnGUI()
    {
        if(storyStatus)
        {
            showStoryMode();
            return;
        }

        // While the tutorial is shown, this script draws nothing. The grey patch is requested from
        // multiplierScript further down.
        if (showTut_topbar)
        {
            return;
        }

        // Uses up one OnGUI call: the flag is cleared and nothing is drawn, so the tap that set it
        // does not also press a menu button.
        if (loadingScript.taptocontinueStatus)
        {
            loadingScript.taptocontinueStatus = false;
            return;
        }
        GUI.DrawTexture(new Rect(0, 0, 1080 * _ratioW, 1920 * _ratioH), menuBG);
        // Set on press and never cleared in this script.
        if (Input.GetMouseButtonDown(0))
        {
            mouseUpStatus = true;
        }
        // While the recommendation panel is up, it replaces the whole menu, including the button
        // animation updates below.
        if (loadingScript.showRecommendation && !loadingScript.title)
        {
            style.normal.background = loadingScript.recommendationTexture;
            style.active.background = loadingScript.recommendationTexture;
            style.hover.background = loadingScript.recommendationTexture;
            // An invisible full-panel button whose background is the recommendation image. It
            // spans x = W/8 to 7W/8 and y = H/6 to 11H/12, using integer division on the screen
            // size.
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 6, Screen.width / 2 + Screen.width / 4, Screen.height / 2 + Screen.height / 4), string.Empty, style))
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                loadingScript.setFlurryEvent("RecommendationClicked");
                loadingScript.showRecommendation = false;
                loadingScript.recommendationLoaded = 0;
                // The texture is destroyed and the loaded flag cleared, so the panel cannot show
                // again until a new one is loaded.
                Destroy(loadingScript.recommendationTexture);
                Application.OpenURL(PlayerPrefs.GetString("LastAdURL"));
                // Stores the current time as a DateTime binary string under "LastAdTime". The
                // cancel path below does the same.
                PlayerPrefs.SetString("LastAdTime", DateTime.Now.ToBinary().ToString());
            }
            // Drawn after the button so the frame appears over the image.
            GUI.DrawTexture(new Rect(Screen.width / 8, Screen.height / 6, Screen.width / 2 + Screen.width / 4, Screen.height / 2 + Screen.height / 4), recommendationPanel);

            // The button's return value is ignored, so this works as a styled title label.
            GUI.Button(new Rect(Screen.width / 8 + Screen.width / 10, Screen.height / 6 - Screen.height / 20, Screen.width / 2, Screen.width / 10), "Games we like", buttonStyle);

            // Close button at the panel's top-right corner. For W = 1080, x = 135 + 540 + 270 -
            // 43.2 = 901.8.
            if (GUI.Button(new Rect(Screen.width / 8 + Screen.width / 2 + Screen.width / 4 - Screen.width * 0.04f, Screen.height / 6 - Screen.height * 0.05f, Screen.width * 0.1f, Screen.height * 0.1f), crossIcon, loadingScript.styleWithoutText))
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                Debug.Log("Clicked cross");
                loadingScript.setFlurryEvent("RecommendationCancelled");
                loadingScript.showRecommendation = false;
                Destroy(loadingScript.recommendationTexture);
                loadingScript.recommendationLoaded = 0;
                PlayerPrefs.SetString("LastAdTime", System.DateTime.Now.ToBinary().ToString());
            }
         
        }
        else
        {
            // GUI.Button is evaluated first, so the icon is always drawn. Clicks are ignored while
            // the recommendation or exit prompt is showing.
            if (GUI.Button(new Rect(loadingScript.centeredWidth + loadingScript.blockHeight * 3, loadingScript.blockHeight * 2.0f, loadingScript.blockWidth / 2, loadingScript.blockHeight / 2), infoIcon, loadingScript.centeredStyle) && !loadingScript.showRecommendation && !loadingScript.showExit)
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                Application.OpenURL("http://www.rooshinteractive.com");
            }

            if (GUI.Button(new Rect(buttonPos_play, Screen.height / 1.75f - loadingScript.blockHeight, loadingScript.blockWidth * 1.4f, loadingScript.blockHeight * 1.2f), "PLAY", loadingScript.style)&& !loadingScript.showRecommendation && !loadingScript.showExit)
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                // Restarts the menu music when the flag is 1, then clears the flag.
                if(loadingScript.playMusicAfterPause == 1)
                {
                    GameObject gameMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
                    if (gameMusicObj != null)
                    {
                        gameMusicObj.GetComponent<gameMusicScript>().playMenuMusic();
                    }
                    loadingScript.playMusicAfterPause = 0;
                }

                // While a purchase screen is open, a click only plays sounds. Otherwise
                // buttonPress_play starts the exit slide handled below.
                if (loadingScript.getPurchaseScreenStatus() == false)
                {
                    loadingScript.location = true;
                    loadingScript.fb = false;

                    loadingScript.setFlurryEvent("FirstMenuPlayButtonClick");
                    buttonPress_play = true;
                }
            }

            // The transition sound plays only on OnGUI calls where the eased position lands inside
            // these narrow bands, at 0 to 1% and 80 to 81% of the width.
            if(buttonPos_play >= Screen.width * 0.0f && buttonPos_play <= Screen.width * 0.01f)
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playTransitionSound();
                }
            }

            if(buttonPos_play >= Screen.width * 0.8f && buttonPos_play <= Screen.width * 0.81f)
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playTransitionSound();
                }
            }



            // The first time the sliding button reaches near its resting x, the tutorial starts.
            // The pref is saved as -1 right away, so it never shows again on later launches.
            if (buttonPos_play >= loadingScript.centeredWidth - loadingScript.blockWidth / 3.8f && tutorialStatus_topbar == 0)
            {
                tutorialStatus_topbar = 1;
                PlayerPrefs.SetInt("tutorialStatus_topbar",-1);
                showTut_topbar = true;
            } 

            if(buttonPress_play)
            {
                GameObject multiplierObj = GameObject.FindGameObjectWithTag("multiplierObj");
                if (multiplierObj != null)
                {
                    multiplierObj.GetComponent<multiplierScript>().setShowMultiplierStatus(false);
                }

                // Exponential easing: each call covers 0.95 * deltaTime * 2 of the remaining gap
                // to 3W. With deltaTime 0.016 that is about 3% per call.
                buttonPos_play += ((Screen.width * 3f - buttonPos_play) * ((0.95f) * Time.deltaTime * 2.0f));
                buttonPos_store += ((Screen.width * 3f - buttonPos_store) * ((0.95f) * Time.deltaTime * 1.5f));
                // Threshold 2.8W is reached well before the 3W target, which the easing only
                // approaches and never fully reaches. This is where retries are reset and the next
                // scene is picked from the offline state.
                if (buttonPos_play >= Screen.width * 2.8f)
                {
                    PlayerPrefs.SetInt("Retries", 0);
                    buttonPress_play = false;
                    if (loadingScript.isOffline)
                    {
                        loadingScript.setBG(false, "upgradesScene", 200, true);
                    }
                    else
                    {
                        loadingScript.setBG(false, "challengeScene", 200, true);
                    }
                }
            }
            else
            {
                // Resting target is centeredWidth - blockWidth/4. With factor 3, each call closes
                // about 4.6% of the remaining gap at deltaTime 0.016.
                buttonPos_play += ((loadingScript.centeredWidth - loadingScript.blockWidth / 4f - buttonPos_play) * ((0.95f) * Time.deltaTime * 3.0f));
            }
            // Applied on every call, including during the exit slide, where it follows the 3W step
            // above in the same call.
            buttonPos_store += ((loadingScript.centeredWidth - loadingScript.blockWidth / 4f - buttonPos_store) * ((0.95f) * Time.deltaTime * 2.0f));

            if (GUI.Button(new Rect(loadingScript.centeredWidth - loadingScript.blockHeight * 1.6f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth / 2, loadingScript.blockHeight), logIcon, loadingScript.centeredStyle))
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                // Each online-only button shows the offline message instead when
                // loadingScript.isOffline is true.
                if (loadingScript.isOffline == true)
                {
                    loadingScript.showOfflineMsg = true;
                }
                else
                {
                    // Clears the notification flag, so the badge below stops drawing on later
                    // calls.
                    loadingScript.notifications_alert = 0;
                    loadingScript.setBG(false, "challengeLogScene", 200, true);
                }
            }

            // Drawn after the log button so the badge sits over its upper part.
            if (loadingScript.notifications_alert == 1)
            {
                GUI.DrawTexture(new Rect(loadingScript.centeredWidth - loadingScript.blockHeight * 0.6f, Screen.height - loadingScript.blockHeight * 2.7f, loadingScript.blockWidth / 6, loadingScript.blockWidth / 6), notif_alert);
            }
            if (GUI.Button(new Rect(loadingScript.centeredWidth + loadingScript.blockHeight * 2.75f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth / 2, loadingScript.blockHeight), aboutIcon, loadingScript.centeredStyle))
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                if (loadingScript.isOffline == true)
                {
                    loadingScript.showOfflineMsg = true;
                }
                else
                {
                    // doOnce is cleared only in Start, so repeated clicks start the profile load
                    // at most once per scene instance.
                    if (doOnce == false)
                    {
                        doOnce = true;
                        // Only Android and iPhone builds prepare the map before the profile scene
                        // loads.
                        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            loadingScript.setupMap("profileScene");
                        }
                        loadingScript.loadingText = "Checking your borders...";
                        loadingScript.setBG(true, "profileScene", 500, false);
                    }
                }
            }
            if (GUI.Button(new Rect(loadingScript.centeredWidth - loadingScript.blockHeight * 0.2f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth / 2, loadingScript.blockHeight), loadingScript.fbIcon, loadingScript.centeredStyle))
            {
                GameObject soundfx = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (soundfx != null)
                {
                    soundfx.GetComponent<gameSoundFXScript>().playClickSound();
                }
                if (loadingScript.isOffline == true)
                {
                    loadingScript.showOfflineMsg = true;
                }
                else
                {
                    // Logged out: request login with read permissions. Logged in: log out and
                    // reset the banner state, the icon and the friend count.
                    if (loadingScript.isLoggedInFB == false)
                    {
                        string[] localPermission = { "basic_info", "email" };
                        FacebookCombo.loginWithReadPermissions(localPermission);
                    }
                    else
                    {
                        // Resetting the banner lets it rise again after the next login.
                        popDown = 0; popupTime = 0.0f; popupCounter = 0;
                        loadingScript.fbIcon = Resources.Load("fbicon", typeof(Texture2D)) as Texture2D;
                        loadingScript.isLoggedInFB = false;
                        PlayerPrefs.SetInt("totalFriends", 0);
                        FacebookCombo.logout();
                    }
                }
            }
          
            //STATISTICS
            if (GUI.Button(new Rect(loadingScript.centeredWidth + loadingScript.blockHeight * 1.4f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth / 2, loadingScript.blockHeight), leaderBoardTexture, loadingScript.centeredStyle))
            {

                if (loadingScript.isOffline == true)
                {
                    loadingScript.showOfflineMsg = true;
                }
                else
                {
                    loadingScript.loadingText = "Generating Random Ranks...";
                    loadingScript.setBG(true, "leaderBoardScene",500,false);
                }
            }
            // Set in the same call as the tutorial trigger above, so the grey patch appears as the
            // tutorial starts. Update turns it off on dismissal.
            if (showTut_topbar)
            {
                multiplierScript.setGreyPatchStatus(true);
            }
            //WELCOME USER
            if (loadingScript.isLoggedInFB && loadingScript.loadingCounter >= loadingScript.maxLoadingCounter)
            {
                if (popDown == 0)
                {
                    // The rise waits until a profile name is known, then climbs 1 per call up to
                    // 350. For Screen.height = 1920, this ends with the box top at 2120 - 350 =
                    // 1770.
                    if (popupCounter < 350 && !loadingScript.profile_name.Equals(string.Empty)) { popupCounter++; }
                    else if (popupCounter >= 350)
                    {
                        // The first call at full rise records the time. The banner then holds for
                        // more than 10 seconds before switching to falling.
                        if (popDown == 0 && popupTime == 0.0f)
                        {
                            popupTime = Time.time;
                        }
                        else if (Time.time - popupTime > 10.0f)
                        {
                            popDown = 1; popupTime = 0.0f;
                        }
                    }
                }
                else if (popDown == 1)
                {
                    // Falls back 1 per call. Once it reaches 0, state 2 keeps it off-screen, since
                    // it is still drawn at Screen.height + 200.
                    if (popupCounter > 0) { popupCounter--; }
                    else { popDown = 2; }
                }
                GUI.Box(new Rect(0, welcomePopup - popupCounter, Screen.width, 100), "Welcome " + loadingScript.profile_name, loadingScript.centeredStyle);
            }


        }

    }
}
