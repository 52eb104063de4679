/*
 * Loads a JSON manifest of spacecraft entries and turns it into a scrollable category menu.
 * getRemoteManifest runs as a coroutine: on success it hands the text to remoteJson, and on error
 * or timeout it falls back to localJson, which reads the last saved copy or else the bundled
 * resource. Each loader fills the shared json field and the spacecrafts list. BuildCategoryList
 * reads json afterwards, so one of the loaders must have run first. Icon and info images are
 * looked up in Resources, then in the persistentDataPath/icons cache, and are downloaded into that
 * cache only when both lookups fail.
 */
using UnityEngine;
using EasyJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;


public partial class S3D_buildlist : MonoBehaviour {

	public IEnumerator getRemoteManifest(string manifestURL) {

        // saveGUID returns the GUID stored in uid.data once that file exists, so one install
        // appends the same query value on every call.
        manifestURL +=  "?" + saveGUID();  //make the server think it's a new url, avoid the cache, and get the actual file
        // The loop waits 0.1 s per pass, so 20 passes give about 2 seconds before the download is
        // treated as failed.
        int downloadTimeoutCounter = 20;//timeout an empty download quicker


        using (WWW www = new WWW(manifestURL)) {
				Debug.Log("getRemoteManifest: " + manifestURL);
            while (!www.isDone && downloadTimeoutCounter > 0 ) {
					// An error seen mid-download loads the local manifest once and ends the
					// request.
					if (www.error != null) {
						Debug.Log("ERROR: " + www.error);
						localJson();
						yield break;
					} else {
                        yield return new WaitForSeconds(0.1f);
                        downloadTimeoutCounter--;

                        Debug.Log("WWW(" + manifestURL + ").complete:  " + www.progress + "  -- downloadTimeoutCounter: " + downloadTimeoutCounter);
					}
				}
				Debug.Log("WWW(" + manifestURL + ")  Is Complete");

                // If the counter reaches 0 in the same pass that the request finishes, the result
                // is still rejected and the local manifest is used.
                if (www.error == null && (downloadTimeoutCounter > 0)) {
					String remoteJSONdata = www.data;
					
					Debug.Log("S3D_Manifest.json loaded from " + www.url);
					remoteJson(remoteJSONdata);
					// The yielded true or false goes to whatever iterates this coroutine; the
					// manifest itself is delivered only through remoteJson or localJson.
					yield return true;
				} else {
					Debug.Log("ERROR: " + www.url + " -- " + www.error);
					localJson();
					yield return false;
				}
			}
	}

	/// <summary>
	/// Parses a freshly downloaded manifest, persists it for offline use, and queues any missing
	/// images for download. Names and model names are appended to spacecrafts and modelNames
	/// without clearing them first, so repeated calls add duplicates.
	/// </summary>
	void remoteJson(string data) {
	
		disableARvideo ();
		
		if (data != null) {
			// The file is saved before parsing so that a later localJson call can read this exact
			// text even when the network is down.
			saveManifestFile (data);
			json = new JSONObject(data, -2, false, true);
			for ( int i = 0; i < json.Count; i++) {
				JSONObject spacecraftName = json[i].GetField("name");
				Debug.Log("@@@@@@@@@@@@ --- SCName: " + json[i].GetField("name"));
				spacecrafts.Add(spacecraftName.str);
                
				JSONObject model = json[i].GetField("model");
				if(model != null) 
                {
					modelNames.Add(model.str); 
				}


				/// Icon bundle check and download
				JSONObject icon = json[i].GetField ("icon");
				if (icon != null && !string.IsNullOrEmpty (icon.str)) {
					// The textures loaded here only test whether the image exists; none of them is
					// stored.
					Texture2D icn = Resources.Load<Texture2D>(icon.str);
					if(icn == null)
                    {
						// The file name is the text after the first 17 characters of the path; a
						// path shorter than 17 characters makes Substring throw.
						string filename = icon.str.Substring(17);
						// GetCacheSprite passes this absolute path to Path.Combine, which returns
						// a rooted second argument unchanged, so the cache lookup reads exactly
						// this file.
						icn = GetCacheSprite(Application.persistentDataPath + "/icons/" + filename);
						
						if(icn == null){
							string url = eyesBaseURL + "icons/" + filename;
							Debug.Log ("downloadImageFile(" + url + ", " + filename + ")");
							// The download runs in parallel, so the image is not in the cache
							// until a later load of this manifest.
							StartCoroutine (downloadImageFile(url, filename));

						}
					}
				}

				/// Information image bundle check and download

				JSONObject image = json[i].GetField ("image");
				if (image != null && !(string.IsNullOrEmpty(image.str))) {
					Texture2D img = Resources.Load<Texture2D>(image.str);
					if(img == null)
					{
						string filename = image.str.Substring(17);
						// Info images are cached in the same icons folder, because
						// downloadImageFile always saves there, even though they are fetched from
						// the info/ URL.
						img = GetCacheSprite(Application.persistentDataPath + "/icons/" + filename);

						if(img == null){
							string url = eyesBaseURL + "info/" + filename;
							Debug.Log ("downloadImageFile(" + url + ", " + filename + ")");
							StartCoroutine (downloadImageFile(url, filename));
						}
					}
				}
				
			}
		}
		else {
			Debug.Log("Failed to load json file");
		}
	}

	/// <summary>
	/// Writes the texture as PNG bytes to a path relative to persistentDataPath, and returns
	/// without writing when the texture or path is missing.
	/// </summary>
	public static void StoreCacheSprite( string url, Texture2D image )
	{
		if( image == null || string.IsNullOrEmpty( url ) )
			return;
		
		var bytes = image.EncodeToPNG();
		var path  = Path.Combine(Application.persistentDataPath, url);
		
		File.WriteAllBytes(path, bytes);
	}

	/// <summary>
	/// Downloads one image and writes its bytes to persistentDataPath/icons/fileName, replacing any
	/// existing file.
	/// </summary>
	public IEnumerator downloadImageFile(String url, String fileName)
	{        
		Debug.Log ("downloadImageFile -- url: " + url + " -- fileName: " + fileName);
		WWW imageWWW = new WWW (url);
		
		// The loop polls every 0.1 s with no timeout, so it ends only when the request finishes or
		// reports an error.
		while (!imageWWW.isDone && imageWWW.error == null) {
			Debug.Log("3333 -DownloadBundleFromServer. www.progress: " + imageWWW.progress);
			yield return new WaitForSeconds (0.1f);
		}
		if (imageWWW.error != null) {	
			Debug.LogError("WWW " + imageWWW.url + " download had an error: " + imageWWW.error);
			imageWWW.Dispose ();
			yield break;			
		}
		Debug.Log ("4444 -DownloadBundleFromServer");

		string savePath = Application.persistentDataPath + "/icons/";

		Debug.Log ("5555 -DownloadBundleFromServer");
		if (!Directory.Exists(savePath))
		{
			Directory.CreateDirectory(savePath);
			Debug.Log("Creating path: " + savePath + " to store downloads");
		}
		
		String filePath = savePath + fileName;

		string baseFullPath = Path.GetFullPath(savePath);
		string fileFullPath = Path.GetFullPath(filePath);
		// Both paths are resolved to full form, so the target must lie strictly inside the icons
		// folder. For example, "a.png" resolves to ".../icons/a.png" and passes, "../a.png"
		// resolves to the parent folder and is rejected, and an empty name resolves to the folder
		// itself, whose equal length is rejected.
		if (fileFullPath.Length <= baseFullPath.Length || !fileFullPath.StartsWith(baseFullPath, StringComparison.Ordinal))
		{
			Debug.LogError("downloadImageFile -- invalid fileName: " + fileName);
			imageWWW.Dispose ();
			yield break;
		}
		
		//save file
		if(!(File.Exists(filePath)))
        {                       // payload doesn't exist, so just save it there
			Debug.Log ("Gonna save payload here now, without deleting anything: " + filePath);
			File.WriteAllBytes( filePath, imageWWW.bytes );
		}
        else 
        {                   // payload already exists, delete it first and save new one there.
			Debug.Log ("Gonna save payload here now: " + filePath);
			// Both branches leave the same downloaded bytes at filePath.
			File.Delete(filePath);
			File.WriteAllBytes( filePath, imageWWW.bytes );
		}
		imageWWW.Dispose ();
	}
	
	/// <summary>
	/// Returns a texture decoded from a cached file, or null when the path is empty or no file
	/// exists there.
	/// </summary>
	public static Texture2D GetCacheSprite( string url )
	{
		if( string.IsNullOrEmpty( url ) )
			return null;
		
		var path = Path.Combine( Application.persistentDataPath, url );
		if( File.Exists( path ) ) {
			var bytes = File.ReadAllBytes( path );
			// The 4×4 size is only an initial allocation, because LoadImage resizes the texture to
			// the dimensions of the decoded image.
			var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
			texture.LoadImage(bytes);
			return texture;
		}
		
		return null;
	}

	/// <summary>
	/// A plain stand-in for the SVG plug-in's rendering, which is not among these files (the icons
	/// are empty placeholders): makes a texture of the given size for an icon's SVG document,
	/// cleared to clearColor. Nothing draws the document over it.
	/// </summary>
	public Texture2D DrawSVG(string svgDocument, int width, int height, Color clearColor, bool antialiased)
	{
		Texture2D texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
		// SetPixels needs exactly width × height colours; for example, 64×32 needs 2048 entries.
		Color[] pixels = new Color[width * height];
		for (int i = 0; i < pixels.Length; i++) {
			pixels[i] = clearColor;
		}
		texture.SetPixels(pixels);
		// Apply uploads the pixel array to the GPU; without it the texture would not show the
		// cleared colour when rendered.
		texture.Apply();
		return texture;
	}

	/// <summary>
	/// Returns a per-install GUID that is persisted in uid.data. A readable file yields the stored
	/// value, and a missing file gets a new GUID written to it. If parsing or writing throws, the
	/// method returns the default-constructed Guid.
	/// </summary>
	public System.Guid saveGUID()
	{
		System.Guid UIDguid = new System.Guid();

		string inputFile = Application.persistentDataPath + "/uid.data";
		if (File.Exists (inputFile)) {
			
			Debug.Log ("BBBBBBBBBBBBBBBB UID file exists at " + inputFile);
			
			try{
				string uidString = File.ReadAllText(inputFile);
				Debug.Log (")()()()()()()()()()(  --Loading UID from " + inputFile);
				if (uidString != null) {
					UIDguid = new System.Guid(uidString);
				} else {
					UIDguid = Guid.NewGuid();
					Debug.Log ("Failed to load uid from " + inputFile);
				}
			}catch( Exception ex )
			{
				Debug.Log(")()()()()()()()()()(  --ReadManifestFile.error for " + inputFile + " errr: " + ex.Message) ;
			}
		} else {
			Debug.Log ("BBBBBBBBBBBBBBBB NO UID file exists at " + inputFile + ".  Going to write one");
			UIDguid = Guid.NewGuid();
			try {
				File.WriteAllText (inputFile, UIDguid.ToString ());
			}catch( Exception ex ) {
				Debug.Log(")()()()()()()()()()(   uid.error for " + inputFile + " errr: " + ex.Message) ;
				UIDguid = new System.Guid();
			}
		}
		Debug.Log("BBBBBBBB -- uid: " + UIDguid.ToString());
		return UIDguid;
	}

	/// <summary>
	/// Overwrites S3D_Manifest.json in persistentDataPath and reports an IO failure as false
	/// instead of throwing.
	/// </summary>
	public bool saveManifestFile(string manifestText)
	{
		string inputFile = Application.persistentDataPath + "/S3D_Manifest.json";

		try{
			File.WriteAllText(inputFile, manifestText);
		}catch( Exception ex )
		{
			Debug.Log(")()()()()()()()()()(   saveManifestFile.error for " + inputFile + " errr: " + ex.Message) ;
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Fills json and spacecrafts from the manifest bundled in Resources only, ignoring any saved
	/// copy; model names and images are not handled here.
	/// </summary>
	void resourcesJson() {
		TextAsset resourcesJsonFile = Resources.Load("S3D_Manifest", typeof(TextAsset)) as TextAsset;
		Debug.Log("-------------------------)()()()()()()()()()(  --Loading S3D_Manifest.Json from Resources");
		if (resourcesJsonFile != null) {
			json = new JSONObject(resourcesJsonFile.text, -2, false, true);
			for ( int i = 0; i < json.Count; i++) {
				JSONObject spacecraftName = json[i].GetField("name");
				spacecrafts.Add(spacecraftName.str);
			}
		}
		else {
			Debug.Log("Failed to load json file");
		}
	}
	
	/// <summary>
	/// Offline path: a previously saved remote manifest takes priority over the bundled one. Like
	/// resourcesJson, it fills only json and spacecrafts, so modelNames and the image cache are
	/// left as they were.
	/// </summary>
	void localJson() {
		
		//get local copy of remote manifest if it exists
		string inputFile = Application.persistentDataPath + "/S3D_Manifest.json";
		Debug.Log(")()()()()()()()()()(  --USING LOCAL JSON!!!!!");
        if (!File.Exists(inputFile))
        {
			TextAsset localJsonFile = Resources.Load("S3D_Manifest", typeof(TextAsset)) as TextAsset;
			Debug.Log (")()()()()()()()()()(  --Loading S3D_Manifest.Json from Resources");
			if (localJsonFile != null) {
				json = new JSONObject(localJsonFile.text, -2, false, true);
				for ( int i = 0; i < json.Count; i++) {
					JSONObject spacecraftName = json[i].GetField("name");
					spacecrafts.Add(spacecraftName.str);
					Debug.Log("spacecraftName.str(" + i + "):" + spacecraftName.str);
				}
			}
			else {
				Debug.Log("Failed to load json file");
			}
		} else {

			try{
				string jsonText = File.ReadAllText(inputFile);
				Debug.Log(")()()()()()()()()()(  --Loading S3D_Manifest.Json from " + inputFile);
				if (jsonText != null) {
					json = new JSONObject(jsonText, -2, false, true);
					for ( int i = 0; i < json.Count; i++) {
						JSONObject spacecraftName = json[i].GetField("name");
						spacecrafts.Add(spacecraftName.str);
					}
				} else {
					Debug.Log("Failed to load json file");
				}
			}catch( Exception ex )
			{
				// A read failure is only logged, so json keeps whatever value it had before.
				Debug.Log(")()()()()()()()()()(  --ReadManifestFile.error for " + inputFile + " errr: " + ex.Message) ;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the menu with one row per distinct category in json. The categories dictionary is
	/// recreated on every call and acts as the set of categories already seen. For example, entries
	/// with categories Mars, Earth, Mars give two rows, and the Mars row takes its caption from the
	/// first Mars entry.
	/// </summary>
	public void BuildCategoryList()
	{
		disableARvideo ();

		//Clear any childred already in the list
		GameObject listMask = GameObject.Find ("list_mask");
		Transform spacecraftListNode = listMask.transform.Find ("spacecraft_list");
		// Earlier rows are destroyed first, but buttonList is not cleared here, so it keeps
		// references to them.
		DestroyChildren (spacecraftListNode);

		GameObject downloadAllPanel = GameObject.Find("downloadall_panel");
		downloadAllPanel.GetComponent<CanvasGroup>().alpha=0;
		downloadAllPanel.GetComponent<CanvasGroup>().interactable = false;
		// With alpha 0, non-interactable and not blocking raycasts, the panel is hidden and lets
		// taps pass through to the list below it.
		downloadAllPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
		AddBtnTrigger btnScriptForDownloadAllVuforia = downloadAllPanel.transform.FindChild("btn_download").GetComponent<AddBtnTrigger>();
		Debug.Log("btn_download added to " + downloadAllPanel.name);
		btnScriptForDownloadAllVuforia.assetBundlePath="DownloadAll";
		btnScriptForDownloadAllVuforia.parentContainer="DownloadAll";
		btnScriptForDownloadAllVuforia.saveAs="DownloadAll";


		uiPanel = GameObject.Find("spacecraft_list");
		//load the data
		categories = new Dictionary<string, JSONObject>();
		for (int i = 0; i < json.Count; i++) {
			JSONObject spacecraftName = json[i];

			JSONObject categoryJson = spacecraftName.GetField("category");
			// An entry without a category field is grouped under the empty-string key.
			string categoryName = (categoryJson == null ? string.Empty : categoryJson.str);
			bool categoryFound = categories.ContainsKey(categoryName);
			if (!categoryFound) {

				GameObject listItemPrefab = Resources.Load("category_listitem") as GameObject;
				// Renaming the loaded prefab before Instantiate makes the clone come out as
				// "<category>(Clone)", which the next line trims to the category name; later
				// checks compare listItem.name against category names.
				listItemPrefab.name = categoryName;
				GameObject listItem = (GameObject)Instantiate(listItemPrefab);
				listItem.name = listItem.name.Replace("(Clone)", string.Empty);
				listItem.transform.SetParent(uiPanel.transform);
				listItem.transform.localScale = new Vector3 (1f, 1f, 1f);
				listItem.transform.localPosition = new Vector3 (0f, 0f, 0f);

				VerticalLayoutGroup spacecraftGroup = uiPanel.GetComponent<VerticalLayoutGroup>();
				spacecraftGroup.spacing = 24;


				// The header styling is reapplied with the same values for every new category.
				GameObject select_bg = GameObject.Find("select_background");
				GameObject headerbg = select_bg.transform.FindChild("header_bg").gameObject;
				GameObject txtHeader = select_bg.transform.FindChild("txt_header").Find("Text").gameObject;

				Image select_header = select_bg.transform.GetComponent<Image>();
				select_header.color = Color.black;
				headerbg.transform.localScale = new Vector3(1f, 0f, 1f);
				txtHeader.transform.GetComponent<Text>().text = "SELECT SPACECRAFT";


				if(categoryName == "Pick By Marker")
				{
					Debug.Log("BuildCategoryList --- categoryName: " + categoryName);
					GameObject ocbg = listItem.transform.FindChild("bg").gameObject;
					ocbg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_marker");
					ocbg.transform.localScale = new Vector3(1f, 1f, 1f);
				}

				if(categoryName == "Mars")
				{
					GameObject marsbg = listItem.transform.FindChild("bg").gameObject;
					marsbg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_mars");
					marsbg.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if(categoryName == "Earth")
				{
					GameObject earthbg = listItem.transform.FindChild("bg").gameObject;
					earthbg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_earth");
					earthbg.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if(categoryName == "Planetary")
				{
					GameObject planebg = listItem.transform.FindChild("bg").gameObject;
					planebg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_planetary");
					planebg.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if(categoryName == "Launch")
				{
					GameObject launchbg = listItem.transform.FindChild("bg").gameObject;
					launchbg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_launch");
					launchbg.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if(categoryName == "Other")
				{
					GameObject otherbg = listItem.transform.FindChild("bg").gameObject;
					otherbg.transform.GetComponent<Image>().overrideSprite = Resources.Load < Sprite >("Icons/menu_image_other");
					otherbg.transform.localScale = new Vector3(1f, 1f, 1f);
				}

				// The category's JSON value is stored in the dictionary at the end of this block;
				// it is null when the entry has no category field.
				JSONObject cat = spacecraftName.GetField("category");
				GameObject litl = listItem.transform.FindChild("title").gameObject;
				litl.transform.GetComponent<Text>().text = categoryName;

				JSONObject spDesc = spacecraftName.GetField("category_caption");
				GameObject desc = listItem.transform.FindChild("description").gameObject;
				desc.transform.GetComponent<Text>().text = spDesc.str;

				BtnPressed listBtnType = listItem.transform.GetComponent<BtnPressed>();
				listBtnType.modelName = string.Empty;

				// Sizes are set from the screen only on displays 1024 px wide or less; wider
				// screens keep the prefab layout.
				if (Screen.width <= 1024)
				{
					float screenHeightF;
					screenHeightF = float.Parse (Screen.height.ToString());

					float screenWidthF;
					screenWidthF = float.Parse (Screen.width.ToString());


					// The header height is 9.5% of the screen height; for example, a 768 px tall
					// screen gives a header of 72.96.
					float headerHeight = screenHeightF * 0.095f;

					headerDimensions = new Vector2(0f, headerHeight);
					listHeader.GetComponent<RectTransform>().sizeDelta = headerDimensions;

					GameObject selectBG = listHeader.transform.FindChild("select_background").transform.FindChild("txt_header").gameObject;
					selectBG.transform.FindChild("Text").GetComponent<Text>().fontSize = 30;

					GameObject homeBtn = listHeader.transform.FindChild("select_background").transform.FindChild("btn_returnhome").gameObject;
					selectBG.transform.localPosition = new Vector3 (0, 5.0f, 0.0f);
					
					Vector2 rsizeDeltaI = new Vector2(32, 32);
					homeBtn.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = rsizeDeltaI;
					
					// Integer division places the button at minus half the screen width; for
					// example, a 1024 px wide screen gives -512.
					float homeBtnX = -(Screen.width/2);
					homeBtn.transform.localPosition = new Vector3(homeBtnX, 4.0f, -1.0f);
					
					Vector2 rsizeDelta = new Vector2(120, 120);
					homeBtn.GetComponent<RectTransform>().sizeDelta = rsizeDelta;


					// Moving the wrapper's top edge down by the header height keeps the list from
					// scrolling under the header.
					listWrapper.GetComponent<RectTransform>().offsetMax = new Vector2(0, -headerHeight); 
					listRoot = GameObject.Find ("spacecraft_list");
					VerticalLayoutGroup listVertGroup= listRoot.GetComponent<VerticalLayoutGroup>();
					listVertGroup.spacing = 3;
					
					//set list element heights
					float categoryBtnHeight = screenHeightF * 0.17f;

					float btnLayoutItemHeight = screenHeightF * 0.13f;
					float btnOffsetAdj = screenWidthF*0.015f;

					// The row name equals the category name here, so this branch gives the Pick By
					// Marker category the taller row.
					if (listItem.name == "Pick By Marker") {
						listItem.transform.GetComponent<LayoutElement> ().minHeight = categoryBtnHeight;
						GameObject ocbg = listItem.transform.FindChild("bg").gameObject;
						Vector2 rsizeDel = new Vector2(2048, categoryBtnHeight);
						ocbg.GetComponent<RectTransform>().sizeDelta = rsizeDel;

						GameObject title = listItem.transform.FindChild("title").gameObject;

						title.transform.localPosition = new Vector3(btnOffsetAdj , 40f, 0.0f);
						title.GetComponent<Text>().fontSize = 27;
						GameObject desciption = listItem.transform.FindChild("description").gameObject;
						desciption.transform.localPosition = new Vector3(btnOffsetAdj , -45f, 0.0f);
						desciption.GetComponent<Text>().fontSize = 22;

						/// ARROW
						GameObject iconArrow = listItem.transform.FindChild("icon_more").gameObject;
						Vector2 rsizeArrow = new Vector2(120, 120);
						iconArrow.GetComponent<RectTransform>().sizeDelta = rsizeArrow;
						
						Vector2 rsizeDeltaIA = new Vector2(60, 60);
						iconArrow.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = rsizeDeltaIA;

						iconArrow.transform.localPosition = new Vector3( -80f, 3f, 90.0f );
						
					} else {
						listItem.transform.GetComponent<LayoutElement> ().minHeight = btnLayoutItemHeight;
						GameObject ocbg = listItem.transform.FindChild("bg").gameObject;
						Vector2 rsizeDel = new Vector2(2048, btnLayoutItemHeight);
						ocbg.GetComponent<RectTransform>().sizeDelta = rsizeDel;


						GameObject title = listItem.transform.FindChild("title").gameObject;
						title.transform.localPosition = new Vector3(btnOffsetAdj , 42f, 0.0f);
						title.GetComponent<Text>().fontSize = 27;
						GameObject desciption = listItem.transform.FindChild("description").gameObject;
						desciption.transform.localPosition = new Vector3(btnOffsetAdj , -44f, 0.0f);
						desciption.GetComponent<Text>().fontSize = 22;
					
						/// ARROW
						GameObject iconArrow = listItem.transform.FindChild("icon_more").gameObject;
						Vector2 rsizeArrow = new Vector2(100, 100);
						iconArrow.GetComponent<RectTransform>().sizeDelta = rsizeArrow;

						iconArrow.transform.localPosition = new Vector3( -80f, 4f, 90.0f );


						Vector2 rsizeDeltaIA = new Vector2(60, 60);
						iconArrow.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = rsizeDeltaIA;

					}

				} else {
					Debug.Log (">> 1024... Screen.width: " + Screen.width);
				}


				buttonList.Add(listItem);
				// Add happens only when the key is new, so the duplicate-key exception of
				// Dictionary.Add cannot arise here.
				categories.Add(categoryName, cat);
			}

		} // end for loop
	}	// end function

}
