using UnityEngine;

/// <summary>
/// The race's weather (tag "envfx"). Rain and fog last the seconds they are given.
/// </summary>
public class envFxScript : MonoBehaviour {

	private float rainTimeLeft;
	private float fogTimeLeft;

	public void setRainStatus(bool _status, float _duration, Vector3 _pos)
	{
		if(_status && rainTimeLeft <= 0.0f)
		{
			Debug.Log("Rain for " + _duration + " s");
		}
		rainTimeLeft = _status ? _duration : 0.0f;
		transform.position = _pos;
	}

	public void setFogStatus(bool _status, float _duration)
	{
		if(_status && fogTimeLeft <= 0.0f)
		{
			Debug.Log("Fog for " + _duration + " s");
		}
		fogTimeLeft = _status ? _duration : 0.0f;
	}

	void Update () {
		rainTimeLeft -= Time.deltaTime;
		fogTimeLeft -= Time.deltaTime;
	}
}
