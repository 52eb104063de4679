/*
 * Shows ManualModeAlert by setting its CanvasGroup alpha to 1 in manual mode and to 0 otherwise.
 */
using UnityEngine;

public class toggleManualAlert : MonoBehaviour {
	public GameObject ManualModeAlert;

	public void toggleAlert() {
		if (Globals.Instance.isManualMode) {
			ManualModeAlert.GetComponent<CanvasGroup>().alpha = 1;
		} else {
			ManualModeAlert.GetComponent<CanvasGroup>().alpha = 0;
		}
	}
}
