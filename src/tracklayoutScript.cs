using UnityEngine;

/// <summary>
/// The race track (tag "tracklayout"): keeps where ramps and barricades were put and whether the
/// yellow road shows. The object sits at the last piece put down.
/// </summary>
public class tracklayoutScript : MonoBehaviour {

	private bool yellowRoadStatus = true;

	public void triggerRampAtPos(Vector3 _pos)
	{
		transform.position = _pos;
		Debug.Log("Ramp at " + _pos);
	}

	public void triggerBarricadeAtPos(Vector3 _pos)
	{
		transform.position = _pos;
		Debug.Log("Barricade at " + _pos);
	}

	public void setActiveStatusForYellowRoad(bool _status)
	{
		yellowRoadStatus = _status;
	}
}
