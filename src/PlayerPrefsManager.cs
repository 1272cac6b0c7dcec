/*
 * Wraps PlayerPrefs reads and writes behind static methods, one Set/Get pair per setting, each
 * pair using one fixed key string. Getters for keys never written return the PlayerPrefs defaults
 * of 0 or 0f. Nothing here calls PlayerPrefs.Save, so writes persist when Unity flushes
 * PlayerPrefs, such as on a normal quit.
 */
using UnityEngine;



public class PlayerPrefsManager : MonoBehaviour {



	
	public static void SetLineSpeed (float speed)
	{
		PlayerPrefs.SetFloat ("Line_Speed", speed);
	}


	public static float GetLineSpeed ()
	{
		return PlayerPrefs.GetFloat ("Line_Speed");
	}
	
	public static void SetMusicTrack (int track)
	{
		PlayerPrefs.SetInt ("music_track", track);
	}
	
	
	public static int GetMusicTrack ()
	{
		// SoundManager.CycleMusic reads this index: 0 to 3 pick a clip and 4 stops the music.
		return PlayerPrefs.GetInt ("music_track");
	}

	public static void SetToggleView (int view)
	{
		PlayerPrefs.SetInt ("toggle_view", view);
	}
	
	
	public static int GetToggleView ()
	{
		return PlayerPrefs.GetInt ("toggle_view");
	}

	public static void SetFirstTimePlay (int firstTime)
	{
		PlayerPrefs.SetInt ("first_time", firstTime);
	}


	public static int GetFirstTimePlay ()
	{
		return PlayerPrefs.GetInt ("first_time");
	}

	public static void SetNumberOfSessionsStarted (int NumOfSession)
	{
		PlayerPrefs.SetInt ("number_started_session", NumOfSession);
	}


	public static int GetNumberOfSessionsStarted ()
	{
		return PlayerPrefs.GetInt ("number_started_session");
	}

	public static void SetVRMode (int VRmode)
	{
		PlayerPrefs.SetInt ("VR_mode", VRmode);
	}


	public static int GetVRMode ()
	{
		return PlayerPrefs.GetInt ("VR_mode");
	}





}
