/*
 * Fades an Image on this object to cover and uncover the view. Start enables it and fades it from
 * opaque to clear over 2 seconds, then disables it. While enabled, the component listens to seven
 * GameEvents and answers each with a 2-second fade up to full opacity. Awake exposes the instance
 * statically.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI; 




public class FadePanel : MonoBehaviour {

	public static FadePanel instance; 
	Image fadePanel;

	void Awake ()
	{
		instance = this; 
	}

	// Use this for initialization
	void Start () {
		fadePanel = GetComponent<Image> (); 
		fadePanel.enabled = true;
		StartCoroutine (CrossFadeIn());
	}

	void OnEnable ()
	{
		GameEvents.EventLoadNextLevel += ListenerFadeOut; 
		GameEvents.EventResetLevel += ListenerFadeOut; 
		GameEvents.EventGameStart += ListenerFadeOut;
		GameEvents.EventRestart += ListenerFadeOut;
		GameEvents.EventEndSession += ListenerFadeOut; 
		GameEvents.EventAnotherLevel += ListenerFadeOut; 
		GameEvents.EventLoadRecenterScene += ListenerFadeOut;
		
	}

	void OnDisable ()
	{
		GameEvents.EventLoadNextLevel -= ListenerFadeOut; 
		GameEvents.EventResetLevel -= ListenerFadeOut; 
		GameEvents.EventGameStart -= ListenerFadeOut;
		GameEvents.EventRestart -= ListenerFadeOut;
		GameEvents.EventEndSession -= ListenerFadeOut; 
		GameEvents.EventAnotherLevel -= ListenerFadeOut; 
		GameEvents.EventLoadRecenterScene -= ListenerFadeOut;
	}

	void ListenerFadeOutThenIn ()
	{
		StartCoroutine (FadeOutThenIn());
	}

	void ListenerFadeOut ()
	{
		StartCoroutine (CrossFadeOut());
	}

	IEnumerator FadeOutThenIn ()
	{
		StartCoroutine (CrossFadeOut ()); 
		// The 2 s wait equals the fade-out duration, so the fade-in starts just as the fade-out
		// ends.
		yield return new WaitForSeconds (2f); 
		StartCoroutine (CrossFadeIn () );
	}

	IEnumerator CrossFadeOut ()
	{
		fadePanel.enabled = true;
		// Alpha is set to 0.1 before fading to 1, so each fade-out starts near clear whatever the
		// current alpha is; afterwards the panel stays opaque and enabled.
		fadePanel.canvasRenderer.SetAlpha (0.1f); 
		fadePanel.CrossFadeAlpha (1f, 2f, false);
		yield return null;

	}

	IEnumerator CrossFadeIn ()
	{
		fadePanel.canvasRenderer.SetAlpha (1f); 
		fadePanel.CrossFadeAlpha (0f, 2f, false);
		// Waiting the full 2 s fade means the Image is turned off only once it has faded
		// completely to clear.
		yield return new WaitForSeconds (2f); 
		fadePanel.enabled = false;

	}


}
