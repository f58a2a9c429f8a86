/*
 * Plays sound effects from one object that lives across scenes. Other scripts find it by the
 * "gamesoundfx" tag and call a play method, which loads the clip into the attached AudioSource and
 * plays it with PlayOneShot. The achievement, pickup, score and click sounds are skipped while the
 * source is already playing.
 */
using UnityEngine;

public class gameSoundFXScript : MonoBehaviour {

	private static gameSoundFXScript instance;
	public AudioClip cutscene1audio;
	public AudioClip cutscene2audio;
	public AudioClip cutscene3audio;
	public AudioClip nearmissaudio;
	public AudioClip rampaudio;
	public AudioClip achvaudio;
	public AudioClip pickupaudio;
	public AudioClip scoreaddaudio;
	public AudioClip clickaudio;
	public AudioClip transitionaudio;

	// Use this for initialization
	void Start () {
	
	}
	
	void Awake() 
	{
		// Only the first instance survives; a copy arriving with a newly loaded scene destroys
		// itself.
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		Debug.Log ("gamesoundfx object created!");
	}

	public void playCutscene1Sound ()
	{
		audio.clip = cutscene1audio;
		audio.PlayOneShot (cutscene1audio);
	}

	public void playCutscene2Sound ()
	{
		audio.clip = cutscene2audio;
		audio.PlayOneShot (cutscene2audio);
	}

	public void playCutscene3Sound ()
	{
		audio.clip = cutscene3audio;
		audio.PlayOneShot (cutscene3audio);
	}

	public void playNearMissSound ()
	{
		audio.clip = nearmissaudio;
		audio.PlayOneShot (nearmissaudio);
	}

	public void playRampSound ()
	{
		audio.clip = rampaudio;
		audio.PlayOneShot (rampaudio);
	}

	public void playAchvSound ()
	{
		// Pitch is set back to 1 here because playClickSound changes it.
		audio.pitch = 1f;
		audio.clip = achvaudio;
		if(!audio.isPlaying)
			audio.PlayOneShot (achvaudio);
	}

	public void playPickupSound ()
	{
		audio.clip = pickupaudio;
		if(!audio.isPlaying)
			audio.PlayOneShot (pickupaudio);
	}

	public void playScoreAddSound ()
	{
		audio.clip = scoreaddaudio;
		if(!audio.isPlaying)
			audio.PlayOneShot (scoreaddaudio);
	}

	public void playClickSound ()
	{
		// Random.Range on floats includes both ends, so the pitch falls between 1.0 and 1.5.
		audio.pitch = 0.5f + UnityEngine.Random.Range (0.5f, 1);
		audio.volume = 0.5f;
		audio.clip = clickaudio;
		if(!audio.isPlaying)
			audio.PlayOneShot (clickaudio);
		// The source is left at pitch 1 for later calls that do not set it.
		audio.pitch = 1f;
	}

	public void playTransitionSound()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
