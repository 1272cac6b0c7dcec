/*
 * Copies the selection of a Dropdown on the same GameObject into LevelTracker fields, with the tag
 * choosing which field. Start seeds defaults for two tags before any change, and OnDropDownChange
 * maps the option index to a stored value; the calmness dropdowns also notify the start or end
 * menu.
 */
using UnityEngine;

using UnityEngine.UI;


public class DropDowns : MonoBehaviour {

	Dropdown ThisDropDown;

	public static int calmnessRating;



	// Use this for initialization
	void Start () {
		ThisDropDown = GetComponent<Dropdown> ();
		if(ThisDropDown.tag == "Calmness Start")
		{
			LevelTracker.instance.calmnessRatingStart =1 ;//initialise calmness rating in case no change
		}
		if(ThisDropDown.tag == "Session Length")
		{
			// 3 is the same value that option index 0 maps to in OnDropDownChange.
			LevelTracker.instance.sessionLength =3 ;
		}
	}





	public void OnDropDownChange ()
	{

		
		if (ThisDropDown.tag == "Calmness Start") {
			// The raw option index is stored, so the first option stores 0.
			LevelTracker.instance.calmnessRatingStart = ThisDropDown.value;
			StartMenuManager.instance.AfterCalmnessEntered ();
		}
		if (ThisDropDown.tag == "Calmness End") {
			LevelTracker.instance.calmnessRatingEnd = ThisDropDown.value;
			EndMenuManager.instance.AfterCalmnessEntered ();
		}
		if (ThisDropDown.tag == "Session Length") {
			// Only indices 0 and 1 are mapped, e.g. index 1 gives 5; any other index leaves
			// sessionLength unchanged.
			switch (ThisDropDown.value) {
			case 0:
				LevelTracker.instance.sessionLength = 3; 
				break;
			case 1:
				LevelTracker.instance.sessionLength = 5; 
				break;
			}
		} 

		if (ThisDropDown.tag == "Auto Slow") {
			switch (ThisDropDown.value) {
			case 0:
			LevelTracker.instance.isAutoSlow = false;
				print ("auto slow " +LevelTracker.instance.isAutoSlow);
				break;
			case 1:
				LevelTracker.instance.isAutoSlow = true;
				print ("auto slow " +LevelTracker.instance.isAutoSlow);
				break;
			}
		} 
		if (ThisDropDown.tag == "Random Cons") {
			switch (ThisDropDown.value) {
			case 0:
				LevelTracker.instance.isRandomeConstellation = false;
				break;
			case 1:
				LevelTracker.instance.isRandomeConstellation = true;
				break;
			}
		} 



	}


}
