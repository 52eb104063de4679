using UnityEngine;

/// <summary>
/// Keeps one menu open at a time: making a menu current closes the one that was current and
/// opens the new one.
/// </summary>
public class MenuManager : MonoBehaviour {
	public static MenuManager Instance;

	[SerializeField]
	private Menu currentMenu;

	void Awake() {
		Instance = this;
	}

	void Start() {
		CurrentMenu = currentMenu;
	}

	public Menu CurrentMenu {
		get { return currentMenu; }
		set {
			if (currentMenu != null) {
				currentMenu.IsOpen = false;
			}
			currentMenu = value;
			if (currentMenu != null) {
				currentMenu.IsOpen = true;
			}
		}
	}
}
