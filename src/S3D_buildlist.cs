/*
 * Sets up and lays out the home screen of an AR spacecraft viewer built on Unity. Awake runs
 * first: it enables free autorotation, caps the frame rate, stores the static instance, finds
 * scene objects by name, points the AR camera and records the name of every prefab under
 * Resources/Prefabs. reOrientScreen then lays out the home UI for the current orientation, but
 * only while Globals reports "Home" mode. In landscape it shows the horizontal footer; in portrait
 * it shows the vertical one and, on screens up to 1024 pixels wide, also sets fixed sizes and font
 * sizes on the help and about panels. The isScreenReOrienting flag blocks re-entry while a
 * relayout is running, and homeBG must already be set by Awake or the inspector before
 * reOrientScreen runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyJSON;

using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using Vuforia;

public partial class S3D_buildlist : MonoBehaviour {
	
	public bool networkConnected = true;
	
	private JSONObject json;
	private GameObject uiPanel;
	private List<String> spacecrafts = new List<String>() { };
	private List<String> modelNames = new List<String>() { };
	
	private Dictionary<String, JSONObject> categories;
	/// <summary>
	/// Starts with z = 1000 until a trackable position is assigned.
	/// </summary>
	public Vector3 currentTrackablePosition = new Vector3(0f, 0f, 1000f);
	
	private const string networkCheckURL = "http://content.example/server/earthNow/networkCheck.config";
	private const string eyesBaseURL = "https://content.example/server/SC3D/";
	
	public int assetBundleVersion = 0;
	public string assetBundleBaseUrl;
	
	public const string ManifestVersionNumber = ".5.7";
	
	private List<GameObject> buttonList = new List<GameObject>();
	private int numAnimationStages;
	private int currentAnimationStage;
	private bool animationResetButtonClicked;
	private bool isScreenReOrienting;
	private List<String> spacecraftList = new List<String>();
	
	private WebCamTexture webCamTexture;
	public RawImage imgCam;
	
	private GameObject listRoot;
	private GameObject listHeader;
	private GameObject listWrapper;
	
	public GameObject homeHFooter;
	public GameObject homeVFooter;
	
	public GameObject getMarkerV;
	public GameObject getMarkerH;
	GameObject selectSCV;
	GameObject selectSCH;
	GameObject markerOptionsV;
	GameObject markerOptionsH;
	public GameObject homeNav;
	GameObject debugger;
	
	public GameObject homeBG;
	public GameObject homeGradient;
	public GameObject homeBrand;
	
	public List<string> downloadableSpacecraft = new List<string>();
	public Dictionary<string, GameObject> DownlloadButtonTrackingList = new Dictionary<string, GameObject>();
	public List<string> downloadableSpacecraftListContainer = new List<string>();
	public Dictionary<string, string> downloadAllList = new Dictionary<string, string>();
	
	public AssetBundle liveAssetBundle;

	Font fontCategory;
	Font fontTitle;
	Font fontDesc;

	GuiState mode;
	public RectTransform SCheaderTxtWrapper;
	public GameObject SCheaderTxt;
	public RectTransform SCheaderBackBtn;
	
	public Vector3 BGVerticalPosition;
	public Vector3 BGVerticalScale;
	public Vector3 BrandVerticalPosition;
	
	public Vector3 BrandVerticalLocalPosition;
	public Vector3 BrandVerticalScale;
	public Vector3 GradientVerticalLocalScale;
	public Vector3 GradientVerticalPosition;
	public Vector3 GradientVerticalLocalPosition;
	public Vector2 GradientVerticalSizeVector;
	public RectTransform horizontalHomeDims;
	
	bool displayLoadingAnim= false;
	
	public bool loadingAssetBundle= false;
	
	private float pitch;
	private float yaw;
	
	/// <summary>
	/// Non-generic Hashtable, so keys and values are untyped and entries need a cast when read.
	/// </summary>
	private Hashtable animObjs = new Hashtable();
	
	private string screenShotFilename = string.Empty;
	
	private float zoomClampSize = 0f;
	public Vector3 trackablePosition;
	
	public bool isTrackableFound = false;
	/// <summary>
	/// Static handle to the most recent S3D_buildlist to run Awake; if several exist in a scene,
	/// the last to wake replaces the others.
	/// </summary>
	private static S3D_buildlist instance;
	public GameObject markerMessage;
	public GameObject merMessage;
	private int downloadableItemIdx = 0;
	private int selectionIdx = 0;
	
	private bool rocketShadowVisible = true;
	
	public GameObject rocket_T;
	public GameObject manualMode_R;
	public GameObject manualMode_T;
	
	public GameObject mainCamera;
	
	public GameObject infoInnerPanel;
	
	public Animation anim;
	public bool isFlipped = false;
	
	public bool scenePanelTimer = false;
	public bool animationPanelTimer = false;
	public bool scalePanelTimer = false;
	
	private JSONObject spacecraftData;
	
	private GameObject shadowPlane;
	
	public string protocol = "file://";
	public string saveToPath = "/SavedPrefabs/";
	
	private string assetURL;
	
	private GameObject defaultTarget;
	private GameObject mavenTarget;
	private GameObject odysseyTarget;
	private GameObject mroTarget;
	private GameObject descentTarget;
	private GameObject roverTarget;
	
	public GameObject AR_backgroundPlane;
	
	private Light AR_topLight_1;
	private Light AR_topLight_2;
	private Light AR_topLight_3;
	private Light AR_topLight_4;
	private Light AR_bottomLight_1;
	private Light AR_bottomLight_2;
	private Light AR_bottomLight_3;
	private Light AR_bottomLight_4;
	private Light AR_bottomLight_5;
	
	private Vector3 ARCamInitPositiion;
	private Quaternion ARCamInitRotation;
	
	public GameObject sceneInfo;
	public GameObject sceneMenu;
	
	private bool inSceneMenu = false;
	private bool inAnimMenu = false;
	private bool inScaleMenu = false;
	
	private bool sceneMenuTextVisible = false;
	private bool animMenuTextVisible = false;
	private bool scaleMenuTextVisible = false;
	
	private bool isViewingDetails= false;
	
	private bool isPopover= false;
	private bool ReverseCustomAnim = false;
	private bool PreviousCustomBtn = false;
	
	private Light mainLight;
	private Light manualLight;
	private Light mainFillLight_1;
	private Light mainFillLight_2;
	private Light mainFillLight_3;
	
	
	private bool flashScreen = false;
	public GameObject screenFlash; 
	
	private int il = 0;
	
	public S3D_buildlist categoryListMngr;

	/// <summary>
	/// Differ only in alpha, so an inactive element is drawn at half opacity with the same white
	/// tint.
	/// </summary>
	private Color activeColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color inactiveColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	
	public string modelName;
	public bool isRocketModel= false;
	
	GameObject footerPanel;
	public List<string> ignoreChildren = new List<string>();
	
	public GameObject manualAlertPanel;
	public GameObject chevron; 
	
	Vector2 panelDimensions;
	Vector2 headerDimensions;
	Vector2 infoImgDimensions;
	
	GameObject infoImgHeight;
	
	public bool displayFooterMenu= false;

	public bool resizeFooterMenu= false;
	
	/// <summary>
	/// Seconds to lerp over, paired with the elapsed counter below; footerMenuResizeTimeLerped /
	/// footerMenuResizeTimeToLerp gives the 0..1 progress.
	/// </summary>
	public float footerMenuResizeTimeToLerp= 10.0f;
	public float footerMenuResizeTimeLerped= 0.0f;
	
	public float flashTimeLerped= 0.0f;
	public float flashDuration= 5.0f;
	
	/*PinchZoom*/
	private float horizontalSpeed  = -2f;
	private float verticalSpeed    = 2f;
	public  float pinchZoomSpeed   = 20f;
	
	public bool manualBtnPressed= false;
	
	Transform animPanelBtnList;
	GameObject animPanel;
	GameObject scalePanel;
	GameObject animPanelLaunchBtn;

	// Icons
	GameObject iconLeftArrow;
	GameObject iconRightArrow;
	GameObject iconDownload;
	GameObject iconPlus;
	
	Animation solids_1_TimeToLerp;
	Animation solids_2_TimeToLerp;
	
	bool rocket_anim1_available = true;
	bool rocket_anim1b_available = true;
	public bool resetRocketAnim = false;
	
	bool setupMainMenuFirstTime = true;
	
	public bool isAnimationPlaying = false;
	public bool isUnstowed = false;
	
	bool isMER_ModelTurned = false;
	bool isMER_ArmOut = false;
	bool isMER_MastOut = false;
	bool isMER_AntennaOut = false;
	
	bool isRover_ArmOut = false;
	bool isRover_MastOut = false;
	bool isRover_HGOut = false;
	
	bool isRover_ModelTurned = false;
	
	float h, v;

	public int timer = 0;
	public float timeOffset = 0f;
	
	GameObject part;
	Animation animat;
	bool rocketStage1Complete = false;
	bool clipIsPlaying = false;
	
	GameObject DII_Heavy_Root;
	GameObject DII_Root;
	GameObject PXL_Root;
	GameObject ATLASV401_Root;
	GameObject ATLASV551_Root;
	GameObject PPOD_Root;
	
	bool PPODflipped = false;
	bool roverFlipped = false;
	
	bool rocket_anim2_available = true;
	bool rocket_anim3_available = true;
	bool rocket_anim4_available = true;
	bool rocket_anim5_available = true;
	bool rocket_launch_anim_out = false;
	bool rocket_anim1_out = false;
	bool rocket_anim2_out = false;
	bool rocket_anim3_out = false;
	bool rocket_anim4_out = false;
	bool rocket_anim5_out = false;
	
	int testInt;
	
	public GameObject objTXT;

	void Awake()
	{
		// AutoRotation plus all four autorotate flags lets the device turn to any orientation; the
		// home layout does not follow on its own and needs reOrientScreen to rebuild it.
		Screen.orientation=ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait=true;
		Screen.autorotateToLandscapeLeft=true;
		Screen.autorotateToLandscapeRight=true;
		Screen.autorotateToPortraitUpsideDown=true;
		
		Debug.Log("AAA   ---   Application.targetFrameRate: " + Application.targetFrameRate);
		
		// Caps rendering at 20 frames per second; the log lines on either side record the value
		// before and after the change.
		Application.targetFrameRate = 20;
		
		Debug.Log("BBB   ---   Application.targetFrameRate: " + Application.targetFrameRate);
		
		instance = this;
		
		// GameObject.Find returns only active objects and gives null for a missing name. homeBG is
		// a public field, so any inspector value is replaced here.
		homeBG = GameObject.Find("bg_image");
		debugger = GameObject.Find("txt_debug");
		
		merMessage = GameObject.Find("mer_message");
		// Every later camera step depends on this lookup; if no active "ARCamera" exists, the next
		// transform access throws.
		mainCamera = GameObject.Find("ARCamera");
		
		// Pitch 0 and yaw 180 give local Euler angles (0, 180, 0), which turn the camera half a
		// turn about its own vertical axis.
		yaw= 180.0f;
		pitch= 0.0f;
		mainCamera.transform.localEulerAngles = new Vector3(pitch, yaw, 0f);
		
		Globals.Instance.modelVisible = false;
		
		// Cleared before filling, so the list holds only the prefab names gathered below even if
		// Awake runs again.
		spacecraftList.Clear ();
		
		Globals.Instance.currOrientation = string.Empty;

		// Resources.LoadAll returns every GameObject asset under a Resources "Prefabs" folder.
		// Names are added in the order Resources returns them, and two prefabs that share a name
		// are both added.
		foreach (UnityEngine.Object prefab in Resources.LoadAll("Prefabs", typeof(GameObject)))
		{
			GameObject model = (GameObject)prefab;
			spacecraftList.Add(model.name);
		}
	}
	
	public void reOrientScreen()
	{
		// The flag is cleared only on the last line, so an exception thrown partway through, such
		// as a failed Find, leaves it set and every later call returns here at once.
		if (isScreenReOrienting == true) {
			Debug.Log ("!!!!!!!!!  --- ORIENTING!!!!");
			return;
		}
		
		isScreenReOrienting = true;
		
		// Outside "Home" mode the method only sets and clears the flag and touches no UI.
		if (Globals.Instance.getCurrMode() == "Home") {
		
			GameObject NavPanel = GameObject.Find ("nav_panel");
			
			// Scales the background relative to a 1278-pixel screen height. For example, a
			// 2556-pixel-tall screen gives 2.0 and a 1024-pixel one about 0.801.
			float bgScale = Screen.height / 1278f;
			Debug.Log ("bgScale: " + bgScale + " 1278  -- Screen.height: " + Screen.height);
			
			// Only the two landscape values count as horizontal; any other Screen.orientation
			// value goes to the vertical branch.
			if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				Debug.Log ("~~~~~~~~~~~~ Horizontal. res: (" + Screen.width + ", " + Screen.height + ")");
				
				// Uses world position in pixels: the brand is centred across the width and placed
				// at 70% of the height.
				homeBrand.transform.position = new Vector3(Screen.width/2, Screen.height* 0.7f, 0);
				
				homeBG.transform.localScale = new Vector3(bgScale, bgScale, bgScale);
				
				// All three CanvasGroup settings are needed to hide a footer fully: alpha 0 alone
				// would leave its buttons invisible but still taking taps, and blocksRaycasts
				// false lets touches pass through to what lies behind it.
				homeVFooter.GetComponent<CanvasGroup>().alpha = 0;
				homeVFooter.GetComponent<CanvasGroup>().interactable = false;
				homeVFooter.GetComponent<CanvasGroup>().blocksRaycasts = false;
				
				homeHFooter.GetComponent<CanvasGroup>().alpha = 1;
				homeHFooter.GetComponent<CanvasGroup>().interactable = true;
				homeHFooter.GetComponent<CanvasGroup>().blocksRaycasts = true;
			}
			else{
				Debug.Log ("~~~~~~~~~~~~ Vertical.res: (" + Screen.width + ", " + Screen.height + ")");
				
				// Narrow portrait screens get fixed pixel sizes below; wider screens skip to the
				// else branch, which only swaps the footers.
				if (Screen.width <= 1024) { // ipad
					float SH = Screen.height;
					float SW = Screen.width;
					
					Debug.Log ("reOrientScreen()  -- SH: " + SH + "  --SW: " + SW);
					
					GameObject bgWrapper = GameObject.Find ("bg_wrapper");

					Vector3 tmp = homeBrand.transform.position;
					// Later steps replace this: the localPosition set on the brand a few lines
					// down overrides it, and the world position set after this branch is the final
					// one. Only the 1.2 scale survives.
					homeBrand.transform.position = new Vector3(tmp.x , 835 , 0);
					
					// Replaced after the branch by bgScale × 1.4, so in portrait this value never
					// stays.
					homeBG.transform.localScale = new Vector3(bgScale, bgScale, bgScale);
					
					// Unlike the brand and background values, this gradient offset is not set
					// again later, so it is the value that stays.
					homeGradient.transform.localPosition = new Vector3(0 , -669, 1);
					
					homeBrand.transform.localPosition = new Vector3(0, -259, 0);
					
					homeBrand.transform.localScale = new Vector3(1.2f  , 1.2f , 1.2f);
					
					GameObject LORVAVEXLogo = GameObject.Find ("LORVAVEX_logo");
					GameObject helpBtn = GameObject.Find ("btn_help");
					GameObject infoBtn = GameObject.Find ("btn_info");
					
					Vector2 vBtnSize = new Vector2(40, 40);
					
					LORVAVEXLogo.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 76.8f);
					
					
					helpBtn.GetComponent<RectTransform>().sizeDelta = vBtnSize;
					infoBtn.GetComponent<RectTransform>().sizeDelta = vBtnSize;

					// Works out to 0.35 × SW and 0.45 × SW. For SW = 768 that gives 268.8 and
					// 345.6, local to each button's parent, with both at y = -48.
					float helpBtnXPos = (SW/2)+(SW * -0.15f);
					float infoBtnXPos = (SW/2)+(SW * -0.05f);
					
					helpBtn.transform.localPosition = new Vector3(helpBtnXPos, -48, 1);
					infoBtn.transform.localPosition = new Vector3(infoBtnXPos, -48, 1);
					
					
					GameObject helpPanelTitle = GameObject.Find ("help_title");
					// Each FindChild step throws a NullReferenceException if a named child is
					// missing, so these paths must match the scene hierarchy exactly.
					GameObject resizeBtns = GameObject.Find ("help_panel").transform.FindChild("Header").transform.FindChild("background").transform.FindChild("btn_returnhome").gameObject;
					GameObject infoResizeBtns = GameObject.Find ("info_screen").transform.FindChild("info_panel").transform.FindChild("Header").transform.FindChild("background").transform.FindChild("btn_returnhome").gameObject;
					GameObject aboutPanelTitle = GameObject.Find ("moreInfo_title");
					
					Vector2 vSize = new Vector2(28,28);
					resizeBtns.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = vSize;
					infoResizeBtns.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = vSize;
					
					// Section titles and labels are set to 30 and body text to 20 in both the help
					// and about panels.
					helpPanelTitle.transform.FindChild("Text").GetComponent<Text>().fontSize = 30;
					aboutPanelTitle.transform.FindChild("Text").GetComponent<Text>().fontSize = 30;
					
					GameObject getStartedPanel = GameObject.Find ("help_panel_inner");
					getStartedPanel.transform.FindChild("Text_1").gameObject.GetComponent<Text> ().fontSize= 20;
					getStartedPanel.transform.FindChild("Text_2").gameObject.GetComponent<Text> ().fontSize= 20;
					getStartedPanel.transform.FindChild("Text_3").gameObject.GetComponent<Text> ().fontSize= 20;
					getStartedPanel.transform.FindChild("Text_4").gameObject.GetComponent<Text> ().fontSize= 20;
					getStartedPanel.transform.FindChild("Text_5").gameObject.GetComponent<Text> ().fontSize= 20;
					getStartedPanel.transform.FindChild("Text_6").gameObject.GetComponent<Text> ().fontSize= 20;
					
					getStartedPanel.transform.FindChild("label_getStarted").transform.FindChild("txt_started").GetComponent<Text> ().fontSize= 30;
					getStartedPanel.transform.FindChild("label_explore").transform.FindChild("txt_explore").GetComponent<Text> ().fontSize= 30;
					getStartedPanel.transform.FindChild("label_pick").transform.FindChild("txt_pick").GetComponent<Text> ().fontSize= 30;
					getStartedPanel.transform.FindChild("label_settings").transform.FindChild("txt_settings").GetComponent<Text> ().fontSize= 30;
					getStartedPanel.transform.FindChild("label_animations").transform.FindChild("txt_animations").GetComponent<Text> ().fontSize= 30;
					getStartedPanel.transform.FindChild("label_learnMore").transform.FindChild("txt_learnMore").GetComponent<Text> ().fontSize= 30;
					
					Text getStartedTxt = getStartedPanel.transform.FindChild("label_getStarted").transform.FindChild("txt_started").GetComponent<Text> ();
					
					// The multiplier is 1 at every step, so each label ends up with a line spacing
					// of 1.0.
					float getStartedPanelLineSpacing = 1.0f;
					getStartedPanelLineSpacing *= 1;
					getStartedPanel.transform.FindChild("label_learnMore").transform.FindChild("txt_learnMore").GetComponent<Text>().lineSpacing = getStartedPanelLineSpacing;
					getStartedPanelLineSpacing *= 1;
					getStartedPanel.transform.FindChild("label_animations").transform.FindChild("txt_animations").GetComponent<Text>().lineSpacing = getStartedPanelLineSpacing;
					getStartedPanelLineSpacing *= 1;
					getStartedPanel.transform.FindChild("label_settings").transform.FindChild("txt_settings").GetComponent<Text>().lineSpacing = getStartedPanelLineSpacing;
					getStartedPanelLineSpacing *= 1;
					getStartedPanel.transform.FindChild("label_pick").transform.FindChild("txt_pick").GetComponent<Text>().lineSpacing = getStartedPanelLineSpacing;
					getStartedPanelLineSpacing *= 1;
					getStartedPanel.transform.FindChild("label_explore").transform.FindChild("txt_explore").GetComponent<Text>().lineSpacing = getStartedPanelLineSpacing;
					getStartedPanelLineSpacing *= 1;
					getStartedTxt.lineSpacing = getStartedPanelLineSpacing;
					
					
					GameObject aboutPanel = GameObject.Find ("about_subPanel");
					aboutPanel.transform.FindChild("Text_about").gameObject.GetComponent<Text> ().fontSize= 20;
					aboutPanel.transform.FindChild("Text_credits").gameObject.GetComponent<Text> ().fontSize= 20;
					
					aboutPanel.transform.FindChild("label_about").transform.FindChild("txt_about").GetComponent<Text> ().fontSize= 30;
					aboutPanel.transform.FindChild("label_credits").transform.FindChild("txt_credits").GetComponent<Text> ().fontSize= 30;
					
					Text aboutTxt = aboutPanel.transform.FindChild("label_about").transform.FindChild("txt_about").GetComponent<Text> ();
					
					// Both about-panel labels get a line spacing of 1.0.
					float aboutPanelLineSpacing = 1.0f;

					aboutPanel.transform.FindChild("label_credits").transform.FindChild("txt_credits").GetComponent<Text>().lineSpacing = aboutPanelLineSpacing;
					aboutTxt.lineSpacing = aboutPanelLineSpacing;
					
					// The vertical footer is 20% of the screen height tall, for example 204.8 for
					// a 1024-pixel height. Its current sizeDelta width is kept and only the height
					// changes.
					float vFooterHeight = SH * 0.2f;
					
					Vector2 vNavSize = new Vector2(0, vFooterHeight);
					homeVFooter.GetComponent<RectTransform>().sizeDelta = new Vector2(homeVFooter.GetComponent<RectTransform>().sizeDelta[0], vNavSize[1]);
					
					homeVFooter.GetComponent<CanvasGroup>().alpha = 1;
					homeVFooter.GetComponent<CanvasGroup>().interactable = true;
					homeVFooter.GetComponent<CanvasGroup>().blocksRaycasts = true;
					
					homeHFooter.GetComponent<CanvasGroup>().alpha = 0;
					homeHFooter.GetComponent<CanvasGroup>().interactable = false;
					homeHFooter.GetComponent<CanvasGroup>().blocksRaycasts = false;
					
					// Best fit lets Unity shrink the button text to fit its rect. It is set in
					// both width branches, so the vertical footer labels always have it in
					// portrait.
					homeVFooter.transform.FindChild("btn_selectspacecraft").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = true;
					homeVFooter.transform.FindChild("btn_getMarker").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = true;
					
				}else{
					// Wider portrait screens keep their scene-authored sizes; only best fit and
					// the footer swap apply here.
					homeVFooter.transform.FindChild("btn_selectspacecraft").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = true;
					homeVFooter.transform.FindChild("btn_getMarker").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = true;
					
					homeVFooter.GetComponent<CanvasGroup>().alpha = 1;
					homeVFooter.GetComponent<CanvasGroup>().interactable = true;
					homeVFooter.GetComponent<CanvasGroup>().blocksRaycasts = true;
					
					homeHFooter.GetComponent<CanvasGroup>().alpha = 0;
					homeHFooter.GetComponent<CanvasGroup>().interactable = false;
					homeHFooter.GetComponent<CanvasGroup>().blocksRaycasts = false;

				}
				
				
				// In portrait the background is 1.4 times larger than in landscape. For a
				// 1024-pixel height, 0.801 × 1.4 gives about 1.122.
				homeBG.transform.localScale = new Vector3(bgScale * 1.4f, bgScale * 1.4f, bgScale * 1.4f);
				// The final brand placement for both width branches: centred across the width at
				// 85% of the height, higher than the 70% used in landscape.
				homeBrand.transform.position = new Vector3(Screen.width/2 , Screen.height *0.85f, 0);
				
				
				// Both paths only log. The flag goes false after the first portrait relayout in
				// Home mode and stays false, and nothing else here reads it.
				if (setupMainMenuFirstTime == false)
				{
					Debug.Log ("C``````````` setupMainMenuFirstTime == " + setupMainMenuFirstTime);
				}else{
					Debug.Log ("B``````````` setupMainMenuFirstTime == " + setupMainMenuFirstTime);
					setupMainMenuFirstTime = false;
				}
				
			}
			
			Debug.Log ("XXXXX    --  homeBG.transform.localScale: " + homeBG.transform.localScale.x);
			
		}
		// Clears the guard on normal completion so the next orientation change can lay out the
		// screen again.
		isScreenReOrienting = false;
	}
	
}
