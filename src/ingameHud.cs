using UnityEngine;

/// <summary>
/// The race HUD's state (tag "ingamehud"). The score is the distance the player's car has covered
/// since the race started. Pause and the tutorial steps keep the state they are given.
/// </summary>
public class ingameHud : MonoBehaviour {

	public bool pauseGameStatus;
	public int[] tutorialStatus = new int[10];
	private float startZ;
	private GameObject playerCarRef;
	private int feedbackPatternNumber;
	private string pinName;
	private int pinScore;
	private int pinTextureId;
	private int pinFeedbackCount;

	void Start () {
		playerCarRef = GameObject.FindGameObjectWithTag("Player");
		startZ = playerCarRef.transform.position.z;
	}

	public int getGameScore()
	{
		if(playerCarRef == null)
		{
			return 0;
		}
		return Mathf.FloorToInt(playerCarRef.transform.position.z - startZ);
	}

	public bool getPauseGameStatus()
	{
		return pauseGameStatus;
	}

	public int getTutorialStatusFor(int _index)
	{
		return tutorialStatus[_index];
	}

	public void setFeedbackPatternNumber(int _num)
	{
		feedbackPatternNumber = _num;
	}

	public void triggerPins(string _name, int _score, int _textureId)
	{
		pinName = _name;
		pinScore = _score;
		pinTextureId = _textureId;
	}

	public void triggerPinFeedback()
	{
		pinFeedbackCount++;
		Debug.Log("Passed " + pinName + " (" + pinScore + ")");
	}
}
