using UnityEngine;

/// <summary>
/// Music player that persists across scenes, like gameSoundFXScript. Other scripts find it by the
/// tag "gamemusic".
/// </summary>
public class gameMusicScript : MonoBehaviour {

	private static gameMusicScript instance;
	public AudioClip menuaudio;
	public AudioClip ingameaudio;
	public AudioClip bossaudio;

	void Awake()
	{
		// A copy created when a scene loads again destroys itself, so only the first instance
		// survives.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		Debug.Log ("gamemusic object created!");
	}

	private void playLoop(AudioClip _clip, ulong _delay)
	{
		audio.Stop();
		audio.clip = _clip;
		audio.loop = true;
		audio.Play(_delay);
	}

	public void playMenuMusic ()
	{
		playLoop(menuaudio, 0);
	}

	public void stopMenuMusic ()
	{
		audio.Stop();
	}

	public void playInGameMusic ()
	{
		playLoop(ingameaudio, 0);
	}

	/// <summary>
	/// The delay is in samples at 44.1 kHz, so 220500 starts the boss music after 5 seconds.
	/// </summary>
	public void playBossMusic (ulong _delay)
	{
		playLoop(bossaudio, _delay);
	}

	public void stopBossMusic ()
	{
		audio.Stop();
	}

	public void setVolume (float _volume)
	{
		audio.volume = _volume;
	}
}
