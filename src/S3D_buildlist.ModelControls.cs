/*
 * Handles the model-view controls: it dims the scale buttons at the scale limits, records which
 * menu is open, flips the current model (or turns the camera over in manual mode), and runs timed
 * overlays. The methods share Globals.Instance fields (currModel, modelType, isManualMode,
 * selectedSpacecraft, flipVector) and the class flags isFlipped, PPODflipped and roverFlipped.
 * flipModel dispatches on modelType: "Launch" goes to flipModelRockets and anything else goes to
 * flipModelOthers. displayARManMessage and takeScreenShot are coroutines, so they only run when
 * passed to StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyJSON;
using UnityEngine.UI;

public partial class S3D_buildlist : MonoBehaviour
{
	/// <summary>
	/// Both scale buttons are first reset to full opacity, so a button dimmed by an earlier call
	/// becomes usable again. Then at most one button is dimmed to half alpha, depending on how far
	/// the model is scaled from its base scale.
	/// </summary>
	public void resetScaleButtonAlpha(){
		GameObject wrapper = GameObject.Find ("btn_scaleUp");
		wrapper.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, 1f);
		GameObject wrapperDown = GameObject.Find ("btn_scaleDown");
		wrapperDown.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, 1f);

		GameObject currModelGO;
		Vector3 localScenceScale;
		// Where the model is found and which base scale is read depend on the mode. Manual mode
		// looks under manualMode_R and reads "manual_local_scale". "Launch" models look under
		// rocket_T, and other models use a scene-wide Find; both of these read "local_scale".
		if (Globals.Instance.isManualMode) {
			currModelGO = manualMode_R.transform.FindChild (Globals.Instance.currModel).gameObject;
			localScenceScale = jsonObjectToVector3 (Globals.Instance.selectedSpacecraft.GetField ("manual_local_scale"));
		} else {
			if (Globals.Instance.modelType == "Launch") {
				currModelGO = rocket_T.transform.FindChild (Globals.Instance.currModel).gameObject;
			} else {
				currModelGO = GameObject.Find (Globals.Instance.currModel);
			}
			localScenceScale = jsonObjectToVector3 (Globals.Instance.selectedSpacecraft.GetField ("local_scale"));
		}

		// Only the x axes are compared. With a base x of 0.5, a current x of 1.0 gives 2.0, which
		// is above 1.99, so scale-up is dimmed. A current x of 0.5 gives 1.0, which is below 1.01,
		// so scale-down is dimmed. Any value in between leaves both buttons opaque.
		float modelScale = currModelGO.transform.localScale.x / localScenceScale.x;
		if (modelScale > 1.99f) {
			wrapper.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, .5f);
		} else if (modelScale < 1.01f) {
			wrapperDown.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, .5f);
		}
	}

	/// <summary>
	/// The three flags are kept mutually exclusive. A name that matches none of the three leaves
	/// all flags as they were.
	/// </summary>
	public void setCurrMenu(GameObject go){
		if (go.name == "scene_menu") {
			inSceneMenu = true;
			inAnimMenu = false;
			inScaleMenu = false;
		}
		if (go.name == "animation_menu") {
			inSceneMenu = false;
			inAnimMenu = true;
			inScaleMenu = false;
		}
		if (go.name == "scale_menu") {
			inSceneMenu = false;
			inAnimMenu = false;
			inScaleMenu = true;
		}
	}

	/// <summary>
	/// Only the three known menu names are stored. Any other string leaves currFooterMenu
	/// unchanged.
	/// </summary>
	public void setCurrFooterMenu(string menu){
		if(menu == "scene_menu"){
			Globals.Instance.currFooterMenu = "scene_menu";
		}else if(menu == "animation_menu"){
			Globals.Instance.currFooterMenu = "animation_menu";
		}else if(menu == "scale_menu"){
			Globals.Instance.currFooterMenu = "scale_menu";
		}

	}
	
	public void flipModel(){
		if (Globals.Instance.modelType == "Launch") {
			flipModelRockets ();
		} else {
			Debug.Log ("calling flipModelOthers on " + Globals.Instance.selectedSpacecraftName);
			flipModelOthers ();
		}
	}

	public void flipModelOthers(){
		Debug.Log ("------------flipModelOthers ()------------");
		// The index is recomputed on every flip from the selected spacecraft name.
		selectionIdx = spacecrafts.IndexOf(Globals.Instance.selectedSpacecraftName);

		var flippedModel = Globals.Instance.currModel;
		var modelToFlip = GameObject.Find (flippedModel);

		Vector3 flippedPosition = modelToFlip.transform.up * -1.0f;

		// Transform.Rotate applies flipVector in the model's local space. Each call adds another
		// rotation, so the flip is undone only when flipVector turns the model back over.
		modelToFlip.transform.Rotate (Globals.Instance.flipVector);

		Debug.Log ("flipModel() -- flippedModel: " + flippedModel +"  --flipVector: " + Globals.Instance.flipVector );

		// For SMAP this method toggles isFlipped itself. Flipping moves the model 1.4 world units
		// down and flipping back moves it 1.4 up, so two calls return it to its starting height.
		if (flippedModel == "SMAP_model") {
			if (!isFlipped) {
				Debug.Log ("Flipped SMAP: " + isFlipped);
				isFlipped = true;
				modelToFlip.transform.Translate (new Vector3 (0f, -1.4f, 0f), Space.World);
				Debug.Log ("*****  localPosition: " + modelToFlip.transform.localPosition + "  --  flipVector: " + flippedPosition);
				var busShadowArm = modelToFlip.transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow");
				// A zero scale hides the bus shadow while the radar shadow is shown at 0.87.
				// Flipping back restores the bus shadow at 0.6 and hides the radar shadow.
				busShadowArm.transform.localScale = new Vector3 (0f, 0f, 0f);
				var radarShadowArm = modelToFlip.transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow");
				radarShadowArm.transform.localScale = new Vector3 (.87f, .87f, .87f);
			} else {
				Debug.Log ("Flipped SMAP back up: " + isFlipped);
				isFlipped = false;
				modelToFlip.transform.Translate (new Vector3 (0f, 1.4f, 0f), Space.World);
				Debug.Log ("*****  localPosition: " + modelToFlip.transform.localPosition + "  --  flipVector: " + flippedPosition);
				var busShadowArm = GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow");
				busShadowArm.transform.localScale = new Vector3 (.6f, .6f, .6f);
				var radarShadowArm = GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow");
				radarShadowArm.transform.localScale = new Vector3 (0f, 0f, 0f);
			}
		} else if (flippedModel == "PPOD_model") {
			// PPOD and Rover only toggle their own flags here. isFlipped is left unchanged for
			// them in this method.
			PPODflipped = !PPODflipped;
		} else if (flippedModel == "Rover_model") {
			roverFlipped = !roverFlipped;
			Debug.Log("Globals.Instance.roverTurned = " + Globals.Instance.roverTurned);
		}
	}

	public void flipModelRockets(){


		selectionIdx = spacecrafts.IndexOf(Globals.Instance.selectedSpacecraftName); 

		var flippedModel = Globals.Instance.currModel;
		var modelToFlip = GameObject.Find (flippedModel);


		// The pivot defaults to the model itself. DSN models pivot on their elevation node and
		// DESDynI models on arm_2.
		GameObject rotPoint = modelToFlip;
		// This sign is read before isFlipped is toggled at the end. The DESDynI offset is
		// therefore +1.2 on a flip and -1.2 when the model is turned back.
		var manualModeFlipVector = 1f;
		if (isFlipped) {
			manualModeFlipVector = -1.0f;
		}
		if (flippedModel.Contains ("DSN")) {
			rotPoint = modelToFlip.transform.Find ("_root").Find ("azimuth").Find ("elevation").gameObject;
		}
		if(flippedModel.Contains ("DESDynI")){
			rotPoint = modelToFlip.transform.Find ("_root").Find ("arm_2").gameObject;
		}
		// Outside manual mode the ATLAS_V551 flip button is hidden and the method returns early.
		// No rotation happens and isFlipped is not toggled.
		if (flippedModel.Equals ("ATLAS_V551_model")) {
			GameObject camMenu = GameObject.Find ("scene_menu");
			if (Globals.Instance.isManualMode) { 
				camMenu.transform.FindChild ("btn_flip").gameObject.SetActive (true);
			} else {
				camMenu.transform.FindChild ("btn_flip").gameObject.SetActive (false);
				return;
			}
		} 

		// The camera's current down becomes the LookAt up vector, so aiming at the pivot turns the
		// view upside down. Rover outside manual mode uses the camera's right vector instead.
		Vector3 flippedPosition = mainCamera.transform.up * -1.0f;
		if (flippedModel.Contains ("Rover") && !Globals.Instance.isManualMode) {
			flippedPosition = mainCamera.transform.right;
		}

		// In manual mode the camera moves and the model stays put. Both branches below make the
		// same LookAt call; since it is built from the camera's current up, each call turns the
		// view over again.
		if (Globals.Instance.isManualMode) {
			Debug.Log ("111  --  mainCamera.transform.transform.localRotation: " + mainCamera.transform.localRotation.eulerAngles);
			Debug.Log ("FFFFF isManualMode: " + Globals.Instance.isManualMode + 
				"  --  isFlipped: " + isFlipped + "  --  flipVector: (" + 
			flippedPosition.x + ", " + flippedPosition.y + ", " + flippedPosition.z + ")");
			if (!isFlipped) {
				mainCamera.transform.LookAt (rotPoint.transform, flippedPosition);

				if (flippedModel.Contains ("SMAP")) {
					Debug.Log ("XXX --AA Before Flipped SMAP  -- flipVector: " + flippedPosition);
					Debug.Log ("XXX After Flipped SMAP  -- mainCamera.transform.eulerAngles: " + mainCamera.transform.eulerAngles);
				} 
				Debug.Log("AAAAAAAAAAA FLIP");
			} else {
				if (flippedModel.Contains ("SMAP")) {
					Debug.Log ("XXX --BB Before Flipped SMAP  -- flipVector: " + flippedPosition);
					Debug.Log ("XXX After Flipped SMAP  -- mainCamera.transform.eulerAngles: " + mainCamera.transform.eulerAngles);
					Debug.Log("BBBBBBB FLIP -- SMAP");
				} 
				Debug.Log("CCCCCCC FLIP  -- NO SMAP");
				mainCamera.transform.LookAt (rotPoint.transform, flippedPosition);

			}
			Debug.Log ("222  --  mainCamera.transform.transform.localRotation: " + mainCamera.transform.localRotation.eulerAngles);

		}else if(flippedModel.Contains ("DSN")){
			// The whole model turns 180 degrees about the flipVector axis through the elevation
			// node's position, so the dish pivots around that joint.
			modelToFlip.transform.RotateAround (rotPoint.transform.position, Globals.Instance.flipVector, 180f);
		}else if(flippedModel.Contains ("DESDynI")){
			modelToFlip.transform.RotateAround (rotPoint.transform.position, Globals.Instance.flipVector, 180f);
			// After the half turn the model is shifted vertically by 1.2 units, signed by
			// manualModeFlipVector.
			modelToFlip.transform.localPosition = new Vector3(modelToFlip.transform.localPosition.x, modelToFlip.transform.localPosition.y + (1.2f * manualModeFlipVector) , modelToFlip.transform.localPosition.z);
		}else {
			Debug.Log("111  --  mainCamera.transform.transform.localRotation: " + modelToFlip.transform.localRotation.eulerAngles);
			// All other models rotate by flipVector in place around their own origin.
			modelToFlip.transform.Rotate (Globals.Instance.flipVector);
			Debug.Log("222  --  mainCamera.transform.transform.localRotation: " + modelToFlip.transform.localRotation.eulerAngles);
		}
		Debug.Log ("flipModel() -- flippedModel: " + flippedModel +"  --flipVector: " + Globals.Instance.flipVector);

		// Outside manual mode the renderers use isFlipped as it was before this flip. Flipping
		// hides the bus shadow and shows the radar shadow, and flipping back reverses this. In
		// manual mode both shadows are hidden.
		if (flippedModel == "SMAP_model") {
			if (!isFlipped) {
				Debug.Log ("Flipped SMAP: " + isFlipped);
				if(!Globals.Instance.isManualMode){
					Debug.Log ("AAA-1 Flipped SMAP: ");
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow").transform.GetComponent<MeshRenderer>().enabled = isFlipped;
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow").transform.GetComponent<MeshRenderer>().enabled = !isFlipped;
				}else {
					Debug.Log ("AAA-2 Flipped SMAP: ");
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow").transform.GetComponent<MeshRenderer>().enabled = false;
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow").transform.GetComponent<MeshRenderer>().enabled = false;
				}
			} else {
				Debug.Log ("Flipped SMAP back up: " + isFlipped );
				Debug.Log ("BBB-1 Flipped SMAP: ");
				if(!Globals.Instance.isManualMode){
					Debug.Log ("BBB-1 Flipped SMAP: ");
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow").transform.GetComponent<MeshRenderer>().enabled = isFlipped;
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow").transform.GetComponent<MeshRenderer>().enabled = !isFlipped;
				}else {
					Debug.Log ("BBB-2 Flipped SMAP: ");
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("busShadow").transform.GetComponent<MeshRenderer>().enabled = false;
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("arm_etc").transform.FindChild ("radarShadow").transform.GetComponent<MeshRenderer>().enabled = false;
				}
			}
		} else if (flippedModel == "PPOD_model") {
			PPODflipped = !PPODflipped;
		} else if (flippedModel == "Rover_model") {
			roverFlipped = !roverFlipped;
			Debug.Log("Globals.Instance.roverTurned = " + Globals.Instance.roverTurned);
		} else {
			Debug.Log ("88888888888 --- Model " + flippedModel + "  isFlipped: "+ isFlipped + "  -- manualMode: " + Globals.Instance.isManualMode);
			// Outside manual mode, ShadowBlob is shown when isFlipped was false before this call
			// and hidden when it was true. FindChild reaches the child even while it is inactive,
			// so the blob can be switched back on.
			if(!Globals.Instance.isManualMode){
				if(isFlipped){
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("ShadowBlob").gameObject.SetActive(false);
				}else{
					GameObject.Find (flippedModel).transform.FindChild ("_root").transform.FindChild ("ShadowBlob").gameObject.SetActive(true);
				}
			}
		}
		// The toggle is done last so that every check above sees the state from before this flip.
		isFlipped = !isFlipped;


	}

	public IEnumerator displayARManMessage(float time){
		// GameObject.Find only returns active objects. If AR_Man_message is already inactive it is
		// not found, and the coroutine ends without showing anything.
		GameObject AR_Man_Message = GameObject.Find ("AR_Man_message");

		if (AR_Man_Message != null) {
			AR_Man_Message.SetActive (true);
			// The message stays visible for time seconds before it is hidden again.
			yield return new WaitForSeconds(time);
			AR_Man_Message.SetActive (false);
		}

	}


	/// <summary>
	/// Shows or hides the prompt to point the camera at the marker.
	/// </summary>
	public void markerMessageDisplay(bool display){
		markerMessage.SetActive(display);
	}

	/// <summary>
	/// Shows or hides the note on the MER model that it must be unstowed first.
	/// </summary>
	public void merMessageDisplay(bool display){
		merMessage.SetActive(display);
	}

	/// <summary>
	/// The camera flash after a screenshot: screenFlash shows at full strength and fades out over
	/// flashDuration seconds.
	/// </summary>
	public IEnumerator takeScreenShot(){
		// flashScreen stays true for the whole fade. With a flashDuration of 0.5, the alpha is 0.5
		// after 0.25 seconds. Mathf.Lerp clamps its t, so overshooting on the last frame still
		// ends at 0. If flashDuration is 0 or less the loop never runs and the alpha stays at 1.
		CanvasGroup flash = screenFlash.GetComponent<CanvasGroup>();
		flashScreen = true;
		flashTimeLerped = 0.0f;
		flash.alpha = 1;
		while (flashTimeLerped < flashDuration) {
			yield return null;
			flashTimeLerped += Time.deltaTime;
			flash.alpha = Mathf.Lerp(1.0f, 0.0f, flashTimeLerped / flashDuration);
		}
		flashScreen = false;
	}

}
