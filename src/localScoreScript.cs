using UnityEngine;

/// <summary>
/// The pin that shows a rival's score on the road (tag "localScoreMod"). It sits where it is put.
/// </summary>
public class localScoreScript : MonoBehaviour {

	private int score;
	private string playerName;

	public void setLocalScorePosition(Vector3 _pos, int _score, string _name)
	{
		transform.position = _pos;
		score = _score;
		playerName = _name;
	}
}
