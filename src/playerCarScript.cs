using UnityEngine;

/// <summary>
/// The player's car in a race (tag "Player"). It drives forward every frame at the speed the race
/// button stored for the chosen car, and spends one fuel when the race starts. The mode flags
/// keep the state they are given.
/// </summary>
public class playerCarScript : MonoBehaviour {

	// Seconds of frenzy for each frenzy-time upgrade level, as the upgrades screen's table.
	private static int[] frenzy_prop_time = {10, 14, 20, 30, 40, 50};
	private float speed;
	private float frenzyModeTotalTime;
	public bool frenzyModeStatus;
	public bool frenzyBufferTimeStatus;
	public int frenzyModeCount;
	public float frenzyModeTimeElapsed;
	public bool buildUpModeStatus;
	public bool rampInProgressStatus;
	public bool gameOverStatus;
	public bool waitForResumeStatus;

	void Start () {
		// CarNum is 0-based and the stored car values 1-based: car 0 reads Car1PROPVAL1.
		int carNum = PlayerPrefs.GetInt("CarNum");
		speed = PlayerPrefs.GetInt("Car" + (carNum + 1) + "PROPVAL1");
		frenzyModeTotalTime = frenzy_prop_time[Mathf.RoundToInt(Mathf.Clamp(PlayerPrefs.GetInt("Upgrade2"), 0, 5))];
		loadingScript.triggerFBForFuel();
		Debug.Log("Race started: car " + carNum + " speed " + speed + " frenzy time " + frenzyModeTotalTime);
	}

	void Update () {
		if(!gameOverStatus && !waitForResumeStatus)
		{
			transform.position = transform.position + new Vector3(0.0f, 0.0f, speed * Time.deltaTime);
		}
	}

	public Vector3 getPlayerCarPos() { return transform.position; }
	public float getPlayerCarSpeed() { return speed; }
	public float getPlayerCarTotalSpeed() { return speed; }
	public bool getFrenzyModeStatus() { return frenzyModeStatus; }
	public bool getFrenzyBufferTimeStatus() { return frenzyBufferTimeStatus; }
	public int getFrenzyModeCount() { return frenzyModeCount; }
	public float getFrenzyModeTimeElapsed() { return frenzyModeTimeElapsed; }
	public float getFrenzyModeTotalTime() { return frenzyModeTotalTime; }
	public bool getBuildUpModeStatus() { return buildUpModeStatus; }
	public bool getRampInProgressStatus() { return rampInProgressStatus; }
	public bool getGameOverStatus() { return gameOverStatus; }
	public bool getWaitForResumeStatus() { return waitForResumeStatus; }
}
