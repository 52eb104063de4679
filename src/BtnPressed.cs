using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a list item: a tap on its button tells MainBrain which item was chosen, by the item's name
/// and the model it stands for (empty for a category).
/// </summary>
public class BtnPressed : MonoBehaviour {
	public string modelName;

	void Awake() {
		GetComponent<Button>().onClick.AddListener(onClick);
	}

	void onClick() {
		GameObject.Find("MainBrain").GetComponent<S3D_buildlist>().onButtonClick(gameObject.name, modelName);
	}
}
