/*
 * Routes a UI button press to an action chosen by the tag of the Button on the same GameObject.
 * Start caches that Button, and OnButtonPress reads it, so a press can only be handled after Start
 * has run. Most cases either raise a GameEvents call or hand off to the StartMenuManager,
 * EndMenuManager, WelcomeText, UnityAdManager or SoundManager singletons, usually with a sound
 * effect, while tags not listed reach the default and do nothing.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class Button2D : MonoBehaviour {



	Button ThisButton; 



// Use this for initialization
	void Start () {

	
		ThisButton = GetComponent<Button> (); 

	}


	public void OnButtonPress ()
	{







		// Tags are matched as exact, case-sensitive strings, so a tag spelled differently in the
		// scene matches no case.
		switch (ThisButton.tag) {
		case "Start":
			GameEvents.CallLoadRecenterScene (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		case "Restart":
			GameEvents.CallRestart (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		case "Show Ad":
			UnityAdManager.instance.ShowUnityAd ();
			break;
		case "Welcome Next":
			WelcomeText.instance.NextWelcomeMessage ();
			break;

		// Writes zero to both preferences, the same value PlayerPrefs.GetInt returns for a key
		// that was never set.
		case "Reset Tutorial":
			PlayerPrefsManager.SetFirstTimePlay (0);
			PlayerPrefsManager.SetNumberOfSessionsStarted (0);
			break;
		case "Options":
			SoundManager.instance.PlayButtonActivatedSFX (); 
			StartMenuManager.instance.OptionsPressed ();
			break;

		case "Begin":
			SoundManager.instance.PlayRecenterSFX ();
			SceneManager.LoadScene ("00a Tutorial"); 
			break; 

		case "Mute Music":
			SoundManager.instance.PlayRecenterSFX (); 
			SoundManager.instance.MuteMusic (); 
			break;

		case "Rate App":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.MeditationVR");
			break;
		case "Credits":
			SoundManager.instance.PlayButtonActivatedSFX ();
			StartMenuManager.instance.CreditsPressed ();
			break;
		case "Quit":
			SoundManager.instance.PlayButtonActivatedSFX ();
			StartMenuManager.instance.QuitPressed ();
			break;
			
		case "Yes Quit":
			SoundManager.instance.PlayButtonActivatedSFX ();
			Application.Quit (); 
			break;

		case "No Quit":
			SoundManager.instance.PlayButtonActivatedSFX ();
			StartMenuManager.instance.QuitPressed ();
			break;
		// Both end-menu quit tags call the same QuitPressed, which toggles on whether GO1 is
		// active, so one method both opens and closes the quit prompt.
		case "No Quit End Menu":
			SoundManager.instance.PlayButtonActivatedSFX ();
			EndMenuManager.instance.QuitPressed ();
			break;
			case "Quit End Menu":
			SoundManager.instance.PlayButtonActivatedSFX ();
			EndMenuManager.instance.QuitPressed ();
			break;
		case "Continue":
			GameEvents.CallLoadNextLevel (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		case "End Session":
			GameEvents.CallEndSession (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		// Start Over and Begin Session share one body through case fall-through.
		case "Start Over":
		case "Begin Session":
			GameEvents.CallGameStart (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		case "Another Level":
			GameEvents.CallAnotherLevel (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		case "Reset Level":
			GameEvents.CallResetLevel (); 
			SoundManager.instance.PlayRecenterSFX ();
			break;
		default:
			break;
		}



	}




}
