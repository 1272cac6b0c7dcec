/*
 * Keeps a static instance, set in Awake, whose one call shows a Unity ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdManager : MonoBehaviour {

	public static UnityAdManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void ShowUnityAd ()
	{
		Advertisement.Show ();
	}
}
