/*
 * Shows three end-of-session messages in turn on a Text component when GameEvents raises
 * EventEndOfSession. The handler is subscribed only while the component is enabled, and it starts
 * a coroutine that fades each message in, holds it, fades it out and pauses before the next.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI; 


public class EndofSessionText : MonoBehaviour {

	Text endText;



	// Use this for initialization
	void Start () {
		endText = GetComponent<Text> (); 
		endText.enabled = false; 
		
	}
	

	void OnEnable ()
	{
		GameEvents.EventEndOfSession += ShowText; 
		
	}

	void OnDisable ()
	{
		GameEvents.EventEndOfSession -= ShowText; 

	}



	void ShowText ()
	{
		// If the event fires again before the coroutine ends, a second coroutine runs alongside
		// the first on the same Text.
		StartCoroutine (ShowTextCR()); 
	}

	/// <summary>
	/// Each message takes 8 s: the 2 s fade to half alpha runs inside the 5 s wait, then a 1 s
	/// fade-out within a 2 s wait, then 1 s hidden. The last message has no trailing pause, so the
	/// whole sequence takes 8 + 8 + 7 = 23 s.
	/// </summary>
	IEnumerator ShowTextCR ()
	{
		endText.enabled = true;
		endText.text = "You've reached the end of your session";
		// Alpha is reset to near zero before each CrossFadeAlpha, so every message fades up from
		// almost invisible rather than from its last value.
		endText.canvasRenderer.SetAlpha (0.01f); 
		endText.CrossFadeAlpha (0.5f, 2f, false); 
		yield return new WaitForSeconds (5f); 
		endText.CrossFadeAlpha (0.01f, 1f, false);
		yield return new WaitForSeconds (2f); 
		endText.enabled = false; 
		yield return new WaitForSeconds (1f); 
		endText.enabled = true;
		endText.text = "Feel free to linger, or close your eyes and meditate";
		endText.canvasRenderer.SetAlpha (0.01f); 
		endText.CrossFadeAlpha (0.5f, 2f, false);
		yield return new WaitForSeconds (5f); 
		endText.CrossFadeAlpha (0.01f, 1f, false);
		yield return new WaitForSeconds (2f); 
		endText.enabled = false; 
		yield return new WaitForSeconds (1f); 
		endText.enabled = true;
		endText.text = "When you are ready, end the session to exit VR or start a new session";
		endText.canvasRenderer.SetAlpha (0.01f); 
		endText.CrossFadeAlpha (0.5f, 2f, false);
		yield return new WaitForSeconds (5f); 
		endText.CrossFadeAlpha (0.01f, 1f, false);
		yield return new WaitForSeconds (2f); 
		endText.enabled = false; 
	}

}
