/*
 * Steps the menu back one level when checkCategory is called. From Spacecraft mode it rebuilds the
 * category list; from Category mode it closes the spacecraft menu and opens the main menu.
 */
using UnityEngine;


public class checkSelectedCategory : MonoBehaviour {

	public S3D_buildlist categoryListMngr;
	public MenuManager returnHome;

	public string currCategory = Globals.Instance.getSelectedCategory();
	public string receiverName = "MainBrain";

	// Use this for initialization
	void Start () {
		categoryListMngr = GameObject.Find (receiverName).GetComponent<S3D_buildlist>();
	}

	public void checkCategory() {
		string currMode = Globals.Instance.getCurrMode();
		Debug.Log ("checkCategory()  -- Globals.Instance.getCurrMode(): " + Globals.Instance.getCurrMode ());
		if (currMode == "Spacecraft") {
			categoryListMngr.BuildCategoryList ();
			Globals.Instance.currMode = "Category";
		}
		// Tests the mode captured at the start of the call, so a call that has just switched from
		// Spacecraft to Category stops after the rebuild.
		if (currMode == "Category") {
			Menu select_spacecraft = GameObject.Find ("select_spacecraft").GetComponent<Menu> ();
			select_spacecraft.IsOpen = false;
		
			Menu main_menu = GameObject.Find ("main_menu").GetComponent<Menu> ();
			MenuManager.Instance.CurrentMenu = main_menu;
			main_menu.IsOpen = true;

			Globals.Instance.currMode = "Home";
		}
	}
}
