/*
 * Downloads every listed spacecraft asset bundle, handles a tracked target by starting a scene
 * load for its model in pick mode, and manages the scene children and ignore list. DownloadAll
 * runs as a coroutine and removes each downloaded entry from two lists that are indexed in
 * parallel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class S3D_buildlist : MonoBehaviour {

    public IEnumerator DownloadAll()
    {
        // Iterating a copy lets the loop remove entries from the real list without breaking the
        // enumeration.
        foreach (string conatainer in new List<string>(downloadableSpacecraftListContainer))
        {
            GameObject listContainer = GameObject.Find(conatainer);
           var containerDownloadBtn = listContainer.transform.FindChild("btn_download").gameObject;

            // The same index is used for both lists below, so they must stay aligned entry for
            // entry.
            downloadableItemIdx = downloadableSpacecraft.IndexOf(conatainer);

            while (!Caching.ready)
                yield return null;

            string url = assetBundleBaseUrl + "/" + downloadableSpacecraft[downloadableItemIdx] + ".unity3d";
            Debug.Log("DownloadAll() --url: " + url);
            // The version number picks the cached copy; a new version forces a fresh download.
            using (WWW www = WWW.LoadFromCacheOrDownload(url, assetBundleVersion))
            {
                yield return www;
                if (www.error != null)
                {
                    Debug.LogError("WWW download had an error: " + www.error);
                    // One failed download stops the whole batch, and later items keep their
                    // buttons.
                    break; //abort when error occurs
                }

                //hide the button
                containerDownloadBtn.SetActive(false);

                //remove from the list
                downloadableSpacecraft.RemoveAt(downloadableItemIdx);
                downloadableSpacecraftListContainer.RemoveAt(downloadableItemIdx);
            }
        }
    }

    public void identifyTrackable(GameObject targetID, string name, string model)
    {
        if (targetID == null)
        {
            Debug.Log("targetID: NULL  --name: " + name + "  -- model: " + model);
        }
        else
        {
            Debug.Log(" =====   identifyTrackable()  --  targetID: " + targetID.name + "  --name: " + name + "  -- model: " + model);
        }

        // For example, "rover" becomes "rover_model", while "rover_model" stays as it is.
        if (!model.Contains("_model"))
            model += "_model";


        // Outside pick mode the call only logs.
        if (Globals.Instance.isPickMode)
        {
            Globals.Instance.selectedSpacecraftName = model;
            Globals.Instance.pickManualRoot = targetID;

            clearModels();

            Debug.Log("identifyTrackable -- name: " + name + "  -- model: " + model);
            StartCoroutine(LoadGenericSceneWithSelection(name, model));
        }
    }

    public static void DestroyChildren(Transform root)
    {
        // Destroy takes effect after the frame, so child indices stay valid while looping.
        int childCount = root.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            if ((root.GetChild(i).name != "rockets_T") && (root.GetChild(i).name != "rover_wrapper"))
            {
                Destroy(root.GetChild(i).gameObject);
            }
        }
    }

    public  void addOncetoIgnoreChildrenList(string addStr)
    {
        // Skipping existing entries keeps the list free of duplicates.
        if (!ignoreChildren.Contains(addStr))
        {
            ignoreChildren.Add(addStr);
        }
    }

    public  void removeAllfromIgnoreChildrenList(string removeStr)
    {
        // Removes every matching entry, not just the first.
        ignoreChildren.RemoveAll(x => x.ToString().Equals(removeStr));
    }
}
