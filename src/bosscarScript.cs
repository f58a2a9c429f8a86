using UnityEngine;

/// <summary>
/// The boss car (tag "bossObj"). Once set up it drives ahead of the player for bossTime seconds,
/// then blows up for blowUpTime seconds and is defeated.
/// </summary>
public class bosscarScript : MonoBehaviour {

	public AudioClip aukaadaudio;
	public float bossTime = 20.0f;
	public float blowUpTime = 2.0f;
	private bool bossCarInProgress;
	private bool bossDefeatedStatus;
	private bool bossBlowUpStatus;
	private float bossTimer;
	private Vector3 offset;

	public void setBossCarInProgress(bool _status)
	{
		bossCarInProgress = _status;
	}

	public void setupBossCar(Vector3 _pos, int _bossNum)
	{
		transform.position = _pos;
		bossDefeatedStatus = false;
		bossBlowUpStatus = false;
		bossTimer = 0.0f;
		offset = new Vector3(0.0f, 0.0f, 50.0f);
		Debug.Log("Boss " + (_bossNum + 1) + " at " + _pos);
	}

	/// <summary>
	/// The delay is in samples at 44.1 kHz, so 132300 plays the clip after 3 seconds.
	/// </summary>
	public void playAukaad(ulong _delay)
	{
		if(audio != null)
		{
			audio.clip = aukaadaudio;
			audio.Play(_delay);
		}
	}

	public void updateBossCar(Vector3 _playerPos, float _playerSpeed)
	{
		if(!bossCarInProgress)
		{
			return;
		}
		bossTimer += Time.deltaTime;
		if(bossTimer < bossTime)
		{
			transform.position = _playerPos + offset;
		}
		else if(bossTimer < bossTime + blowUpTime)
		{
			bossBlowUpStatus = true;
		}
		else
		{
			bossBlowUpStatus = false;
			bossDefeatedStatus = true;
			bossCarInProgress = false;
			Debug.Log("Boss defeated");
		}
	}

	public bool getbossdefeatedStatus()
	{
		return bossDefeatedStatus;
	}

	public bool getBossBlowUpStatus()
	{
		return bossBlowUpStatus;
	}
}
