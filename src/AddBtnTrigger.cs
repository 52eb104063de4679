using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The download button of a list row: a tap has MainBrain fetch the row's model bundle and save it
/// as saveAs. The download-all panel's button (saveAs "DownloadAll") fetches every model of the
/// category that is not saved yet.
/// </summary>
public class AddBtnTrigger : MonoBehaviour {
	public string assetBundlePath;
	public string parentContainer;
	public string saveAs;

	void Awake() {
		GetComponent<Button>().onClick.AddListener(onClick);
	}

	void onClick() {
		S3D_buildlist eventManager = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();
		if (saveAs == "DownloadAll") {
			eventManager.downloadAllModelsInCategory();
		} else {
			eventManager.StartCoroutine(eventManager.DownloadBundleFromServer(saveAs, assetBundlePath, parentContainer));
		}
	}
}
