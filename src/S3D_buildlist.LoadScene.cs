/*
 * Sets up the scene view for one chosen spacecraft. It hides the overlay panels for
 * pick-by-marker, then loads the model from a Resources prefab or, failing that, from a cached
 * asset bundle file, and adjusts its materials. It then attaches a shadow blob and parents the
 * model under an AR target. LoadGenericSceneWithSelection is a coroutine that takes the
 * selection's JSON entry from json.list, stores it in Globals, lays out the UI and finally calls
 * setLighting and adjustScale. adjustScale reads spacecraftData, so it relies on the coroutine
 * having set it. The Vuforia callbacks show or hide camera video by Globals.Instance.currMode.
 */
using System;
using UnityEngine;
using EasyJSON;
using Vuforia;
using System.IO;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class S3D_buildlist : MonoBehaviour {

	public void setupPickByMarker(){
		Debug.Log ("====== setupPickByMarker()");
		// Picking starts with no model selected.
		Globals.Instance.selectedSpacecraftName = null;
		// A CanvasGroup is fully hidden only with all three settings: alpha 0 alone would still
		// let the invisible panel take touches, so each of the four panels gets alpha,
		// interactable and blocksRaycasts turned off.
		sceneInfo.GetComponent<CanvasGroup> ().alpha = 0;
		sceneInfo.GetComponent<CanvasGroup> ().interactable = false;
		sceneInfo.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		sceneMenu.GetComponent<CanvasGroup> ().alpha = 0;
		sceneMenu.GetComponent<CanvasGroup> ().interactable = false;
		sceneMenu.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		animPanel.GetComponent<CanvasGroup> ().alpha = 0;
		animPanel.GetComponent<CanvasGroup> ().interactable = false;
		animPanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		scalePanel.GetComponent<CanvasGroup> ().alpha = 0;
		scalePanel.GetComponent<CanvasGroup> ().interactable = false;
		scalePanel.GetComponent<CanvasGroup> ().blocksRaycasts = false;

		GameObject header_label = GameObject.Find ("title_model");
		header_label.transform.GetComponent<Text> ().text = "Pick By Marker";

		// On screens up to 1024 px wide the header is sized to 9.5% of the screen height; for
		// example, a 768 px high screen gives a 72.96 px bar, and the back button image gets that
		// height with a fixed 120 px width.
		if (Screen.width <= 1024) {
			float dims;
			dims = float.Parse (Screen.height.ToString ());
			float barHeight = dims * 0.095f;
			headerDimensions = new Vector2 (0, barHeight);
			// FindChild walks names one level at a time, so the path
			// scene_panel/Header/background/title_model and btn_back/Image must exist exactly as
			// written.
			GameObject header = GameObject.Find ("scene_panel").transform.FindChild ("Header").gameObject;
			header.GetComponent<RectTransform> ().sizeDelta = headerDimensions;
			GameObject bkgr = header.transform.FindChild ("background").transform.FindChild ("title_model").gameObject;
			bkgr.GetComponent<Text> ().fontSize = 30;
			bkgr.transform.localPosition = new Vector3 (0, 5, 0);
			GameObject back = header.transform.FindChild ("background").transform.FindChild ("btn_back").transform.FindChild ("Image").gameObject;
			Vector2 newSize = new Vector2 (120, barHeight);
			back.GetComponent<RectTransform> ().sizeDelta = newSize;

		}
	}

	public void hideScaleMenu(){
		// GameObject.Find only returns active objects, so both scale_menu and scene_menu must be
		// active in the hierarchy when this is called. The scale menu is hidden the same
		// three-part CanvasGroup way as the panels above.
		var scaleContainer = GameObject.Find ("scale_menu");
		GameObject sceneContainer = GameObject.Find ("scene_menu");
		sceneContainer.SetActive (true);
		scaleContainer.GetComponent<CanvasGroup> ().alpha = 0;
		scaleContainer.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		scaleContainer.GetComponent<CanvasGroup> ().interactable = false;
	}

	/// <summary>
	/// Makes selected child parts of a model invisible: each child whose name exactly matches an
	/// entry below gets its first material switched to the legacy transparent diffuse shader, and
	/// its colour alpha is set to 0 with RGB kept.
	/// </summary>
	public void hideCubeJoints(GameObject modelLoaded) {
		bool isCached = true;
		// list of Cube objects to be made invisible  (hiding cube joints)
		List<string> MerCubeList = new List<string>();

		MerCubeList.Add ("panels_left");
		MerCubeList.Add ("panels_right");

		MerCubeList.Add ("Cube_010");
		MerCubeList.Add ("Cube_008");
		MerCubeList.Add ("Cube_007");
		MerCubeList.Add ("Cube_012");
		MerCubeList.Add ("Cube_006");
		MerCubeList.Add ("Cube_029");
		MerCubeList.Add ("Cube_025");
		MerCubeList.Add ("Cube_022");
		MerCubeList.Add ("Cube_005");
		MerCubeList.Add ("Cube_003");
		MerCubeList.Add ("Cube_021");
		MerCubeList.Add ("Cube_004");
		MerCubeList.Add ("Cube_000");
		MerCubeList.Add ("Cube_001");
		MerCubeList.Add ("Cube_009");
		MerCubeList.Add ("Cube_002");
		MerCubeList.Add ("Cube_020");
		MerCubeList.Add ("Cube");

		// GetComponentsInChildren<Transform> includes the model's own root transform as well as
		// every descendant.
		Component[] allChildren = modelLoaded.GetComponentsInChildren<Transform>(); 
		foreach (Transform t in allChildren) {
			// With isCached true, this branch only logs, for names containing "Cube" or "cube",
			// whether the name is in the list; it changes nothing.
			if ((t.name.Contains ("Cube") | t.name.Contains ("cube")) == isCached) {
				Debug.Log ("t.name: " + t.name) ;

				if (MerCubeList.Contains (t.name)) {
					Debug.Log (" ******* MerCubeList contains " + t.name);
				} else {
					Debug.Log (" ******* MerCubeList DOES NOT contain " + t.name);
				}

			}

			// Matching is by exact name, so "Cube" hides only a child called exactly "Cube", not
			// "Cube_001". Every matched transform must carry a Renderer.
			foreach (string mercubeitem in MerCubeList) {
				if (t.name == mercubeitem) {
					t.GetComponent<Renderer> ().materials[0].shader = Shader.Find ("Legacy Shaders/Transparent/Diffuse");

					Color currColorCube = t.GetComponent<Renderer> ().materials[0].color;
					Debug.Log ("#####  111 " + mercubeitem + " shader: " + t.GetComponent<Renderer> ().materials[0].color);

					// Alpha 0 makes the part invisible only because the shader was switched to a
					// transparent one just above.
					t.GetComponent<Renderer> ().materials[0].color = new Color (currColorCube.r, currColorCube.g, currColorCube.b, 0);
					Debug.Log ("#####  222 " + mercubeitem + " shader: " + t.GetComponent<Renderer> ().materials[0].color);

				}
			}
		}
	}

	public IEnumerator LoadGenericSceneWithSelection(string selection, string model){

		// IndexOf gives the position of the selection in spacecrafts, and that position is used
		// directly as the index into json.list, so both lists must keep the same order. A name not
		// in spacecrafts gives -1.
		selectionIdx = spacecrafts.IndexOf (selection);
		Debug.Log ("selectionIdx: " + selectionIdx);

		int overwriteUserSelection = selectionIdx;

		spacecraftData = json.list[overwriteUserSelection];  
		Globals.Instance.setSelection (json.list [overwriteUserSelection], overwriteUserSelection);
		// spacecraftData is re-read from Globals after setSelection, so the rest of the coroutine
		// uses whatever Globals stores as the selected spacecraft.
		spacecraftData = Globals.Instance.selectedSpacecraft;
		Debug.Log ("88888888  --spacecraftData = Globals.Instance.selectedSpacecraft:  " + spacecraftData.GetField ("description") + "  --selectionIdx: " + selectionIdx);
		Debug.Log ("A88888888A  --spacecraftData = Globals.Instance.selectedSpacecraft:  shadow_scale: " + spacecraftData.GetField ("shadow_scale"));
		layoutGenericScene (selection, model);
		hideScaleMenu ();        
		GameObject modelWrapper = GameObject.Find ("Manual_Mode_R");

		// Clears the previous model under Manual_Mode_R before a new one is loaded.
		DestroyChildren (modelWrapper.transform);

		string assetName = string.Empty;

		GameObject obj;
		if (Globals.Instance.isPickMode) {			
			GameObject ButonContainer = GameObject.Find ("scene_menu").transform.FindChild ("btn_manualMode").transform.gameObject;
			ButonContainer.SetActive (false);
			// The cut always drops the last six characters once "_model" appears anywhere; for
			// example "MRO_model" becomes "MRO", the prefab path becomes Prefabs/MRO and assetName
			// becomes "mro".
			if (model.Contains ("_model")) {
				model = model.Substring (0, model.Length - 6); // ditch '_model'
				Debug.Log (">>>>>>>  after substring... model is now: " + model);
			}
			Debug.Log ("Pick Mode: " + model);
			assetName = model.ToLower ();
			obj = Resources.Load ("Prefabs/" + model) as GameObject;
		} else {
			GameObject ButonContainer = GameObject.Find ("scene_menu").transform.FindChild ("btn_manualMode").transform.gameObject;
			ButonContainer.SetActive (true);
			// Outside pick mode the prefab name comes from the BtnPressed component on the UI
			// object named after the selection, so that object must be active and carry the
			// component.
			BtnPressed ThisContainer = GameObject.Find (selection).GetComponent<BtnPressed> ();
			assetName = ThisContainer.modelName.ToLower ();
			Debug.Log (">>>>>>   ThisContainer.modelName = " + ThisContainer.modelName);
			obj = Resources.Load ("Prefabs/" + ThisContainer.modelName) as GameObject;
			if (obj != null) {
				Debug.Log ("Model Name trying to load: " + obj.name);
			}
		}

		// Both start as empty scene objects and are replaced by the loaded model and the shadow
		// blob on the paths below.
		GameObject prefabShadow = new GameObject();
		GameObject modelLoaded = new GameObject();
		// No prefab of that name in Resources, so the model is loaded from a .unity3d bundle file
		// under persistentDataPath instead.
		if (obj == null) {
	
			// Caching.CleanCache returns false when the cache is in use, in which case cached
			// bundles stay.
			if (Caching.CleanCache ()) {
				Debug.Log ("Successfully cleaned the cache.");
			} else {
				Debug.Log ("Cache is being used.");
			}

			Debug.Log("model " + assetName + " not in Resources, trying for an asset bunndle");
			assetURL = Application.persistentDataPath + saveToPath + model + ".unity3d";

			if (!File.Exists (assetURL)) {
				Debug.Log ("File: " + assetURL + " does not exist!!!!!!");
			} else {
				Debug.Log ("File: " + assetURL + " Exists.  -- Created on: ");            
			} 

			assetURL = "file:///" + assetURL;
			Debug.Log ("77777");
			// Unloads any bundle held in liveAssetBundle together with objects loaded from it,
			// before the new one is requested.
			if (liveAssetBundle != null) {
				liveAssetBundle.Unload (true);
			}

			Debug.Log ("88888");
			Debug.Log ("Caching.ready: " + Caching.ready);
			// Version 1 is passed for every URL, so a bundle already cached under the same URL and
			// version is reused rather than read again.
			WWW assetWWW = WWW.LoadFromCacheOrDownload (assetURL, 1);

			loadingAssetBundle = true;
			// Polls every 10 ms until the load finishes or reports an error. On error the
			// coroutine releases the request and exits with no model placed.
			while (!assetWWW.isDone && assetWWW.error == null) {
				Debug.Log ("3333 -DownloadBundleFromServer. www.progress: " + assetWWW.progress);
				yield return new WaitForSeconds (0.01f);      
			}
			Debug.Log ("--- ABC 123 ---");
			if (assetWWW.error != null) {
				Debug.LogError ("WWW " + assetWWW.url + " download had an error: " + assetWWW.error);
				loadingAssetBundle = false;
				assetWWW.Dispose ();
				yield break;
			}
			loadingAssetBundle = false;            
			// OnVuforiaStarted checks this value, so from here on the camera video is turned on
			// when the AR camera starts.
			Globals.Instance.currMode = "Scene";
			Debug.Log ("99999");
			AssetBundle assetBundle = assetWWW.assetBundle;

			Debug.Log ("AAAAA");
			if (assetBundle == null) {
				Debug.Log ("############AB " + assetURL + " :: NULL");
			}
			if (assetBundle != null) {
				var allMyAssetsNames = assetBundle.GetAllAssetNames ();
				Debug.Log ("Looking for asset " + assetName + " in assetBundle");
				foreach (string thisAssetName in allMyAssetsNames) {
					Debug.Log ("Asset Bundle contains asset: " + thisAssetName);
				}
				// The asset is looked up by the lowercased assetName; when it is absent obj is not
				// replaced.
				if (assetBundle.Contains (assetName)) {
					Debug.Log ("assetBundle.Contains: " + assetName);
					obj = Instantiate (assetBundle.LoadAsset (assetName)) as GameObject;
				} else {
					Debug.Log ("assetBundle. == null for " + assetName);
				}
				assetWWW.Dispose ();

				// Instantiate names the copy with a "(Clone)" suffix, and the model is found again
				// by that name.
				modelLoaded = GameObject.Find(obj.name);
				Debug.Log ("obj.name: " + obj.name);
				Debug.Log ("****************  Application.temporaryCachePath: " + Application.temporaryCachePath);
				Debug.Log ("modelLoaded.name: " + modelLoaded.name);

				// Models with a _root child have that root part hidden: OCO2 and calipso models
				// first get the transparent shader, MER models also get their cube joints hidden,
				// and for all of them the _root material's alpha is set to 0.
				if (modelLoaded.transform.FindChild ("_root") != null) {
					if ((modelLoaded.name.Contains ("OCO2")) || (modelLoaded.name.Contains ("calipso"))) {
						Debug.Log ("#####  000 _root material: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].name + "  -- root Shader: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].shader.name);
						modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].shader = Shader.Find ("Legacy Shaders/Transparent/Diffuse");
						Debug.Log ("#####  111 _root material: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].name + "  -- root Shader: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].shader.name);
					}
					if (modelLoaded.name.Contains ("MER")) {
						Debug.Log ("XXXXXXXXXXXXXXX  -- running hideCubeJoints for " + modelLoaded.name);
						hideCubeJoints (modelLoaded);
					}
					Color currColor = modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials [0].color;
					Debug.Log ("#####  111 _root shader: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials[0].color);
					modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials[0].color = new Color (currColor.r, currColor.g, currColor.b, 0);
					Debug.Log ("#####  222 _root shader: " + modelLoaded.transform.FindChild ("_root").GetComponent<Renderer> ().materials[0].color);
				} else {
					Debug.Log ("modelLoaded.transform.FindChild(\"_root\") == null");
					// Without a _root child only the Hubble clone is handled, by making its own
					// top-level renderer transparent; the name still carries "(Clone)" here
					// because renaming comes later.
					if (modelLoaded.name.Equals ("Hubble(Clone)")) {
						Debug.Log ("Hubble_model ---  Disabling cube without root name...");
						modelLoaded.transform.GetComponent<Renderer> ().materials[0].shader = Shader.Find ("Legacy Shaders/Transparent/Diffuse");
						Color currColor = modelLoaded.GetComponent<Renderer> ().materials[0].color;
						modelLoaded.transform.GetComponent<Renderer> ().materials[0].color = new Color (currColor.r, currColor.g, currColor.b, 0);
					}
				}

				// Unload(false) releases the bundle but keeps the model already instantiated from
				// it.
				assetBundle.Unload (false);
				Debug.Log ("BBBBB");
				Debug.Log ("``````AAA modelLoaded.name: " + modelLoaded.name);
				// "MRO(Clone)" becomes "MRO_model", and a name without "Clone" just gets "_model"
				// appended. The name checks for the shadow and for the target choice below depend
				// on this form.
				if (modelLoaded.name.Contains ("Clone")) {
					modelLoaded.name = modelLoaded.name.Replace ("(Clone)", "_model");
					obj.name = obj.name.Replace ("(Clone)", "_model");
				} else {
					modelLoaded.name = modelLoaded.name + "_model";
				}
				Debug.Log ("``````BBB modelLoaded.name: " + modelLoaded.name);

				Debug.Log ("modelLoaded.name: " + modelLoaded.name);
				prefabShadow = Instantiate (Resources.Load ("Prefabs/ShadowBlob")) as GameObject;
				prefabShadow.name = "ShadowBlob";
				Debug.Log ("EEEEE");
				// For these models the shadow blob's renderer is turned off and the blob is left
				// unparented. All other models carry the blob as a child so it moves and scales
				// with them.
				if ( (modelLoaded.name == "Rover_model") || (modelLoaded.name == "SMAP_model") || (modelLoaded.name == "MER_model") || (modelLoaded.name == "DSN_70M_model") ) {
					prefabShadow.transform.GetComponent<MeshRenderer> ().enabled = false;
					Debug.Log ("AA~~~~~~~~~~~~~~~~~~~~~~~~~ modelLoaded.name: " + modelLoaded.name);
				} else {
					Debug.Log ("BB~~~~~~~~~~~~~~~~~~~~~~~~~ modelLoaded.name: " + modelLoaded.name);
					Debug.Log ("#######  A prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + modelLoaded.transform.localRotation.eulerAngles);
						prefabShadow.transform.SetParent (modelLoaded.transform);
					Debug.Log ("#######  B prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + modelLoaded.transform.localRotation.eulerAngles);
					Debug.Log ("BB~~~~~~~~~~~~~~~~~~~~~~~~~ modelLoaded.parent.name: " + modelLoaded.transform.parent);
				}
				Debug.Log ("CCCCC");
				// This parent is provisional: the block after both loading paths sets the final
				// parent for every mode.
				if (Globals.Instance.modelType == "Launch") {
					modelLoaded.transform.SetParent (defaultTarget.transform.FindChild ("rockets_T").gameObject.transform);
				} else {
					modelLoaded.transform.SetParent (defaultTarget.transform);
				}
				Debug.Log ("DDDDDD");
				Globals.Instance.currModel = modelLoaded.name;
				Debug.Log ("EEEEEE");
				Debug.Log ("GGGGGG  --modelLoaded.name: " + modelLoaded.name);
			} else {
				Debug.Log ("AssetBundle from " + assetURL + " IS NULL!!!!");
			}

		} else {
			Debug.Log ("DDDDDD   -- obj.name: " + obj.name);
			// The clone gets obj.name plus "(Clone)", which is how the next line finds it before
			// renaming it to the "_model" form.
			Instantiate (obj);
			modelLoaded = GameObject.Find (obj.name + "(Clone)");
			modelLoaded.name = modelLoaded.name.Replace ("(Clone)", "_model");
			prefabShadow = Instantiate (Resources.Load ("Prefabs/ShadowBlob")) as GameObject;
			prefabShadow.name = "ShadowBlob";
			Debug.Log ("AA~~~~~~~~~~~~~~~~~~~~~~~~~ modelLoaded.name: " + modelLoaded.name);
			// Same shadow rule as the bundle path, with DSN_34M_model also in the list here.
			if ( (modelLoaded.name == "Rover_model") || (modelLoaded.name == "SMAP_model") || (modelLoaded.name == "MER_model") || (modelLoaded.name == "DSN_70M_model")|| (modelLoaded.name == "DSN_34M_model") ) {
				prefabShadow.transform.GetComponent<MeshRenderer> ().enabled = false;
			} else {
				Debug.Log ("#######  A prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + modelLoaded.transform.localRotation.eulerAngles);
				prefabShadow.transform.SetParent (modelLoaded.transform);
				Debug.Log ("#######  B prefabShadow.transform.localRotation: " + prefabShadow.transform.localRotation.eulerAngles + "  -- prefabShadow.transform.parent.localRotation: " + modelLoaded.transform.localRotation.eulerAngles);
			}
		}
		Debug.Log ("AAAAA -- modelLoaded.name: " + modelLoaded.name);
		// In pick mode each known model moves under its own marker target. A model not named here
		// keeps the parent it already has: the default target after a bundle load, or none after a
		// Resources load.
		if (Globals.Instance.getPickMode ()) {
			Debug.Log ("AAAA  --- Globals.Instance.getPickMode: " + Globals.Instance.getPickMode());
			if ( modelLoaded.name == "Rover_model") {
				modelLoaded.transform.SetParent (roverTarget.transform.FindChild ("rover_wrapper").transform);
				GameObject tempthing = roverTarget.transform.FindChild ("rover_wrapper").transform.FindChild ("Rover_model").gameObject;
				// The rover is duplicated. The clone, named as the original, keeps the rover
				// target, and the original moves to the default target's wrapper.
				Instantiate (tempthing, tempthing.transform.parent).name = "Rover_model";
				tempthing.transform.SetParent (defaultTarget.transform.FindChild ("rover_wrapper").transform);
				// The object under the default target's rover_wrapper is found again by name and
				// named "Rover_model", so both rover copies carry the same name.
				tempthing = defaultTarget.transform.FindChild ("rover_wrapper").transform.FindChild ("Rover_model").gameObject;
				tempthing.name = "Rover_model";
			} else if (modelLoaded.name == "Maven_model") {
				modelLoaded.transform.SetParent (mavenTarget.transform);
			} else if (modelLoaded.name == "MODY_model") {
				modelLoaded.transform.SetParent (odysseyTarget.transform);
			} else if (modelLoaded.name == "MRO_model") {
				modelLoaded.transform.SetParent (mroTarget.transform);
			} else if (modelLoaded.name == "Descent_model") {
				modelLoaded.transform.SetParent (descentTarget.transform);
			}  
		} else if (Globals.Instance.modelType == "Launch") {
			modelLoaded.transform.SetParent (rocket_T.transform);
			// After moving under rocket_T, the model is looked up again by name as a child of
			// rocket_T, and the rocket stage restarts at 1.
			modelLoaded = rocket_T.transform.FindChild (modelLoaded.name).gameObject;
			Globals.Instance.currRocketStage = 1;
		} else {
			modelLoaded.transform.SetParent (defaultTarget.transform);
			modelLoaded = defaultTarget.transform.FindChild (modelLoaded.name).gameObject;
		}
		Debug.Log ("modelLoaded.parent: " + modelLoaded.transform.parent.name);
		// currModel and selectedSpacecraftName are set from the final "_model" name, which the
		// animation setup below can read.
		Globals.Instance.currModel = modelLoaded.name;
		Globals.Instance.selectedSpacecraftName = modelLoaded.name;
		checkInitialAnimState ();
		configureAnimationGUIPanel ();
		// Each animation listed in the selection's JSON is rewound by name on the model's
		// Animation component, so the model needs that component. An empty list rewinds nothing.
		JSONObject spacecraftAnimations = spacecraftData.GetField ("animations");
		for (int i = 0; i < spacecraftAnimations.Count; i++) {
			Debug.Log ("Rewinding Animation " + spacecraftAnimations[i].GetField ("name") + " in object " + modelLoaded.name);
			modelLoaded.GetComponent<Animation> ().Rewind (spacecraftAnimations [i].GetField ("name").str);	
		}
		Globals.Instance.selectedSpacecraftName = modelLoaded.name;
		Debug.Log ("XXXX1: Globals.Instance.selectedSpacecraftName: " + Globals.Instance.selectedSpacecraftName);
		// Taken off first, so repeated selections keep one registration each.
		VuforiaBehaviour.Instance.UnregisterVuforiaStartedCallback(OnVuforiaStarted);
		VuforiaBehaviour.Instance.UnregisterOnPauseCallback(OnPaused);
		VuforiaBehaviour.Instance.RegisterVuforiaStartedCallback(OnVuforiaStarted);
		VuforiaBehaviour.Instance.RegisterOnPauseCallback(OnPaused);
		// Lighting and scale come last, once the model has its final parent and name.
		setLighting (modelLoaded, prefabShadow);
		adjustScale (modelLoaded);
	}

	public void adjustScale(GameObject modelLoaded){
		// Position, then scale, come from the local_position and local_scale vectors in the
		// selected spacecraft's JSON. local_rotation is only logged here, not applied.
		modelLoaded.transform.localPosition = jsonObjectToVector3 (spacecraftData.GetField ("local_position"));
		// The JSON position is stored as both trackablePosition and currentTrackablePosition
		// before moveModelForARHiding runs, so they hold the position from the data, not any
		// offset that call applies.
		currentTrackablePosition = trackablePosition = modelLoaded.transform.localPosition;
		Debug.Log ("-------->>>>>>>>  currentTrackablePosition: " + currentTrackablePosition);
		moveModelForARHiding (false);
		modelLoaded.transform.localScale = jsonObjectToVector3 (spacecraftData.GetField ("local_scale"));
		Debug.Log ("spacecraftData.GetField (\"model\")" + spacecraftData.GetField ("model"));
		Debug.Log ("<>Model: " + modelLoaded.name + "<>Rot: " + Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField ("local_rotation"))) + "<>Scale: " + jsonObjectToVector3(spacecraftData.GetField ("local_scale")) + "<>Pos: " + jsonObjectToVector3(spacecraftData.GetField ("local_position")));
	}  // end adjustscale


	/// <summary>
	/// The AR camera has started: its video shows in the viewer only, not behind the menus.
	/// </summary>
	void OnVuforiaStarted(){
		// currMode is "Scene" only after a scene load has set it, as the bundle path does, so in
		// other modes the camera starts with its video off.
		if (Globals.Instance.currMode == "Scene") {
			enableARvideo ();
		} else {
			disableARvideo ();
		}
	}

	/// <summary>
	/// The app was paused or resumed: the camera video stops with it and comes back as at start.
	/// </summary>
	void OnPaused(bool paused){
		if (paused) {
			disableARvideo ();
		} else {
			// On resume the start logic runs again, so the video returns only when the app is
			// still in Scene mode.
			OnVuforiaStarted ();
		}
	}

}
