/*
 * Controls the end-of-session menu. Awake publishes the component as a static instance, and Start
 * hides the results, the buttons and GO1 to GO3. AfterCalmnessEntered fills both calmness lines
 * from LevelTracker and shows them with the restart and rate buttons, and QuitPressed swaps
 * between that view and the GO1/GO2 objects.
 */
using UnityEngine;

using UnityEngine.UI;

public class EndMenuManager : MonoBehaviour {


	public static EndMenuManager instance;
	public Text beforeCalmness;
	public Text afterCalmness;
	public GameObject restart;
	public GameObject rateApp;
	public GameObject GO0;
	public GameObject GO1;
	public GameObject GO2;
	public GameObject GO3;

// Use this for initialization

	void Awake ()
	{
		// A later Awake overwrites this reference, because nothing checks for an existing one.
		instance = this;
	}
	void Start () {



		beforeCalmness.enabled = false; 
		afterCalmness.enabled = false;
		restart.SetActive (false);
		rateApp.SetActive (false);
		GO1.gameObject.SetActive (false);
		GO2.gameObject.SetActive (false);
		GO3.gameObject.SetActive (false);

	}


	public void AfterCalmnessEntered ()
	{
		beforeCalmness.text = "Calmness rating before this session = " + LevelTracker.instance.calmnessRatingStart;
		afterCalmness.text = "Calmness rating after this session = " + LevelTracker.instance.calmnessRatingEnd;
		beforeCalmness.enabled = true; 
		afterCalmness.enabled = true;
		restart.SetActive (true);
		rateApp.SetActive (true);
	}


	public void QuitPressed ()
	{
		// GO1's active state decides the direction, so repeated calls alternate: when GO1 is
		// inactive, GO1 and GO2 are shown and the results, GO0 and GO3 are hidden; when it is
		// active, that is reversed.
		if (!GO1.activeInHierarchy) {
			beforeCalmness.enabled = false; 
			afterCalmness.enabled = false;
			restart.SetActive (false);
			rateApp.SetActive (false);
			GO0.gameObject.SetActive (false);
			GO1.gameObject.SetActive (true);
			GO2.gameObject.SetActive (true);
			GO3.gameObject.SetActive (false);
		} else {
			beforeCalmness.enabled = true; 
			afterCalmness.enabled = true;
			restart.SetActive (true);
			rateApp.SetActive (true);
			GO0.gameObject.SetActive (true);
			GO1.gameObject.SetActive (false);
			GO2.gameObject.SetActive (false);
			GO3.gameObject.SetActive (true);
		}
	}

}
