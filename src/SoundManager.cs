/*
 * Plays one-shot sound effects and background music from a single object that survives scene
 * loads. Awake keeps the first instance as the static singleton and destroys later copies. Start
 * sets the music volume and picks the track from PlayerPrefsManager.GetMusicTrack. While enabled,
 * it plays effects for three GameEvents, and other scripts call its Play methods for UI and
 * gameplay sounds.
 */
using UnityEngine;



public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioClip dotActivated;
	public AudioClip constellationActivated;
	public AudioClip lineActivated;
	public AudioClip buttonActivated;
	public AudioClip recenterSFX;
	public AudioClip starZoomSFX;
	public AudioClip music1;
	public AudioClip music2;
	public AudioClip music3;
	public AudioClip music4;
	public AudioSource SFXPlayer;
	public AudioSource MusicPlayer;


	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {		
			// Destroy is deferred, so execution continues and DontDestroyOnLoad and GetComponent
			// still run on a duplicate that is being removed.
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);


		// SFXPlayer is replaced with the AudioSource on this object, overriding any inspector
		// value; MusicPlayer is not set here, so Start relies on an inspector assignment.
		SFXPlayer = GetComponent< AudioSource >();

	}

	void Start ()
	{
		MusicPlayer.volume = 0.3f; 
		CycleMusic (); 

	}

	void OnEnable ()
	{
		// The dot starting animation shares the level-complete zoom sound.
		GameEvents.EventDotStartingAnimationTriggered += ListenerLevelComplete; 
		GameEvents.EventLevelComplete += ListenerLevelComplete;
		GameEvents.EventLineRedrawComplete += ListenerLineRedrawn;
	}

	void OnDisable ()
	{
		GameEvents.EventDotStartingAnimationTriggered -= ListenerLevelComplete; 
		GameEvents.EventLevelComplete -= ListenerLevelComplete;
		GameEvents.EventLineRedrawComplete -= ListenerLineRedrawn;
	}

	void ListenerLevelComplete ()
	{
		SFXPlayer.PlayOneShot (starZoomSFX, 0.1f); 
	}

	void ListenerLineRedrawn ()
	{
		SFXPlayer.PlayOneShot (constellationActivated, 0.2f); 
	}

	
	public void PlayDotActivatedSFX ()
	{
		SFXPlayer.PlayOneShot (dotActivated, 0.04f); 
	}

	public void PlayConstellationActivatedSFX ()
	{
		SFXPlayer.PlayOneShot (constellationActivated, 0.2f); 
	}

	public void PlayButtonActivatedSFX ()
	{
		SFXPlayer.PlayOneShot (buttonActivated, 0.2f); 
	}

	public void PlayRecenterSFX ()
	{
		SFXPlayer.PlayOneShot (recenterSFX, 0.1f); 
	}

	/// <summary>
	/// Track indices 0 to 3 start the matching clip, 4 stops the music, and any other value leaves
	/// the player untouched; an unset preference reads as 0, so music1 plays by default.
	/// </summary>
	public void CycleMusic ()
	{
		switch (PlayerPrefsManager.GetMusicTrack ()) {
		case 0:
			MusicPlayer.clip = music1; 
			MusicPlayer.Play (); 
			break;
		case 1:
			MusicPlayer.clip = music2;
			MusicPlayer.Play (); 
			break;
		case 2:
			MusicPlayer.clip = music3; 
			MusicPlayer.Play (); 
			break;
		case 3:
			MusicPlayer.clip = music4; 
			MusicPlayer.Play (); 
			break;
		case 4:
			MusicPlayer.Stop (); 
			break;	
		default:
			break;
		}
	}

	public void MuteMusic ()
	{
		MusicPlayer.Stop (); 
	}
    

}
