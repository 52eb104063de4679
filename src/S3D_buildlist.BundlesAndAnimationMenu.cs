using UnityEngine;
using EasyJSON;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

using Debug=UnityEngine.Debug;

public partial class S3D_buildlist : MonoBehaviour {

	public void moveModelForARHiding(bool hideModel){
		// Cancel the move if hideModel is TRUE, and the trackablePosition variable is being populated with a continuous stream
		// of updates of the Trackable by the MenuButton Touch method  [trackablePosition != null]
		// This allows us to leave the manual override as a function of the AR Mode, but show when the MenuButton Touch method is detected
		// value will be valid only in these conditions
		if (hideModel && isTrackableFound) {
			return;
		}

		if (hideModel) {
			currentTrackablePosition = new Vector3(0, 0, 1000);
		} else {
			currentTrackablePosition = trackablePosition;
		}

		GameObject currModelRef = GameObject.Find(Globals.Instance.currModel);

		if (currModelRef == null) {
			return;
		}


		
		Debug.Log ("##### 111 moveModelForARHiding() --  hideModel: "+hideModel+"  localPosition: "+currModelRef.transform.localPosition+"  --  trackablePosition: "+trackablePosition);
		currModelRef.transform.localPosition = currentTrackablePosition;
		Debug.Log ("##### 222 moveModelForARHiding() --  hideModel: "+hideModel+"  localPosition: "+currModelRef.transform.localPosition+"  --  trackablePosition: "+trackablePosition);
	}



	public bool isFirstRun(){
		
		string path = Application.persistentDataPath + "/" + "version.5.7" ;
		string[] allPaths;
		
		if (Directory.Exists(Application.persistentDataPath)){
			allPaths = Directory.GetFiles(Application.persistentDataPath);

			foreach(string obj in allPaths){
				
				if (obj.Equals(path)){
					Debug.Log ("isFirstRun() --  checking file "+obj);
					return false;
				}
			}
			
			
			Debug.Log ("isFirstRun() -- This is the first run!!!!  file "+path+"   NOT FOUND!!!");
			
			//Create a small File to tell us this was a First Run - V4.2
			try {
			System.IO.File.WriteAllBytes(path, new byte[] {0,1});
			}catch (Exception e) {
				Debug.Log (e.Message + "  --- Error saving file " + path);
			}
			
			return true;
			
		}else{
			return true;
		}
	}

	public void deleteAllAssetBundles(){

		string path = Application.persistentDataPath + saveToPath ;
		string[] allPaths;

		if (Directory.Exists(path)){
			allPaths = Directory.GetFiles(path);
			foreach(string obj in allPaths){
				Debug.Log ("deleteAllAssetBundles() -- Deleting file: "+obj);
				File.Delete(obj);
			}
		}
	}
	
	public IEnumerator DownloadBundleFromServer(string saveAs, string name, string parent){
		string ABDirectory = string.Empty;

		// add the platform specific lib for dynamic third Fetch
		#if UNITY_ANDROID
			Debug.Log ("UNITY_ANDROID");
			ABDirectory = "android/";
		#elif UNITY_IPHONE
		ABDirectory = "";
		#elif UNITY_STANDALONE_WIN
		ABDirectory = "windows/";
		#elif UNITY_WEBPLAYER
		ABDirectory = "windows/";
		#else
		ABDirectory = string.Empty;
		#endif

		if (liveAssetBundle != null){
			liveAssetBundle.Unload(true);
		}

		///////////////////////////////////////
		//
		// NEW S3D 4.9.5 - We are getting ready to download ALL of the spacecraft as ONE.  If Parent is NOT NULL, then we are DOWNLOADING a single one.
		// if Parent == NULL, we are downloading the list to modelNames
		//

		List<string> names = new List<string>();

		if (parent.CompareTo(string.Empty) == 0){
			names = modelNames;
		}else{
			names.Add(name);
		}


		foreach (string scName in names){
			/////////////////////
			//
			// Use www.progress and display the downloadProgress to the titleText on the download and make sure that the soon to be future
			// clickable only is interactable after the Complete

			GameObject TitleTextGO = DownlloadButtonTrackingList[scName].transform.GetComponent<Button>().transform.FindChild("wrapper").transform.FindChild("title").gameObject;
			string titleText = TitleTextGO.transform.GetComponent<Text>().text;

			// if we've stored the name key on our download, remove it from the downloadAllList here! Otherwise, leave it in and go to the next step


			string url = assetBundleBaseUrl + "/" + ABDirectory + scName + ".unity3d";

			Debug.Log ("What's that, did you need something from: "+url+" --saveAs: "+saveAs+" --name: "+name+" --parent: "+parent);
			
			WWW bundleWww = new WWW(url);
			while ((!bundleWww.isDone) && (bundleWww.error == null)){
				Debug.Log("3333 -DownloadBundleFromServer. www.progress: " + bundleWww.progress);

				TitleTextGO.transform.GetComponent<Text>().text = titleText+" "+ string.Format("{0:#0%} ", bundleWww.progress);


				yield return new WaitForSeconds(0.1f);
			}
			if (bundleWww.error != null){
				Debug.LogError("WWW " + bundleWww.url + " download had an error: " + bundleWww.error);
				TitleTextGO.transform.GetComponent<Text>().text = titleText;
				bundleWww.Dispose();
				yield break;
			}

			Debug.Log ("4444 -DownloadBundleFromServer");
			// Lets make a folder called SC3DAssets in the LocalStorage
			string savePath = Application.persistentDataPath + saveToPath;

			Debug.Log ("5555 -DownloadBundleFromServer");
			if (!Directory.Exists(savePath)){
				Directory.CreateDirectory(savePath);
				Debug.Log ("Creating path: "+savePath+" to store downloads");
			}
			
			//the file is keyed by the name of the model being saved
			string filePath = Application.persistentDataPath + saveToPath  + scName + ".unity3d";
			
			//Added V4.7
			if (System.IO.File.Exists(filePath) == false){
				Debug.Log ("Gonna save payload here now, without deleting anything: "+filePath);
				File.WriteAllBytes(filePath, bundleWww.bytes);
			}else{
				Debug.Log ("Gonna save payload here now: "+filePath);
				File.Delete(filePath);
				File.WriteAllBytes(filePath, bundleWww.bytes);
			}

			#region add_to_spacecraft_lists

			if (downloadAllList.ContainsKey(scName)){
				downloadAllList.Remove(scName);
			}
			spacecraftList.Add(scName);
			downloadableItemIdx = downloadableSpacecraft.IndexOf(scName);
			downloadableSpacecraft.RemoveAt(downloadableItemIdx);

			// The container list runs alongside downloadableSpacecraft, as in DownloadAll.
			downloadableSpacecraftListContainer.RemoveAt(downloadableItemIdx);
			
			bundleWww.assetBundle.Unload(true);
			bundleWww.Dispose();

			TitleTextGO.transform.GetComponent<Text>().text = titleText;
			DownlloadButtonTrackingList[scName].transform.GetComponent<Button>().interactable = true;
			DownlloadButtonTrackingList[scName].transform.GetComponent<Button>().transform.FindChild("wrapper").GetComponent<CanvasGroup>().alpha = 1f;
			DownlloadButtonTrackingList[scName].transform.FindChild("btn_download").gameObject.SetActive(false); 
			#endregion //add_to_spacecraft_lists
			}
	}

	public void clearModels(){
		DestroyChildren(manualMode_R.transform);
		
		DestroyChildren(defaultTarget.transform);
		DestroyChildren(defaultTarget.transform.FindChild("rockets_T").transform);
		DestroyChildren(defaultTarget.transform.FindChild("rover_wrapper").transform);
		
		DestroyChildren(mavenTarget.transform);
		DestroyChildren(odysseyTarget.transform);
		DestroyChildren(mroTarget.transform);
		DestroyChildren(descentTarget.transform);
		
		DestroyChildren(roverTarget.transform);
		DestroyChildren(roverTarget.transform.FindChild("rover_wrapper").transform);
		
		Globals.Instance.currModel = "";
		if (Globals.Instance.isPickMode){
			manualAlertPanel.GetComponent<CanvasGroup>().alpha = 0;
			rocket_T.transform.localScale = new Vector3(1,1,1);
			
			GameObject go = defaultTarget.transform.FindChild("rover_wrapper").gameObject;
			go.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			
			Globals.Instance.isManualMode = false;
			Globals.Instance.currMode = "Scene";
			
			
			Globals.Instance.roverArmOut = false;
			Globals.Instance.roverAntennaOut = false;
			Globals.Instance.roverMastOut = false;
			Globals.Instance.roverTurned = false;
		}
		
	}
	
	public void PositionModelForManualMode(GameObject go){
		Globals global = Globals.Instance;
		
		Debug.Log ("PositionModelForManualMode  go.name: "+go.name+" -- globalRef.selectedSpacecraft: "+global.selectedSpacecraft.GetField("name"));
		go.transform.SetParent(manualMode_R.transform);
		go.transform.localPosition = jsonObjectToVector3(global.selectedSpacecraft.GetField("manual_local_position"));
		go.transform.localScale = jsonObjectToVector3(global.selectedSpacecraft.GetField("manual_local_scale"));
		go.transform.localRotation = Quaternion.Euler(jsonObjectToVector3(global.selectedSpacecraft.GetField("manual_local_rotation")));
	}
	
	
	public void PositionModelForRegularMode(GameObject go){
		go.transform.localPosition = jsonObjectToVector3(spacecraftData.GetField("local_position"));
		Debug.Log("spacecraftData.GetField (\"local_scale\").x: "+jsonObjectToVector3(spacecraftData.GetField("local_scale")).x);
		go.transform.localScale = jsonObjectToVector3(spacecraftData.GetField("local_scale"));
		
		Debug.Log("loaded: "+Globals.Instance.currModel+" and Scale: ("+go.transform.localScale.x+", "+go.transform.localScale.y+", "+go.transform.localScale.z+")");
		if(Globals.Instance.currModel!="Rover_model"){
			go.transform.localRotation = Quaternion.Euler(jsonObjectToVector3(spacecraftData.GetField("local_rotation")));
			
			if(Globals.Instance.currModel=="ATLAS_V551_model"){
				addOncetoIgnoreChildrenList("Thruster_Collider");
				addOncetoIgnoreChildrenList("Gantry_Collider");
				addOncetoIgnoreChildrenList("Tunnel Smoke");
				addOncetoIgnoreChildrenList("Gantry Smoke");
				addOncetoIgnoreChildrenList("Atlas Thruster");
				addOncetoIgnoreChildrenList("Centaur Thruster");
				addOncetoIgnoreChildrenList("thruster_fan_1");
				addOncetoIgnoreChildrenList("thruster_fan_2");
				addOncetoIgnoreChildrenList("thruster_fan_3");
				addOncetoIgnoreChildrenList("thruster_fan_4");
				addOncetoIgnoreChildrenList("thruster_fan_5");
				addOncetoIgnoreChildrenList("solid_01 Thruster");
				addOncetoIgnoreChildrenList("solid_02 Thruster");
				addOncetoIgnoreChildrenList("solid_03 Thruster");
				addOncetoIgnoreChildrenList("solid_04 Thruster");
				addOncetoIgnoreChildrenList("solid_05 Thruster");
				addOncetoIgnoreChildrenList("liquid_01 Thruster");
				addOncetoIgnoreChildrenList("liquid_02 Thruster");
			}else if(Globals.Instance.currModel=="DeltaIIHeavy_model"){
				addOncetoIgnoreChildrenList("Delta_Gantry Smoke");
				addOncetoIgnoreChildrenList("Delta_Tunnel Smoke");
				addOncetoIgnoreChildrenList("tunnel fire");
				addOncetoIgnoreChildrenList("Delta_Thruster");
				addOncetoIgnoreChildrenList("Delta_Liquid Thruster");
				addOncetoIgnoreChildrenList("Delta_solid_04 thruster");
				addOncetoIgnoreChildrenList("Delta_solid_05 thruster");
				addOncetoIgnoreChildrenList("Delta_solid_06 thruster");
				addOncetoIgnoreChildrenList("Delta_Thruster Collider");
				addOncetoIgnoreChildrenList("Delta_Gantry Collider");
				addOncetoIgnoreChildrenList("ShadowBlob");
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_04)");
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_05)");
				addOncetoIgnoreChildrenList("Poofy Thruster (solid_06)");
			}
		}
	}
	
	public void checkInitialAnimState(){
		//Check to see if the Model has an Animation Trigger to Play.
		JSONObject initialAnimState = spacecraftData.GetField("initialAnimState");
		if (initialAnimState.type != JSONObject.Type.NULL){
			string prefabName = spacecraftData.GetField("model").str;
			string animationName = initialAnimState.GetField("animation_name").str;
			
			Debug.Log ("checkInitialAnimState -- prefabName: "+prefabName+" --  animationName: "+animationName);
			int time = int.Parse(initialAnimState.GetField("time").ToString());
			int speed = int.Parse(initialAnimState.GetField("speed").ToString());
			GameObject go = GameObject.Find(prefabName+"_model");
			if (go == null){
				Debug.Log("Cannot Find "+prefabName+"_model ");
				return;
			}

			anim = go.GetComponent<Animation>();
			anim[animationName].time = time;
			anim[animationName].speed = speed;
			anim.Play(animationName);
			Debug.Log("Playing Animation ----- "+animationName);
		}	
	}
	
	/// <summary>
	/// A model with no animations: the animation menu and the button that opens it are hidden.
	/// </summary>
	public void disableAnimMenuPanel(){
		animPanel.GetComponent<CanvasGroup>().alpha = 0;
		animPanel.GetComponent<CanvasGroup>().interactable = false;
		animPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
		animPanelLaunchBtn.GetComponent<CanvasGroup>().alpha = 0;
		animPanelLaunchBtn.GetComponent<CanvasGroup>().interactable = false;
		animPanelLaunchBtn.GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public void configureAnimationGUIPanel(){
		JSONObject animations = spacecraftData.GetField("animations");
		string animationType = spacecraftData.GetField("animationType").str;
		
		if(animations.IsNull && !animations.IsArray){
			print("No animations here! ("+spacecraftData.GetField("model")+")");
			disableAnimMenuPanel();
		}else{
			animPanel.GetComponent<CanvasGroup>().alpha = 0;
			animPanel.GetComponent<CanvasGroup>().interactable = false;
			animPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
			scalePanel.GetComponent<CanvasGroup>().alpha = 0;
			scalePanel.GetComponent<CanvasGroup>().interactable = false;
			scalePanel.GetComponent<CanvasGroup>().blocksRaycasts = false;

			animPanelLaunchBtn.GetComponent<CanvasGroup>().alpha = 1;
			animPanelLaunchBtn.GetComponent<CanvasGroup>().interactable = true;
			animPanelLaunchBtn.GetComponent<CanvasGroup>().blocksRaycasts = true;
			
			populateAnimationMenu(animations, animationType);
		}
	}
	
	public void populateAnimationMenu(JSONObject animations, string animationType){
		
		if(!animations.IsArray){return;}
		GameObject animationPanel = GameObject.Find("scene_panel");
		
		animPanelBtnList = animationPanel.transform.Find("animation_menu");
		
		Debug.Log("ZZZZZZZZZZZZZZZZZ DestroyFooterMenuChildren 3");
		DestroyFooterMenuChildren(animPanelBtnList);
		Debug.Log("AAAAA - populateAnimationMenu.  -- animations.Count: "+animations.Count);
		
		// This code physically finds the GameObject because we're going to take an approach 
		// of moving the child to the next spot.
		
		GameObject animationObject = animPanelBtnList.gameObject;


		for(int i = 0; i < animations.Count; i++){
			Debug.Log("AAAAA - i:"+i+" 111");
			string thisName = animations[i].GetField("name").str;
			Debug.Log("AAAAA - i:"+i+" 222");
			if (thisName == "Stow"){
				thisName = "Unstow";
			}
			Debug.Log("AAAAA - i:"+i+" 333");
			
			if(thisName.Contains("anim_")){
				Debug.Log("AAAAA - i:"+i+" 444");
				animObjs[thisName] = new TraditionalAnimationObj();
				((TraditionalAnimationObj)animObjs[thisName]).name = animations[i].GetField("name").str;
				((TraditionalAnimationObj)animObjs[thisName]).forwardAnimation = animations[i].GetField("animation").GetField("forward").str;
				((TraditionalAnimationObj)animObjs[thisName]).reverseAnimation = animations[i].GetField("animation").GetField("reverse").str;
				((TraditionalAnimationObj)animObjs[thisName]).setSpeed = animations[i].GetField("setSpeed").b;
				((TraditionalAnimationObj)animObjs[thisName]).setTimeEqLength = animations[i].GetField("setTimeEqLength").b;
				((TraditionalAnimationObj)animObjs[thisName]).enabled = animations[i].GetField("enabled").b;
				((TraditionalAnimationObj)animObjs[thisName]).forward = true;
				
				Debug.Log("######## 1 animation: "+((TraditionalAnimationObj)animObjs[thisName]).name+".forward: "+((TraditionalAnimationObj)animObjs[thisName]).forward);
				
				JSONObject dependencies = animations [i].GetField ("dependency");
				if (!dependencies.IsNull) {
					((TraditionalAnimationObj)animObjs[thisName]).dependency = new string[dependencies.Count];
					for(int j=0;j<dependencies.Count;j++){
						Debug.Log("Dependencies["+dependencies[j]+"]");
						((TraditionalAnimationObj)animObjs[thisName]).dependency[j] = dependencies[j].str;
						Debug.Log("Animation "+j+": "+thisName);
					}
				}
				
				
				if(thisName.Contains("anim_1")){
					thisName = "Reset";
				}else if(thisName.Contains("anim_2")){
					thisName = "Previous Stage";
				}else if(thisName.Contains("anim_3")){
					thisName = "Next Stage";
				}else{
					continue;
				}
				
				
				
			}
			
			Debug.Log("AAAAA - i:"+i+" 555");
			GameObject animationPanelPrefab =  Resources.Load("animationPanel_btn") as GameObject;
			
			GameObject animationPanelBtn = GameObject.Instantiate(animationPanelPrefab) as GameObject;
			animationPanelBtn.name = "btn_"+thisName;
			
			if (animationObject == null){
				Debug.Log (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> animationPanel == NULL.  Perhaps in Pick by Maker");
			}else{
				Debug.Log ("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<< animationPanel != NULL.");
			}
			
			Debug.Log("AAAAA - i:"+i+" 666");
			animationPanelBtn.transform.SetParent(animationObject.transform);
			
			
			JSONObject animBtnImageSrc = animations[i].GetField("icon");
			Transform img = animationObject.transform.FindChild(animationPanelBtn.name).transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image");
			
			Transform animBtnText = animationObject.transform.FindChild(animationPanelBtn.name).transform.FindChild("wrapper").transform.FindChild("Text");
			
			Debug.Log ("@@@@@@@@@@@@  -- animBtnImageSrc.str: "+animBtnImageSrc.str);
			
			
			string imageFilename = string.Empty;
			
			if (!animBtnImageSrc.str.Contains("btn_stage")){
				imageFilename = Resources.Load(animBtnImageSrc.str+".svg").ToString();
			}
			
			
			// STOW AND UNSTOW ARE MADE IN UNITY
			if (thisName.Equals("Reset")){
				imageFilename = Resources.Load("UI/icon_home.svg").ToString();
			}
			if (thisName.Equals("Previous Stage")){
				imageFilename = Resources.Load("UI/btn_left.svg").ToString();
			}
			if (thisName.Equals("Next Stage")){
				imageFilename = Resources.Load("UI/btn_right.svg").ToString();
			}
			
			//V3.5.3 - Reduce the resolution of the rendering if we're on a small screen
			Color bgColor = new Color(0,0,0,0);
			float screenHeight;
			Vector2 imgDim;
			if (Screen.width <= 1024){
				screenHeight = Screen.height;

				animBtnText.GetComponent<Text>().resizeTextForBestFit = false;
				animBtnText.GetComponent<Text>().fontSize = 20;
				imgDim = new Vector2(28,28);

				
				img.gameObject.GetComponent<RectTransform>().sizeDelta = imgDim;
			}
			/////////////////////////////////////////////////////////////////////////
			
			Texture2D animBtnImg = DrawSVG(imageFilename, 160, 160, bgColor, true);
			UnityEngine.UI.Image imComp = img.transform.GetComponent<UnityEngine.UI.Image>();
			
			if (animBtnImg != null && imComp != null){
				imComp.sprite = Sprite.Create(animBtnImg, new Rect(0,0,animBtnImg.width, animBtnImg.height), new Vector2(0.5f, 0.5f));
			}
			
			img.transform.GetComponent<UnityEngine.UI.Image>().sprite = imComp.sprite;
			
			animBtnText.transform.GetComponent<Text>().text = thisName;
			
			animationPanelBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<Image>().color = inactiveColor;
			
			Transform animationTransform = animationObject.transform.FindChild(animationPanelBtn.name);
			
			// The scale of the Animation Control Btn's in the Unity Scene should be 1,1,1 - Dec 2015
			animationPanelBtn.transform.localScale = new Vector3(1,1,1);
			animationPanelBtn.transform.localPosition = new Vector3(0,0,0);
			
			Debug.Log ("animationType: "+animationType);
			if (thisName.Contains("Stage")){
				animationTransform.GetComponent<ManualOrTraditional>().isManual = false;
			}else if (animationType == "manual"){
				animationTransform.GetComponent<ManualOrTraditional>().isManual = true;
				animObjs[thisName] = new ManualAnimationObj();
				((ManualAnimationObj)animObjs[thisName]).node = animations[i].GetField("manual_animation").GetField("node").str;
				((ManualAnimationObj)animObjs[thisName]).rate = animations[i].GetField("manual_animation").GetField("rate").f;
				((ManualAnimationObj)animObjs[thisName]).action = animations[i].GetField("manual_animation").GetField("action").str;
				((ManualAnimationObj)animObjs[thisName]).axis = jsonObjectToVector3(animations[i].GetField("manual_animation").GetField("axis"));
				((ManualAnimationObj)animObjs[thisName]).constraint = jsonObjectToVector2(animations[i].GetField("manual_animation").GetField("constraint"));
				enableAnimationButtons(animPanelBtnList);
			}else{
				animObjs[thisName] = new TraditionalAnimationObj();
				animationTransform.GetComponent<ManualOrTraditional>().isManual = false;
				((TraditionalAnimationObj)animObjs[thisName]).name = animations[i].GetField("name").str;
				((TraditionalAnimationObj)animObjs[thisName]).forwardAnimation = animations[i].GetField("animation").GetField("forward").str;
				((TraditionalAnimationObj)animObjs[thisName]).reverseAnimation = animations[i].GetField("animation").GetField("reverse").str;
				((TraditionalAnimationObj)animObjs[thisName]).setSpeed = animations[i].GetField("setSpeed").b;
				((TraditionalAnimationObj)animObjs[thisName]).setTimeEqLength = animations[i].GetField("setTimeEqLength").b;
				((TraditionalAnimationObj)animObjs[thisName]).enabled = animations[i].GetField("enabled").b;
				((TraditionalAnimationObj)animObjs[thisName]).forward = true;
				

				Debug.Log("######## 2 animation: "+((TraditionalAnimationObj)animObjs[thisName]).name+".forward: "+((TraditionalAnimationObj)animObjs[thisName]).forward);

				JSONObject dependencies = animations [i].GetField ("dependency");
				if (!dependencies.IsNull) {
					((TraditionalAnimationObj)animObjs[thisName]).dependency = new string[dependencies.Count];
					for(int j=0;j<dependencies.Count;j++){
						Debug.Log("Dependencies["+dependencies[j]+"]");
						((TraditionalAnimationObj)animObjs[thisName]).dependency[j] = dependencies[j].str;
					}
				}
			}

			
			// THIS IS CRITICAL FOR SORT OPERATION ROLLBACK
			// WE ARE OPENING THE ACTION PANEL UP - WE CLOSE IT AFTER THE OPERATION IS COMPLETE
			Menu animP = GameObject.Find("generic_scene").GetComponent<Menu>();
			animP.IsOpen = true;
			
			//V3.4.5 - Patch for PPOD
			Debug.Log("Globals.Instance.currModel: "+Globals.Instance.currModel);
			if (Globals.Instance.currModel == "PPOD_model"){
				// Toss the reference key in here...
				if (thisName.Equals("Reset")){
					animations[i].SetField("name", "anim_2");
					
					// Changed for V3.2.0 - PPOD model incorrect animation indices patch
					i = -1;
					
				}else if (thisName.Equals("Previous Stage")){
					animations[i].SetField("name", "anim_3");
					
					// Changed for V3.2.0 - PPOD model incorrect animation indices patch
					i = -1;
					
				}else if (thisName.Equals("Next Stage")){
					animations[i].SetField("name", "anim_1");
				}
			}
			//END
			//V3.4.5
		}

			////////////////////////////////////////
			//
			// ADDED 5.2.2015 for post Dragonfly Integration - Change of State based on the isUnstowed required
			
			if(Globals.Instance.currModel == "MER_model"){ 
			if (isUnstowed == false){
				disableMERButtons();
			}else{
				enableAnimationButtons(animPanelBtnList);
			}
		}else if (Globals.Instance.currModel == "Rover_model"){
			enableAnimationButtons(animPanelBtnList);
		}else if (Globals.Instance.modelType == "Launch"){
			Globals.Instance.currRocketStage = 0;
			currentAnimationStage = 0;
			numAnimationStages = animations.Count;
			Debug.Log ("Setting currentAnimationStage = "+currentAnimationStage+"/"+numAnimationStages);
			
			GameObject nextBtn = animPanelBtnList.Find("btn_Next Stage").gameObject;
			nextBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<Image>().color = activeColor;
			nextBtn.GetComponent<Button>().interactable = true;
			
			GameObject prevBtn = animPanelBtnList.Find("btn_Previous Stage").gameObject;
			prevBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<Image>().color = inactiveColor;
			prevBtn.GetComponent<Button>().interactable = false;
			
			GameObject resetBtn = animPanelBtnList.Find("btn_Reset").gameObject;
			resetBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Image").GetComponent<Image>().color = new Color (1,1,1,0);
			resetBtn.transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.Find("Text").GetComponent<Text>().color = inactiveColor;
			resetBtn.GetComponent<Button>().interactable = false;

		}
			
			// Keep it Globally tidy...no closed menu item hanging out
			Transform animationclose = animationObject.transform.FindChild("btn_close");
			animationclose.transform.SetAsLastSibling();
	}



}
