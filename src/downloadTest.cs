/*
 * Start downloads an asset bundle, instantiates its main asset on success, unloads the bundle
 * while keeping the loaded objects, and disposes the request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class downloadTest : MonoBehaviour {
	IEnumerator Start() {
		WWW www = new WWW("https://content.example/server/SC3D/Rover.unity3d");
		yield return www;
		if (www.error == null) {
			Instantiate(www.assetBundle.mainAsset);
			www.assetBundle.Unload(false);
		} else {
			print("Something went wrong: " + www.error);
		}
		www.Dispose();
	}

}
