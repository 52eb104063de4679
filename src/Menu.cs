using UnityEngine;

/// <summary>
/// A panel that opens and closes. The panel stays active so that it can still be found by name;
/// it is shown and hidden through its CanvasGroup, which also stops a closed panel from catching
/// taps.
/// </summary>
public class Menu : MonoBehaviour {
	public bool IsOpen {
		get { return GetComponent<CanvasGroup>().alpha > 0; }
		set {
			CanvasGroup group = GetComponent<CanvasGroup>();
			group.alpha = value ? 1 : 0;
			group.interactable = value;
			group.blocksRaycasts = value;
		}
	}
}
