/*
 * Saves a JPG screenshot named after the current model and starts S3D_buildlist's takeScreenShot
 * coroutine. exitSnapshot shows or hides the manual-mode alert through its CanvasGroup alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class screenCapture : MonoBehaviour {
    S3D_buildlist eventManager;
    Rect screenArea = new Rect(0,0,0,0);

    // Use this for initialization
    void Start () {
		eventManager = GameObject.Find ("MainBrain").GetComponent<S3D_buildlist> ();
    }


    public void SaveSnapshot()
    {
        // Strips the suffix so the file is named after the spacecraft, e.g. "MRO_model" saves as
        // "MRO".
        string spacecraftName = Globals.Instance.currModel.Replace ("_model", string.Empty);
        ScreenshotManager.SaveScreenshot(spacecraftName, "Spacecraft 3D", "jpg", screenArea);

        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed.
        this.StartCoroutine(eventManager.takeScreenShot()); 
    }


    public void exitSnapshot()
    {
		if (Globals.Instance.isManualMode) {
			GameObject.Find ("ALERT_inManualMode").transform.GetComponent<CanvasGroup> ().alpha = 1;
		} else {
			GameObject.Find ("ALERT_inManualMode").transform.GetComponent<CanvasGroup> ().alpha = 0;
		}
    }

}
