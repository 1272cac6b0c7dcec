using UnityEngine;

using UnityEngine.UI;

public class StartMenuManager : MonoBehaviour {


	public static StartMenuManager instance;
	public GameObject mainMenu;
	public GameObject optionsMenu;
	public GameObject creditsMenu;
	public GameObject quitMenu;
	public GameObject welcomeMenu;
	public Text calmnessText;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Only the main menu shows, or only the welcome panel until the tutorial has been played.
	/// </summary>
	void Start () {
		bool firstTimePlay = PlayerPrefsManager.GetFirstTimePlay () == 0;
		mainMenu.SetActive (!firstTimePlay);
		optionsMenu.SetActive (false);
		creditsMenu.SetActive (false);
		quitMenu.SetActive (false);
		welcomeMenu.SetActive (firstTimePlay);
	}

	public void OptionsPressed ()
	{
		TogglePanel (optionsMenu);
	}

	public void CreditsPressed ()
	{
		TogglePanel (creditsMenu);
	}

	public void QuitPressed ()
	{
		TogglePanel (quitMenu);
	}

	/// <summary>
	/// Shows the panel in place of the main menu, or the main menu again if the panel was showing.
	/// </summary>
	void TogglePanel (GameObject panel)
	{
		bool show = !panel.activeSelf;
		panel.SetActive (show);
		mainMenu.SetActive (!show);
	}

	public void AfterCalmnessEntered ()
	{
		calmnessText.text = "Calmness rating before this session = " + LevelTracker.instance.calmnessRatingStart;
	}
}
