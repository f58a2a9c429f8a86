using UnityEngine;

/// <summary>
/// One car of the spawner's pool. Reset places it: active, position, speed, speed after a change,
/// move status, stationary, lane change, lane number and lane change speed. A moving car that is
/// not stationary drives forward at its speed.
/// </summary>
public class obstacleCarObjects : MonoBehaviour {

	private bool activeStatus;
	private float carSpeed;
	private float currSpeed;
	private float postChangeSpeed;
	private bool moveStatus;
	private bool stationary;
	private bool laneChangeStatus;
	private int laneNumber;
	private float laneChangeSpeed;
	private Vector3 bossCarPos;

	public void init(Vector3 _pos, int _laneNumber)
	{
		transform.position = _pos;
		laneNumber = _laneNumber;
	}

	public void Reset(bool _active, Vector3 _pos, float _carSpeed, float _postChangeSpeed, bool _moveStatus, bool _stationary, bool _laneChange, int _laneNumber, float _laneChangeSpeed)
	{
		activeStatus = _active;
		transform.position = _pos;
		carSpeed = _carSpeed;
		currSpeed = _carSpeed;
		postChangeSpeed = _postChangeSpeed;
		moveStatus = _moveStatus;
		stationary = _stationary;
		laneChangeStatus = _laneChange;
		laneNumber = _laneNumber;
		laneChangeSpeed = _laneChangeSpeed;
	}

	public void updateCar()
	{
		if(activeStatus && moveStatus && !stationary)
		{
			transform.position = transform.position + new Vector3(0.0f, 0.0f, currSpeed * Time.deltaTime);
		}
	}

	public Vector3 getPosition()
	{
		return transform.position;
	}

	public bool checkIfCarHasPassedPlayer()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		return player != null && transform.position.z < player.transform.position.z;
	}

	public void setBossCarPos(Vector3 _pos)
	{
		bossCarPos = _pos;
	}

	/// <summary>
	/// The speed becomes this fraction of the speed the car was placed with.
	/// </summary>
	public void setCarSpeedPercentile(float _percentile)
	{
		currSpeed = carSpeed * _percentile;
	}

	public void setMoveStatus(bool _status)
	{
		moveStatus = _status;
	}
}
