using UnityEngine;

/// <summary>
/// On the menu object tagged "multiplierObj". Shows the XP multiplier and the loot bonus in
/// the menus, and the grey patch with the top-bar tutorial over the home screen while that
/// tutorial shows.
/// </summary>
public class multiplierScript : MonoBehaviour {

	public Texture greyPatch;
	public Texture tutorial_topbar;
	public GUIStyle multiplierStyle;
	private bool showMultiplierStatus;
	private bool showLootBonusStatus;
	private static bool greyPatchStatus;
	private static int multiplier = 1;

	void Awake()
	{
		// Kept across scenes, so the home screen's tutorial can raise the grey patch.
		DontDestroyOnLoad(this);
	}

	public void setShowMultiplierStatus(bool _status)
	{
		showMultiplierStatus = _status;
	}

	public void setShowLootBonusStatus(bool _status)
	{
		showLootBonusStatus = _status;
	}

	public static void setGreyPatchStatus(bool _status)
	{
		greyPatchStatus = _status;
	}

	/// <summary>
	/// The stored multiplier is at least 1; a missing key reads as 0 and is stored as 1.
	/// </summary>
	public static void checkMultiplierValues()
	{
		multiplier = PlayerPrefs.GetInt("Multiplier");
		if(multiplier < 1)
		{
			multiplier = 1;
		}
		PlayerPrefs.SetInt("Multiplier", multiplier);
	}

	void OnGUI () {
		if(greyPatchStatus)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), greyPatch);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.3f), tutorial_topbar);
		}
		if(showMultiplierStatus)
		{
			GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.08f, Screen.width * 0.3f, Screen.height * 0.05f), "XP x" + multiplier, multiplierStyle);
		}
		if(showLootBonusStatus)
		{
			GUI.Label(new Rect(Screen.width * 0.65f, Screen.height * 0.08f, Screen.width * 0.3f, Screen.height * 0.05f), "Loot " + PlayerPrefs.GetInt("Loot"), multiplierStyle);
		}
	}
}
