using UnityEngine;

/// <summary>
/// The race's particle effects (tag "gameparticlefx"): held while the race is paused.
/// </summary>
public class gameFXScript : MonoBehaviour {

	private bool pausedStatus;

	public void pauseFX()
	{
		pausedStatus = true;
	}

	public void resumeFX()
	{
		pausedStatus = false;
	}
}
