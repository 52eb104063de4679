/*
 * Every frame, counts the trackables Vuforia reports as active, picks the scene object for the
 * selected spacecraft, and asks the S3D_buildlist component on MainBrain to show or hide its
 * children. The choice depends on the image-target count and the global mode flags. With no image
 * target outside manual mode, it shows the marker prompt and mostly deactivates the model. With a
 * target in view, it hides the prompt and activates the model under whichever target holds it. In
 * manual mode, it activates the model under Manual_Mode_T/Manual_Mode_R once per entry into that
 * mode, and modelToHide, switchedToManualMode and childrenActivated carry this state between
 * frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class TrackableList : MonoBehaviour
{
	public GameObject debugger;
	/// <summary>
	/// Looked up on the first Update while still null, then reused on later frames.
	/// </summary>
	private S3D_buildlist eventManager;
	/// <summary>
	/// Kept between frames; some branches read its previous value before replacing it, and the
	/// Rover pick branch leaves it unchanged when no target holds the rover.
	/// </summary>
	private GameObject modelToHide;
	private GameObject s3dTarget;
	/// <summary>
	/// Refreshed from the TrackerManager on every Update.
	/// </summary>
	private StateManager sm;
	/// <summary>
	/// Reset to false on every non-manual frame, so entering manual mode again repeats the one-time
	/// lookup and activation under Manual_Mode_R.
	/// </summary>
	private bool switchedToManualMode = false;
	/// <summary>
	/// Makes the Launch no-target activation run only once; cleared again when manual mode is
	/// entered.
	/// </summary>
	private bool childrenActivated = false;

	/// <summary>
	/// GameObject.Find only returns active objects, so both lookups yield null if those objects are
	/// inactive at start.
	/// </summary>
	void Start()
	{
		debugger = GameObject.Find ("txt_debug");
		s3dTarget = GameObject.Find ("s3d_defaultTarget");
	}

	void Update()
	{
		if (eventManager == null) {
			eventManager = GameObject.Find ("MainBrain").GetComponent<S3D_buildlist>();
		}

		// Only the image-target count drives the branches below; the other counts are gathered but
		// not read.
		sm = TrackerManager.Instance.GetStateManager ();
		IEnumerable< TrackableBehaviour > activeTrackables = sm.GetActiveTrackableBehaviours();
		int numOfMarkers = 0;
		int numOfImageTargets = 0;
		int numOfMultiTargets = 0;
		int numOfObjectTargets = 0;

		foreach (TrackableBehaviour trackable in activeTrackables)
		{
			// Overwritten on each pass, so trackedName ends up holding the last active trackable's
			// name.
			Globals.Instance.trackedName = trackable.TrackableName;
			if (trackable is MarkerBehaviour)
			{
				numOfMarkers++;
			}
			else if (trackable is ImageTargetBehaviour)
			{
				numOfImageTargets++;
			}
			else if (trackable is MultiTargetBehaviour)
			{
				numOfMultiTargets++;
			}
			else if (trackable is ObjectTargetBehaviour)
			{
				numOfObjectTargets++;
			}
		}

		// Non-manual path: the image-target count decides between showing the marker prompt and
		// activating the tracked model.
		if (!Globals.Instance.isManualMode) {
			switchedToManualMode = false;
			// No image target in view, so the marker prompt is shown.
			if (numOfImageTargets == 0) {
				if (Globals.Instance.isManualMode == false) {
					eventManager.markerMessageDisplay (true);
				}

				// Model handling only happens in "Scene" mode; other modes just toggle the prompt.
				if (Globals.Instance.currMode == "Scene") {
					string currentMod = Globals.Instance.selectedSpacecraftName;
					if (currentMod == null) {
						Debug.Log (" 111 --------- currentMod == null");
						return;
					}
					// Normalises the selection to a scene object name, e.g. "Rover" becomes
					// "Rover_model", while "MRO_model" stays as it is.
					if (!currentMod.Contains ("_model")) {
						currentMod += "_model";
					}
					Debug.Log ("444");

					// Launch models sit under rockets_T; the null-conditional leaves modelToHide
					// null when no child has that name, which triggers the global search below.
					if (Globals.Instance.modelType == "Launch") {
						// Looked up under GenericScene/s3d_defaultTarget/rockets_T first, then anywhere.
						modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rockets_T").transform.Find (currentMod)?.gameObject;

						if (modelToHide == null) {
							Debug.Log ("modelToHide == NULL AAA");
							modelToHide = GameObject.Find (currentMod);
							if (modelToHide != null) {
								Debug.Log ("modelToHide.parent: " + modelToHide.transform.parent.gameObject.name);
							} else {
								Debug.Log ("GameObject.Find (currentMod) Found nothing!!!!!!!");
							}
						}

						// Runs once until childrenActivated is cleared on entering manual mode.
						if (modelToHide != null && !childrenActivated) {
							childrenActivated = true;
							Debug.Log (" 333 --------- ");


							if (Globals.Instance.isManualMode) {
								eventManager.activateChildren (modelToHide, true);
								Debug.Log ("%%%%%%%%%%% -- activateParticleSystems called from TrackableList Update AAA");
								eventManager.activateParticleSystems (modelToHide);
							} else {
								// Not manual: particle systems are started, the model's children
								// are deactivated and the model is moved for AR hiding.
								Debug.Log (" 555 --------- ");
								Debug.Log ("%%%%%%%%%%% -- activateParticleSystems called from setManualMode BBB");
								eventManager.activateParticleSystems (modelToHide);
								eventManager.activateChildren (modelToHide, false);
								eventManager.moveModelForARHiding (true);
								Debug.Log (" 666 --------- ");
							}
						}
					} else {
						// The rover sits in a rover_wrapper under either s3d_defaultTarget or
						// s3d_roverTarget; the default target is tried first, and a wrapper with
						// no children is skipped.
						if (currentMod == "Rover_model") {
							if (GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rover_wrapper").transform.childCount > 0) {
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rover_wrapper").transform.Find (currentMod).gameObject;
							} else if (GameObject.Find ("GenericScene").transform.Find ("s3d_roverTarget").transform.Find ("rover_wrapper").transform.childCount > 0) {
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_roverTarget").transform.Find ("rover_wrapper").transform.Find (currentMod).gameObject;
							}
						} else {
							Debug.Log ("777");
							// In pick mode the model is a direct child of s3d_defaultTarget.
							if (Globals.Instance.isPickMode) {
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod).gameObject;
							} else if (Globals.Instance.isManualMode) {
								Debug.Log ("888");
								//make sure that currentMod is in Manual_Mode_T
								if (modelToHide.transform.parent == GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform) {
									GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod).SetParent (GameObject.Find ("GenericScene").transform.Find ("Manual_Mode_T").transform.Find ("Manual_Mode_R").transform);
								}
								Debug.Log ("chooseMode -- currentMod: " + currentMod + " -- localScale: " + GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod).gameObject.transform.localScale.x);
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("Manual_Mode_T").transform.Find ("Manual_Mode_R").transform.Find (currentMod).gameObject;
							} else {
								Debug.Log ("999");
								// Stops this frame's work when the model is not a direct child of
								// s3d_defaultTarget.
								if (GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod) == null) {
									Debug.Log ("CurrentMod == null!!!!!");
									return;
								}
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod).gameObject;
								Debug.Log ("000");
							}//-- ^^ not pick mode
						}
						// Children are activated only when the manual flag reads true, otherwise
						// deactivated.
						if (modelToHide != null) {
							if (Globals.Instance.isManualMode) {
								Debug.Log (" GGG --------- ");
								Debug.Log ("modelToHide: " + modelToHide.name + "  --- parent: " + modelToHide.transform.parent.name);
								eventManager.activateChildren (modelToHide, true);
								Debug.Log (" 2GGG --------- ");

							} else {
								eventManager.activateChildren (modelToHide, false);
							}
						} else {
							Debug.Log ("modelToHide " + currentMod + "  ======== null");
						}
					}//-- ^^ NOT Launch
				}//-- ^^ 'Scene'
			} else {
				// At least one image target is tracked, so the marker prompt is hidden.
				eventManager.markerMessageDisplay (false);
				if (Globals.Instance.currMode == "Scene") {
					string currentMod = Globals.Instance.selectedSpacecraftName;
					if (currentMod == null) {
						return;
					}
					if (!currentMod.Contains ("_model")) {
						currentMod += "_model";
					}

					if (Globals.Instance.modelType == "Launch") {
						if (GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rockets_T").transform.childCount == 0) {
							Debug.Log ("++++ rockets_T childCount = 0");
						}
						// Launch models are looked up under rockets_T and activated only if found.
						modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rockets_T").transform.Find (currentMod)?.gameObject;
						if (modelToHide != null) {
							eventManager.activateChildren (modelToHide, true);
						}
					} else {
						// currModel is filled from the selection only when empty, so an existing
						// currModel decides the Rover checks below.
						if (string.IsNullOrEmpty (Globals.Instance.currModel)) {
							Globals.Instance.currModel = currentMod;
						}

						if (Globals.Instance.isPickMode) {
							Debug.Log ("AAAAAAA ---------Globals.Instance.isPickMode: " + Globals.Instance.isPickMode);
							if (Globals.Instance.currModel == "Rover_model") {
								Debug.Log ("xxxxxxx --- 222A. ");
								// Logs every child and grandchild of GenericScene for diagnosis;
								// nothing is changed.
								foreach (Transform child in GameObject.Find ("GenericScene").transform) {
									Debug.Log ("444-- Rover" + child.parent.gameObject.name + " child: " + child.gameObject.name);
									foreach (Transform grandChild in child) {
										Debug.Log ("555--Rover " + grandChild.gameObject.name);
									}
								}

								string roverTargetName = string.Empty;
								Transform roverTargetWrapper = GameObject.Find ("GenericScene").transform.Find ("s3d_roverTarget").transform.Find ("rover_wrapper").transform;
								// Scans both rover_wrapper objects for a child named Rover_model;
								// the default target is scanned second, so it wins when both hold
								// one.
								for (int i = 0; i < roverTargetWrapper.childCount; i++) {
									if (roverTargetWrapper.GetChild (i).gameObject.name.Equals ("Rover_model")) {
										roverTargetName = "s3d_roverTarget";
										Debug.Log ("xxxxxxxxx --- AAAAAAA " + roverTargetName + "  contains Rover_model");
									}
								}
								Transform defaultTargetWrapper = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rover_wrapper").transform;
								for (int i = 0; i < defaultTargetWrapper.childCount; i++) {
									if (defaultTargetWrapper.GetChild (i).gameObject.name.Equals ("Rover_model")) {
										roverTargetName = "s3d_defaultTarget";
										Debug.Log ("xxxxxxxxx --- BBBBBB " + roverTargetName + "  contains Rover_model");
									}
								}
								Debug.Log ("xxxxxxxxx --- " + roverTargetName + "  contains Rover_model");

								// With neither wrapper holding the rover, modelToHide keeps its
								// previous value and is still activated below if not null.
								if (roverTargetName != string.Empty) {
									modelToHide = GameObject.Find ("GenericScene").transform.Find (roverTargetName).transform.Find ("rover_wrapper").transform.Find (currentMod).gameObject;
									eventManager.moveModelForARHiding (false);
									Debug.Log ("modelToHide.localPosition: " + modelToHide.transform.localPosition);
								} else {
									Debug.Log ("xxxxxxxxxxx --  DDDDDDD  --  ModelToHide should be null now, since neither target contained Rover_model.");
								}
								Debug.Log ("xxxxxxx --- 333A");
							} else {
								Debug.Log ("xxxxxxx --- 222B");
								foreach (Transform child in GameObject.Find ("GenericScene").transform) {
									Debug.Log ("444-- " + child.parent.gameObject.name + " child: " + child.gameObject.name);
									foreach (Transform grandChild in child) {
										Debug.Log ("555-- " + grandChild.gameObject.name);
									}
								}
								Debug.Log ("668  --  currentMod: " + currentMod);

								string targetName = string.Empty;
								// Maps model names to their own targets, e.g. "MRO_model" goes to
								// s3d_mroTarget; any other name leaves targetName empty.
								if (currentMod == "MODY_model") {
									targetName = "s3d_odysseyTarget";
								} else if (currentMod == "Descent_model") {
									targetName = "s3d_descentTarget";
								} else if (currentMod == "MRO_model") {
									targetName = "s3d_mroTarget";
								} else if (currentMod == "Maven_model") {
									targetName = "s3d_mavenTarget";
								}
								modelToHide = GameObject.Find ("GenericScene").transform.Find (targetName).transform.Find (currentMod).gameObject;
								eventManager.moveModelForARHiding (false);
								Debug.Log ("xxxxxxx --- 333B");
							}

							if (modelToHide != null) {
								eventManager.activateChildren (modelToHide, true);
							}
						} else {
							// Outside pick mode every model is looked up under s3d_defaultTarget,
							// the rover inside its rover_wrapper.
							if (Globals.Instance.currModel == "Rover_model") {
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find ("rover_wrapper").transform.Find (currentMod).gameObject;
							} else {
								modelToHide = GameObject.Find ("GenericScene").transform.Find ("s3d_defaultTarget").transform.Find (currentMod).gameObject;
							}

							if (modelToHide != null) {
								eventManager.activateChildren (modelToHide, true);
							}
						}//-- ^^ not pick mode
					}//-- ^^ NOT Launch
				}//-- ^^ 'Scene'
			}//-- ^^ numOfImageTargets != 0
		} else {
			//manualMode
			string currentMod = Globals.Instance.selectedSpacecraftName;
			// Manual mode: the model name is normalised the same way as on the other paths.
			if (!currentMod.Contains ("_model")) {
				currentMod += "_model";
			}
			// First manual frame: the model is taken from Manual_Mode_R, activated, and the flags
			// are set so this block does not repeat until manual mode is left and re-entered.
			if (!switchedToManualMode) {
				modelToHide = GameObject.Find ("GenericScene").transform.Find("Manual_Mode_T").transform.Find ("Manual_Mode_R").transform.Find (currentMod).gameObject;
				if (modelToHide == null) {
					Debug.Log ("sssssssssss - modelToHide from _R: " + currentMod + "  is NULL!!!!!");
				}

				eventManager.activateChildren (modelToHide, true);

				switchedToManualMode = true;
				childrenActivated = false;

				// The ShadowBlob child is hidden except for models whose names contain SMAP, DSN,
				// MODY or "rover" (case-sensitive), and only when such a child exists.
				if (!modelToHide.name.Contains ("SMAP") && !modelToHide.name.Contains ("DSN") && !modelToHide.name.Contains ("MODY") && !modelToHide.name.Contains ("rover") && modelToHide.transform.Find ("ShadowBlob") != null) {
					modelToHide.transform.Find ("ShadowBlob").transform.gameObject.SetActive (false);
				}

				Debug.Log ("aaaaaaaaaaaaaaaaaaa -- Globals.Instance.isManualMode == TRUE  --   modelToHide.transform.parent: " + modelToHide.transform.parent.name);
			} else {
				// Later manual frames only re-find the model by name, which finds active objects
				// only.
				modelToHide = GameObject.Find (currentMod);
			}
		}//-- ^^ else {..manualMode

		if (Globals.Instance.currMode == "Spacecraft") {
			numOfImageTargets = 0;
		}
	}//-- ^^ void Update()
}
