/*
 * Shows the tutorial messages one at a time on its own Text, starting with the first in Start.
 * Each NextWelcomeMessage call moves on one message.
 */
using UnityEngine;

using UnityEngine.UI;


/// <summary>
/// Steps through the tutorial messages, then saves that the tutorial was played and moves on.
/// </summary>
public class WelcomeText : MonoBehaviour {

	public static WelcomeText instance;

	Text welcomeText;
	int messageNumber = 0;

	string[] welcomeMessages = {
		"Welcome. Before each session you rate how calm you feel",
		"A moving dot waits on a star. Follow it with your gaze to draw a line to the next star",
		"Link every star to complete the constellation",
		"After the session you rate your calmness again"
	};

	void Awake ()
	{
		instance = this;
	}

	void Start () {
		welcomeText = GetComponent<Text> ();
		welcomeText.text = welcomeMessages [0];
	}

	public void NextWelcomeMessage ()
	{
		// With four messages, the fourth call reaches 4 and ends the tutorial instead of showing a
		// message.
		messageNumber++;
		if (messageNumber < welcomeMessages.Length) {
			welcomeText.text = welcomeMessages [messageNumber];
		} else {
			PlayerPrefsManager.SetFirstTimePlay (1);
			GameEvents.CallLoadRecenterScene ();
		}
	}
}
