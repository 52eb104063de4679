using UnityEngine;
using EasyJSON;

/// <summary>
/// The app's shared state, one instance for the whole run. A plain class rather than a component,
/// so that it can be read in field initializers, before any scene object wakes.
/// </summary>
public class Globals {
	public static Globals Instance = new Globals();

	public string currMode = "Home";
	public string currModel = string.Empty;
	public string currAnimClip = string.Empty;
	public float currClipLength;
	public string currFooterMenu = string.Empty;
	public string currManualAnim = string.Empty;
	public bool manaulBtnHeld = false;
	public string currOrientation = string.Empty;
	public int currRocketStage = 1;

	public bool isManualMode = false;
	public bool isPickMode = false;
	public bool disableAR = false;
	public bool modelVisible = false;
	public string modelType = string.Empty;
	public string trackedName = string.Empty;
	public GameObject pickManualRoot;

	public JSONObject selectedSpacecraft;
	public string selectedSpacecraftName;
	public int selectedSpacecraftIndex;

	public Vector3 flipVector;
	public Vector2 localScaleMinMax;
	public float localScaleOffset;
	public float localScaleRate;

	public bool roverArmOut = false;
	public bool roverAntennaOut = false;
	public bool roverMastOut = false;
	public bool roverTurned = false;

	private string selectedCategory = string.Empty;

	public string getCurrMode() {
		return currMode;
	}

	public bool getPickMode() {
		return isPickMode;
	}

	public string getSelectedCategory() {
		return selectedCategory;
	}

	public void setSelectedCategory(string category) {
		selectedCategory = category;
	}

	/// <summary>
	/// Keeps the manifest entry of the spacecraft being viewed and its index in the manifest.
	/// </summary>
	public void setSelection(JSONObject spacecraft, int index) {
		selectedSpacecraft = spacecraft;
		selectedSpacecraftIndex = index;
	}
}
