/*
 * Reports a Vuforia target's tracking changes to S3D_buildlist on MainBrain. When the trackable on
 * this object becomes detected, tracked or extended-tracked, it clears the animation panel in pick
 * mode and passes trackTarget, trackableName and trackedModel to identifyTrackable. When the
 * trackable is lost in pick mode, it clears the models, resets the footer menus and sets up
 * pick-by-marker again.
 */
using UnityEngine;
using Vuforia;


public class myModelInstantiator : MonoBehaviour, ITrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    private S3D_buildlist eventManager;

    #endregion //PRIVATE_MEMBER_VARIABLES

	/// <summary>
	/// Set per target and forwarded unchanged to identifyTrackable when tracking is found.
	/// </summary>
	public string trackableName;
    public GameObject trackTarget;
    public string trackedModel;
    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		eventManager = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();

        // Without a TrackableBehaviour on this object no handler is registered and no callbacks
        // fire.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);

            Debug.Log("Current Status " + GetComponent<TrackableBehaviour>().CurrentStatus);
        }
    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS


    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        if (newStatus == TrackableBehaviour.Status.NOT_FOUND)
        {
            Debug.Log ("====== mTrackableBehaviour.TrackableName: " + mTrackableBehaviour.TrackableName + "  --  Globals.Instance.isPickModeun: " + Globals.Instance.isPickMode);

            // Outside pick mode, losing the target changes nothing here.
            if (Globals.Instance.isPickMode) {
                // Models and footer menus are cleared first, then marker picking is set up again.
                eventManager.clearModels();
                eventManager.resetFooterMenus ();
				Debug.Log ("======= Calling setupPickByMarker () with status NOT_FOUND... from OnTrackableStateChanged()");
				eventManager.setupPickByMarker ();
			}
		}//-- ^^ ==
    }//-- ^^ OnTrackableStateChanged

    #endregion // PUBLIC_METHODS


    #region PRIVATE_METHODS


    private void OnTrackingFound()
    {
		// The animation panel is cleared only in pick mode, before identifyTrackable runs.
		if (Globals.Instance.getPickMode ()) {
			eventManager.clearAnimPanel ();
		}
		Debug.Log (">>>>>>>>>>>>>>>>>> OnTrackingFound... trackableName: " + trackableName + "  --trackedModel: " + trackedModel);
		eventManager.identifyTrackable (trackTarget, trackableName, trackedModel);
    }//-- ^^ OnTrackingFound

    #endregion // PRIVATE_METHODS
}//-- ^^ myModelInstantiator : MonoBehaviour, ITrackableEventHandler
