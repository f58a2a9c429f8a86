using UnityEngine;

/// <summary>
/// The race's pickups (tag "powerupsMod"). The object sits at the magnet last dropped.
/// </summary>
public class powerupsScript : MonoBehaviour {

	public void triggerMagnetPowerup(Vector3 _pos)
	{
		transform.position = _pos;
		Debug.Log("Magnet at " + _pos);
	}
}
