/*
 * Watches the Vuforia trackable on its own GameObject. When that trackable is found or lost, it
 * finds the selected spacecraft's model by name and tells S3D_buildlist to activate or deactivate
 * the model's children.
 */
using UnityEngine;
using Vuforia;

public class manualModelCtrl : MonoBehaviour, ITrackableEventHandler{

	private TrackableBehaviour manualTrackableBehaviour;
	private S3D_buildlist eventManager;

	// Use this for initialization
	void Start()
	{
		manualTrackableBehaviour = GetComponent<TrackableBehaviour>();
		eventManager = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();

		// Registration only happens when a TrackableBehaviour is on the same object; without one
		// no callbacks arrive.
		if (manualTrackableBehaviour) {
			manualTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED || newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			string currentMod = Globals.Instance.selectedSpacecraftName;
			// Appends _model unless it is already present, e.g. "Rover" becomes "Rover_model".
			if (!currentMod.Contains ("_model")) {
				currentMod += "_model";
			}
			
			GameObject modelToHide = GameObject.Find (currentMod);
			
			eventManager.activateChildren (modelToHide, true);
		}


		// Any status other than these four leaves the model untouched.
		if (newStatus == TrackableBehaviour.Status.NOT_FOUND)
		{
			string currentMod = Globals.Instance.selectedSpacecraftName;
			if (!currentMod.Contains ("_model")) {
				currentMod += "_model";
			}
			
			GameObject modelToHide = GameObject.Find (currentMod);
			
			eventManager.activateChildren (modelToHide, false);
		}
	}//-- ^^ OnTrackableStateChanged
}
