using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// An animation-panel button. A tap plays its animation through MainBrain's animButtonClick. A
/// manual animation runs for as long as the button is held: while it is down, Globals names the
/// animation and MainBrain's Update turns the model's node each frame.
/// </summary>
public class ManualOrTraditional : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool isManual;

	void Awake() {
		GetComponent<Button>().onClick.AddListener(onClick);
	}

	// The button is named "btn_" and the animation's name.
	string animationName() {
		return gameObject.name.Substring("btn_".Length);
	}

	void onClick() {
		GameObject.Find("MainBrain").GetComponent<S3D_buildlist>().animButtonClick(animationName(), isManual);
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (isManual) {
			Globals.Instance.currManualAnim = animationName();
			Globals.Instance.manaulBtnHeld = true;
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		Globals.Instance.manaulBtnHeld = false;
	}
}
