/*
 * Builds the scrolling spacecraft list for one category from the shared json manifest. For each
 * entry it decides whether the row needs a download button, whether the row is dimmed, and whether
 * the entry's size counts toward the category total. It fills downloadAllList, which
 * downloadAllModelsInCategory walks to start one download per model, so a category list must be
 * built before the download-all button does anything. onButtonClick moves between modes held in
 * Globals: in Category mode a click either enters pick-by-marker AR or builds a category list. In
 * Spacecraft mode it clears models, opens the AR scene with only the default marker active and
 * starts loading the chosen model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Vuforia;
using EasyJSON;

public partial class S3D_buildlist : MonoBehaviour
{
	// Populate each category of spacecrafts. e.g. MARS, LAUNCH...
	public void BuildSelectedCategoryList(string selectedCategory)
	{
		Debug.Log("BuildSelectedCategoryList: " + selectedCategory);

		// The category is stored first because each header check below reads it back from Globals
		// rather than using the parameter.
		Globals.Instance.setSelectedCategory(selectedCategory);

		GameObject selectBackground = GameObject.Find("select_background");
		// These lookups go by child name and use FindChild, so renaming header_bg or
		// txt_header/Text in the scene breaks them with a null reference.
		GameObject headerBG = selectBackground.transform.FindChild("header_bg").gameObject;
		GameObject categoryName = selectBackground.transform.FindChild("txt_header").Find("Text").gameObject;
		selectBackground.transform.GetComponent<Image>().color = Color.white;


		//DownloadAllBTN setup
		GameObject downloadAllPanel = GameObject.Find("downloadall_panel");
		GameObject downloadIconGO = downloadAllPanel.transform.FindChild("btn_download").transform.FindChild("img_wrapper").transform.FindChild("icon_itemDownload").gameObject;
		GameObject categoryTotalSize = downloadAllPanel.transform.FindChild("btn_download").transform.FindChild("txt_item_size").gameObject;
		downloadAllPanel.transform.FindChild("Text").transform.GetComponent<Text>().fontSize = 22;
		downloadAllPanel.GetComponent<CanvasGroup>().alpha = 1;
		downloadAllPanel.GetComponent<CanvasGroup>().interactable = true;  
		downloadAllPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;          

		// Running sum in MB of every entry that still needs a download; after the loop it decides
		// whether the download-all panel stays visible.
		float downloadAllFilesTotalSize = 0;

		// Only these five exact, case-sensitive names change the header; any other category leaves
		// the header sprite and text as they were.
		if(Globals.Instance.getSelectedCategory() == "Mars") {
			headerBG.transform.localScale = new Vector3(1, 1, 1);
			headerBG.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Icons/menu_image_mars");
			categoryName.transform.GetComponent<Text>().text = "MARS";
		}
		if(Globals.Instance.getSelectedCategory() == "Earth") {
			headerBG.transform.localScale = new Vector3(1, 1, 1);
			headerBG.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Icons/menu_image_earth");
			categoryName.transform.GetComponent<Text>().text = "EARTH";
		}
		if(Globals.Instance.getSelectedCategory() == "Planetary") {
			headerBG.transform.localScale = new Vector3(1, 1, 1);
			headerBG.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Icons/menu_image_planetary");
			categoryName.transform.GetComponent<Text>().text = "PLANETARY";
		}
		if(Globals.Instance.getSelectedCategory() == "Launch") {
			headerBG.transform.localScale = new Vector3(1, 1, 1);
			headerBG.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Icons/menu_image_launch");
			categoryName.transform.GetComponent<Text>().text = "LAUNCH";
		}
		if(Globals.Instance.getSelectedCategory() == "Other") {
			headerBG.transform.localScale = new Vector3(1, 1, 1);
			headerBG.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Icons/menu_image_other");
			categoryName.transform.GetComponent<Text>().text = "OTHER";
		}

		// The previous list is cleared before rebuilding, so calling this again for another
		// category does not stack rows.
		GameObject spacecraftListMask = GameObject.Find("list_mask");
		Transform trans = spacecraftListMask.transform.Find("spacecraft_list");
		DestroyChildren(trans);

		disableARvideo();

		// uiPanel is expected to be the same spacecraft_list object cleared above; GameObject.Find
		// returns the first active object with that name.
		uiPanel = GameObject.Find ("spacecraft_list");
		// iterate through all sets in our json string
		categories = new Dictionary<string, JSONObject>();



		//Setup a spacer to allow the last listed item to snap to the top of the list...when it's at the end of its scroll
		Object prefab = Resources.Load("spacecraft_listitem_filler") as GameObject;
		// The filler row is created before any item and moved to the end after the loop, so it
		// always sits below the last spacecraft and lets that row scroll up to the top.
		GameObject fillerObj = (GameObject)Instantiate (prefab);
		fillerObj.transform.SetParent(uiPanel.transform);



		for (int i=0; i<json.Count; i++) {
			JSONObject item = json[i];
			JSONObject cat = item.GetField("category");
			// Entries without a category field get an empty string, so they match only an empty
			// selection.
			string category = cat == null ? string.Empty : cat.str;

			if(category == selectedCategory) {
				//static list items
				JSONObject nameObj = item.GetField("name");
				string name = nameObj == null ? string.Empty : nameObj.str;

				Object myPrefab = Resources.Load("spacecraft_listitem") as GameObject;
				// Renaming the loaded prefab makes the clone come out as "<name>(Clone)", which
				// the next lines trim back to the plain spacecraft name.
				myPrefab.name = name;
				GameObject newTitle = (GameObject)Instantiate (myPrefab);
				BtnPressed btnCtrl = newTitle.GetComponent<BtnPressed>();
				newTitle.name = newTitle.name.Replace("(Clone)", string.Empty);
				newTitle.transform.SetParent(uiPanel.transform);
				fillerObj.transform.SetParent(uiPanel.transform);
				newTitle.transform.localScale = new Vector3 (1, 1, 1);
				newTitle.transform.localPosition = new Vector3 (0, 0, 0);
				// The model name is cleared here and set from the manifest's model field further
				// down, once the row is set up.
				newTitle.transform.GetComponent<BtnPressed>().modelName = string.Empty;





				//spacing between each list item, so that shadow will be a little wider
				uiPanel.GetComponent<VerticalLayoutGroup>().spacing = 0;

				GameObject iconImage_mask = newTitle.transform.FindChild("wrapper").transform.FindChild("icon_mask").gameObject;
				GameObject iconImage = iconImage_mask.transform.FindChild("icon").gameObject;
				JSONObject iconImg = item.GetField("icon");

				Debug.Log("iconImg.str: " + iconImg.str);

				// Icon lookup falls back in three steps: a built-in Resources sprite, then a
				// cached texture under persistentDataPath/icons named by the icon path minus its
				// first 17 characters, then a bundled default icon.
				Sprite iconImgSprite = Resources.Load<Sprite>(iconImg.str);
				if (iconImgSprite == null) {
					Debug.Log("Icon not found in resources, try file storage: " + Application.persistentDataPath + "/icons/" + iconImg.str.Substring (17));
					Texture2D iconImgTexture = GetCacheSprite (Application.persistentDataPath + "/icons/" + iconImg.str.Substring (17));
					if (iconImgTexture != null) {
						// The cached texture becomes a sprite covering the whole texture with a
						// centred pivot and 100 pixels per unit.
						iconImgSprite = Sprite.Create (iconImgTexture, new Rect (0f, 0f, iconImgTexture.width, iconImgTexture.height), new Vector2 (.5f, .5f), 100.0f);
					}
				}
				if (iconImgSprite == null) {
					Debug.Log("Icon still not found, use 70M dish icon as default.");
					iconImgSprite = Resources.Load<Sprite>("Icons/spacecraft/1ar_DSN70m_icon@2x");
				}
				iconImage.transform.GetComponent<Image>().overrideSprite = iconImgSprite;



				JSONObject title = item.GetField("name");
				GameObject scListItemTitle = newTitle.transform.FindChild("wrapper").transform.FindChild("title").gameObject;
				scListItemTitle.transform.GetComponent<Text>().text = title.str;


				JSONObject desc = item.GetField("caption");
				GameObject scListItemDesc = newTitle.transform.FindChild("wrapper").transform.FindChild("description").gameObject;
				scListItemDesc.transform.GetComponent<Text>().text = desc.str;

				float widthOfTheList = Screen.width;
				Rect rt = scListItemDesc.GetComponent<RectTransform>().rect;
				// Width is 60% of screen width minus the rect's x, and height is the text's
				// preferred height; for example a 1024 px screen and rect x of -200 give (1024 +
				// 200) * 0.6 = 734.4 px wide.
				Vector2 q = new Vector2(((widthOfTheList - rt.x) * .6f), scListItemDesc.GetComponent<Text>().preferredHeight);
				scListItemDesc.GetComponent<RectTransform>().sizeDelta = q;


				float SDwidthOfTheList = Screen.width;
				Rect sdrt = scListItemDesc.GetComponent<RectTransform>().rect;
				Vector2 sdq = new Vector2(((SDwidthOfTheList - sdrt.x) * .6f), scListItemDesc.GetComponent<Text>().preferredHeight);
				scListItemDesc.GetComponent<RectTransform>().sizeDelta = sdq; 


				

				//Button Click
				JSONObject model = item.GetField("model");
				// The row's click later passes this model name on, and the same string names the
				// bundle file and the download keys below.
				btnCtrl.modelName = model.str;




				//DOWNLOAD BUTTON CODE BEGINS
				GameObject downloadBTN = newTitle.transform.FindChild("btn_download").gameObject;
				AddBtnTrigger addBtnTriggerCtrl = downloadBTN.GetComponent<AddBtnTrigger>();
				// The download trigger fetches the bundle named by the model, saves it under the
				// same name and uses the title as its parent container.
				addBtnTriggerCtrl.assetBundlePath = model.str;
				addBtnTriggerCtrl.parentContainer = title.str;
				addBtnTriggerCtrl.saveAs = model.str;
				// A bundle on disk at persistentDataPath + saveToPath + model + ".unity3d" means
				// the model was downloaded before; its creation time is compared with the manifest
				// to see whether it is out of date.
				string fullFilePath = Application.persistentDataPath + saveToPath + model.str + ".unity3d";
				if (System.IO.File.Exists (fullFilePath)) {
						// The button starts hidden; it is shown again only if the bundle on disk
						// is older than the manifest date and the manifest size is above 0.01 MB.
						downloadBTN.SetActive (false);

						string osString = string.Empty;

						    Debug.Log ("UNITY_ANDROID");
						// As written the manifest key read is always file_created_date_android.
						osString = "android";


						Debug.Log ("####################-- osString: " + osString);


						//create a string like one of these to yield the corresponding json object key/value: file_created_date_android or file_created_date_ios
						osString = "file_created_date_" + osString;
						Debug.Log ("####################-- osString: " + osString);


						JSONObject fileCreatedDate_JSONObject = item.GetField (osString);
						string fileCreatedDateString_Manifest = fileCreatedDate_JSONObject.str;


				System.DateTime dt_manifest;
				// The manifest date must be exactly yyyy-MM-dd; any other format, or a missing
				// value, skips the update check and leaves the button hidden.
				if (!System.DateTime.TryParseExact (fileCreatedDateString_Manifest, 
					                                "yyyy-MM-dd", 
					                                new System.Globalization.CultureInfo ("en-US"), 
					                                System.Globalization.DateTimeStyles.None,
					                                out dt_manifest)) {
						    Debug.Log ("Date did not parse correctly.  Do nothing");
				} else {
						    Debug.Log ("************  SC: " + title.str + " -- Download Date found:" + fileCreatedDateString_Manifest + "  -- AB Creation Date: " + System.IO.File.GetCreationTime (fullFilePath) + "  -- DateTime.Compare Result: " + System.DateTime.Compare (System.IO.File.GetCreationTime (fullFilePath), dt_manifest));
						    // A negative Compare result means the bundle file was created before
						    // the manifest date, so a newer version exists and the row is offered
						    // again for download.
						    if (System.DateTime.Compare (System.IO.File.GetCreationTime (fullFilePath), dt_manifest) < 0) {
								string formattedFileSizeManifest = item.GetField ("file_size").str; //in MB
								downloadBTN.transform.FindChild ("txt_item_size").GetComponent<Text> ().text = formattedFileSizeManifest;
								// The manifest size is a string such as "12.5 MB", with a dot
								// whatever the device's locale. Only the exact " MB" suffix is
								// stripped before parsing, so "12.5 MB" adds 12.5. Any other format
								// makes float.Parse throw.
								downloadAllFilesTotalSize += float.Parse (formattedFileSizeManifest.Replace (" MB", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
								// Sizes of 0.01 MB or less hide the button but still add their
								// near-zero value to the total and still go into downloadAllList
								// below.
								if (float.Parse (formattedFileSizeManifest.Replace (" MB", string.Empty), System.Globalization.CultureInfo.InvariantCulture) > 0.01f) {
										Debug.Log ("downloadBTN.SetActive(TRUE!!!)");
										downloadBTN.SetActive (true);
										newTitle.transform.FindChild ("wrapper").GetComponent<CanvasGroup> ().alpha = 0.4f;
								} else {
										Debug.Log ("downloadBTN.SetActive(FALSE!!!) due to zerosize in manifest file.");
										downloadBTN.SetActive (false);
								}
								// downloadAllList is keyed by model, so a model listed twice keeps
								// one entry with the latest title.
								if (!downloadAllList.ContainsKey (model.str)) {
										downloadAllList.Add (model.str, title.str);
								} else {
										downloadAllList [model.str] = title.str;
								}
								// Maps each model to its whole row so the row can be found again
								// by model name; the download-all panel is stored here too under
								// the key download_all.
								if (DownlloadButtonTrackingList.ContainsKey (model.str)) {
										DownlloadButtonTrackingList [model.str] = newTitle;
								} else {
										DownlloadButtonTrackingList.Add (model.str, newTitle);
								}
								GameObject downloadSpacecraft = downloadBTN.transform.FindChild ("icon_itemDownload").gameObject;
								string mySVG = Resources.Load ("UI/icon_download.svg").ToString ();
								Color myClearColor = new Color (0, 0, 0, 0);
								// The download icon is rendered from the SVG text asset into a 160
								// by 160 texture with a transparent background, then wrapped as a
								// sprite with pivot (0.75, 0.75).
								Texture2D tex = DrawSVG (mySVG, 160, 160, myClearColor, true);
								Image img = downloadSpacecraft.transform.GetComponent<Image> ();
								if (tex != null && img != null) {
										img.sprite = Sprite.Create (tex, new Rect (0.0f, 0.0f, tex.width, tex.height), new Vector2 (0.75f, 0.75f));
								}
								downloadSpacecraft.transform.GetComponent<Image> ().sprite = img.sprite;
			
								downloadableSpacecraft.Add (model.str);
								downloadableSpacecraftListContainer.Add (title.str);

						    }						
				}					

				} else { //No FullFilePath .unity3d found


					//Check asset bundle target folder first
					if (spacecraftList.Contains(model.str)) {
						// A model already listed in spacecraftList needs no download, so no button
						// is shown and the row stays clickable.
						downloadBTN.SetActive(false);
					} else {
						string formattedFileSize = item.GetField("file_size").str; //in MB
						downloadBTN.transform.FindChild("txt_item_size").GetComponent<Text>().text = formattedFileSize;
						// Same parsing rule as the out-of-date branch: "12.5 MB" adds 12.5, and
						// the invariant culture keeps the dot as decimal separator on any device
						// locale.
						downloadAllFilesTotalSize += float.Parse(formattedFileSize.Replace(" MB", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
						if (float.Parse(formattedFileSize.Replace(" MB", string.Empty), System.Globalization.CultureInfo.InvariantCulture) > 0.01f) {
								Debug.Log("downloadBTN.SetActive(TRUE!!!)");
								downloadBTN.SetActive(true);

								newTitle.transform.FindChild("wrapper").GetComponent<CanvasGroup>().alpha = 0.4f;


						} else {
								Debug.Log ("downloadBTN.SetActive(FALSE!!!) due to zerosize in manifest file.");
								downloadBTN.SetActive (false);
						}
						if (!downloadAllList.ContainsKey(model.str)) {
								downloadAllList.Add(model.str, title.str);
						} else {
								downloadAllList [model.str] = title.str;
						}
						//disable listitem button..not ready
						newTitle.transform.GetComponent<Button>().interactable = false;



						//Setup DownloadButtonTrackingList as soon as the model is found to be not exists
						if (DownlloadButtonTrackingList.ContainsKey(model.str)) {
							DownlloadButtonTrackingList[model.str] =  newTitle;
						} else {
							DownlloadButtonTrackingList.Add(model.str, newTitle);
						}

						//Mask wrapper(Contains title and description text in each scrollview list item)
						newTitle.transform.FindChild("wrapper").GetComponent<CanvasGroup>().alpha = 0.4f;

						GameObject downloadSpacecraft = downloadBTN.transform.FindChild("icon_itemDownload").gameObject;
						string mySVG = Resources.Load("UI/icon_download.svg").ToString();
						Color myClearColor = new Color(0,0,0,0);
						Texture2D tex = DrawSVG(mySVG, 160, 160, myClearColor, true);
						Image img = downloadSpacecraft.transform.GetComponent<Image>();
						if(tex != null && img != null) {
							img.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.75f, 0.75f));
						}
						downloadSpacecraft.transform.GetComponent<Image>().sprite = img.sprite;

						// These two lists grow together, so index n in one pairs with index n in
						// the other as model and title.
						downloadableSpacecraft.Add(model.str);
						downloadableSpacecraftListContainer.Add(title.str);

					}//else
				}



				//RETAKE OF SELECT SPACECRAFT BUILDLIST FUNCTION
				//trigger media query since building lists is done here in code.  makes it easier to position the items
				if(Screen.width <= 1024) {
					//We need new set of dimension to work with list buttons
					float screenHeight = Screen.height;
					// For example a 768 px tall screen gives a header 72.96 px high.
					float headerHeight = screenHeight*0.095f; //9.5% of the ScreenHeight
					headerDimensions = new Vector2(0, headerHeight);

					listHeader.GetComponent<RectTransform>().sizeDelta = headerDimensions;

					//Central Text inside header bg
					GameObject headerText = listHeader.transform.FindChild("select_background").transform.FindChild("txt_header").gameObject;
					headerText.transform.FindChild("Text").GetComponent<Text>().fontSize = 30;
					headerText.transform.localPosition = new Vector3(0.0f, 5.0f, 0.0f);

					//Center the nav button close to list left edge on small screen
					float resizedLimitX = -(Screen.width/2);
					GameObject closeBTN = listHeader.transform.FindChild("select_background").transform.FindChild("btn_returnhome").gameObject;
					closeBTN.transform.localPosition = new Vector3(resizedLimitX, 4.0f, -1.0f);
					Vector2 headerBTNDimensions = new Vector2(120, headerHeight);
					closeBTN.GetComponent<RectTransform>().sizeDelta = headerBTNDimensions;

					//Set proper dimension of background image in the list view. 
					//It should cover pretty much full width of the screen
					Vector2 imgDimensions = new Vector2(2048, headerHeight);
					listHeader.transform.FindChild("select_background").transform.FindChild("header_bg").GetComponent<RectTransform>().sizeDelta = imgDimensions;


					//Download ALL Button dimension ajustment
					Vector2 btnSize = new Vector2(0, screenHeight*0.095f);
					downloadAllPanel.GetComponent<RectTransform>().sizeDelta = btnSize;
					GameObject downloadAll_text = downloadAllPanel.transform.FindChild("Text").gameObject;
					GameObject totalSizeText = downloadAllPanel.transform.FindChild("btn_download").transform.FindChild("txt_item_size").gameObject;
					Vector2 downloadIconDimension = new Vector2(100,30);
					downloadIconGO.transform.GetComponent<RectTransform>().sizeDelta = downloadIconDimension;
					downloadAll_text.GetComponent<Text>().fontSize = 25;
					totalSizeText.GetComponent<Text>().fontSize = 22;

					//Drop down category spacecrafts to leave a space from download all button
					listRoot = GameObject.Find("spacecraft_list");
					// This 3.0 spacing replaces the 0 set earlier for each item, so on small
					// screens the final spacing is 3.
					listRoot.GetComponent<VerticalLayoutGroup>().spacing = 3.0f;

					//Adjust listWrapper alignment
					listWrapper.GetComponent<RectTransform>().sizeDelta = new Vector2(0, -headerHeight);




					//Scrollview list root and content row (list item) dimension ajustment
					float listItemHeight = screenHeight*0.13f;
					float listItemIconDimension = screenHeight*0.115f;
					float iconMaskXDimension = screenHeight*0.115f;


					//First icon in each row
					GameObject wrapper = newTitle.transform.FindChild("wrapper").gameObject;
					wrapper.transform.localPosition = new Vector3(40.0f, 0.0f, 0.0f);
					GameObject iconImageMask = newTitle.transform.FindChild("wrapper").transform.FindChild("icon_mask").gameObject;
					iconImageMask.transform.localPosition = new Vector3(0.0f, 0.0f, 90.0f);
					Vector2 iconMaskDimension = new Vector2(iconMaskXDimension, listItemIconDimension);
					iconImageMask.GetComponent<RectTransform>().sizeDelta = iconMaskDimension;

					newTitle.transform.GetComponent<LayoutElement>().minHeight = listItemHeight;
					// The filler gets the same minimum height as a real row, which is what lets
					// the last row scroll up to the top of the view.
					fillerObj.transform.GetComponent<LayoutElement>().minHeight = listItemHeight;

					//Title and description text in each row
					float titleWidth = (Screen.width - (iconMaskXDimension + 50.0f))*0.8f; //0.8 for wordwrap
					Vector2 titleDimensions = new Vector2(titleWidth, listItemHeight/2);
					scListItemTitle.GetComponent<RectTransform>().sizeDelta = titleDimensions;
					scListItemTitle.transform.localPosition = new Vector3(iconMaskXDimension + 35.0f, listItemHeight/4, 0.0f);
					scListItemTitle.GetComponent<Text>().fontSize = 27;

					scListItemDesc.transform.localPosition = new Vector3(iconMaskXDimension + 35.0f, -(listItemHeight/4), 0.0f);
					scListItemDesc.GetComponent<Text>().fontSize = 22;
					scListItemDesc.GetComponent<RectTransform>().sizeDelta = titleDimensions;

					//Very the width to fit the words inside the description...since above line might have set it too low, text will	get cutoff.
					titleDimensions = new Vector2(titleDimensions.x, scListItemDesc.GetComponent<Text>().preferredHeight);
					scListItemDesc.GetComponent<RectTransform>().sizeDelta = titleDimensions;

				}
				

			}
		}



		//After the for loop is done...we can set the total file size for a set
		categoryTotalSize.transform.GetComponent<Text>().text = string.Empty + downloadAllFilesTotalSize + " MB";
		// Below 0.01 MB nothing in the category needs downloading, so the panel is made invisible,
		// not interactive and transparent to clicks.
		if (downloadAllFilesTotalSize < 0.01f) {
			downloadAllPanel.GetComponent<CanvasGroup>().alpha = 0;
			downloadAllPanel.GetComponent<CanvasGroup>().interactable = false;  
			downloadAllPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
		} else {
			Debug.Log(" > 0.01???  downloadAllFilesTotalSize: " + downloadAllFilesTotalSize);
			//Store this object in DownlloadButtonTrackingList so that we can make it invisible later
			if (DownlloadButtonTrackingList.ContainsKey("download_all")) {
				DownlloadButtonTrackingList["download_all"] =  downloadAllPanel;
			} else {
				DownlloadButtonTrackingList.Add("download_all", downloadAllPanel);
			}
		}


		// Moving the filler last after all rows are added keeps it at the bottom of the vertical
		// layout.
		fillerObj.transform.SetAsLastSibling();
		fillerObj.transform.localScale = new Vector3 (1, 1, 1);
		fillerObj.transform.localPosition = new Vector3 (0, 0, 0);


		// A normalized position of 1 scrolls a freshly built list back to the top.
		spacecraftListMask.transform.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

	}//END of BuildSelectedCategoryList(string selectedCategory)



	//Download function for ALL blue buttons, category specific 
	public void downloadAllModelsInCategory()
	{
		//spawn all models in the category at the same times
		foreach (string key in downloadAllList.Keys) {
			// Every download starts at once as its own coroutine; the model name is passed as both
			// of the first two arguments and the title as the third.
			StartCoroutine (DownloadBundleFromServer (key, key, downloadAllList[key]));
		}
	}

	public IEnumerator CheckForBundle(GameObject downloadBTN, string modelName, GameObject navItem, string title)
	{
		Debug.Log ("XXXXXXXXXXXXXXXXXXXXXXX  Can I see this ever????");
		string filePath = Application.persistentDataPath + saveToPath + modelName + ".unity3d";

		filePath = "file://" + filePath;
		using (WWW www = new WWW(filePath)) {
			yield return www;
			if (www.error != null) {
				Debug.LogError("File hasn't been downloaded: " + www.error);
				// A missing bundle still needs no download if the model is in spacecraftList;
				// otherwise the download button is shown and the row is blocked.
				if (spacecraftList.Contains(modelName)) {
					Debug.Log (modelName + " DOES exist in prefabs folder");
					downloadBTN.SetActive(false);
				} else {
					Debug.Log (modelName + " DOESN'T exist in prefabs folder");
					downloadBTN.SetActive(true);
					//Mask icon img and title text but leave the item when downloadbtn is visible
					navItem.GetComponent<CanvasGroup>().interactable = false;
					// The row is dimmed to 0.6 here, compared with 0.4 when the list is built.
					navItem.transform.FindChild("wrapper").GetComponent<CanvasGroup>().alpha = 0.6f;


					GameObject downloadSpacecraft = downloadBTN.transform.FindChild("icon_itemDownload").gameObject;
					string mySVG = Resources.Load("UI/icon_download.svg").ToString();
					Color myClearColor = new Color(0,0,0,0);
					Texture2D tex = DrawSVG(mySVG, 160, 160, myClearColor, true);
					Image img = downloadSpacecraft.transform.GetComponent<Image>();
					if(tex != null && img != null) {
						img.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.75f, 0.75f));
					}
					downloadSpacecraft.transform.GetComponent<Image>().sprite = img.sprite;
					// Keeps the paired model and title lists in step, as the list builder does.
					downloadableSpacecraft.Add(modelName);
					downloadableSpacecraftListContainer.Add(title);
					yield return www;
				}
				yield break;
			}
		}


	}


	//Handles a click in the category list or in the spacecraft list
	public void onButtonClick(string name, string modelName)
	{
		Debug.Log("onButtonClick(name: " + name + " -- modelName: " + modelName + " --Globals.Instance.getCurrMode(): " + Globals.Instance.getCurrMode());

		// Clicks mean different things by mode: in Category mode the name is a category or the
		// pick-by-marker entry, and in Spacecraft mode it is a spacecraft with its model.
		if (Globals.Instance.getCurrMode() == "Category") {
			if (name == "Pick By Marker") {
				// Pick mode goes straight to Scene without building a spacecraft list.
				Globals.Instance.currMode = "Scene";
				Globals.Instance.isPickMode = true;

				Menu selectMenu = GameObject.Find("select_spacecraft").GetComponent<Menu>();
				selectMenu.IsOpen = false;
				Menu sceneMenu = GameObject.Find("generic_scene").GetComponent<Menu>();
				sceneMenu.IsOpen = true;

				enableARvideo();

				//every marker spawns its own model in pick mode
				mavenTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				mavenTarget.GetComponent<myModelInstantiator>().enabled = true;
				odysseyTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				odysseyTarget.GetComponent<myModelInstantiator>().enabled = true;
				mroTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				mroTarget.GetComponent<myModelInstantiator>().enabled = true;
				descentTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				descentTarget.GetComponent<myModelInstantiator>().enabled = true;
				roverTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				roverTarget.GetComponent<myModelInstantiator>().enabled = true;
				defaultTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
				defaultTarget.GetComponent<manualModelCtrl>().enabled = false;
				defaultTarget.GetComponent<myModelInstantiator>().enabled = true;

				setupPickByMarker();

				Debug.Log("name: " + name + "  --Globals.Instance.currMode: " + Globals.Instance.currMode);
			} else {
				// Setting Spacecraft mode before building the list makes the next click on a row
				// take the spacecraft branch.
				Globals.Instance.currMode = "Spacecraft";
				BuildSelectedCategoryList(name);
			}
		} else if (Globals.Instance.getCurrMode() == "Spacecraft") {
			Debug.Log("Globals.Instance.getCurrMode(): " + Globals.Instance.getCurrMode() + "  -- Globals.Instance.isPickMode: " + Globals.Instance.isPickMode);

			// Existing models are cleared before the AR scene opens, so only the chosen spacecraft
			// is loaded.
			clearModels();

			Debug.Log("OpenARFromSCMenu() 111");
			OpenARFromSCMenu();
			Debug.Log("OpenARFromSCMenu() 333");

			enableARvideo();

			//only the default marker is used for a selected spacecraft
			mavenTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
			mavenTarget.GetComponent<myModelInstantiator>().enabled = false;
			odysseyTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
			odysseyTarget.GetComponent<myModelInstantiator>().enabled = false;
			mroTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
			mroTarget.GetComponent<myModelInstantiator>().enabled = false;
			descentTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
			descentTarget.GetComponent<myModelInstantiator>().enabled = false;
			roverTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
			roverTarget.GetComponent<myModelInstantiator>().enabled = false;
			defaultTarget.GetComponent<ImageTargetBehaviour>().enabled = true;
			defaultTarget.GetComponent<manualModelCtrl>().enabled = true;
			defaultTarget.GetComponent<myModelInstantiator>().enabled = false;

			Debug.Log("onButtonClick.  Globals.Instance.getCurrMode() == Spacecraft.  name: " + name + "  --modelName: " + modelName);
			// Loading starts only after the targets are configured, so the selected model is
			// placed on the default marker.
			StartCoroutine(LoadGenericSceneWithSelection(name, modelName));
		}
	}


	//Shows the loading circle and fills it up over time
	public IEnumerator InitializeLoaderIcon()
	{
		GameObject loader = GameObject.Find("loading_circle").gameObject;
		loader.GetComponent<CanvasGroup>().alpha = 1;

		GameObject loaderProgress = GameObject.Find("circleMask").transform.FindChild("Image").gameObject;
		loaderProgress.GetComponent<Image>().fillAmount = 0;

		// loadVal rises by deltaTime / 12 each frame, so fillAmount reaches 1 after about 12
		// seconds, while the loop and the hiding of the loader wait until loadVal reaches 3, about
		// 36 seconds in.
		float loadVal = 0;
		float loadDuration = 3.0f;
		while (loadVal < loadDuration) {
			loadVal += Time.deltaTime / loadDuration * 0.25f;
			loaderProgress.GetComponent<Image>().fillAmount = loadVal;
			Debug.Log(loadVal);

			if (loadVal >= loadDuration) {
				print("reached the end");
				loadVal = loadDuration;
				loader.GetComponent<CanvasGroup>().alpha = 0;
			}
			yield return null;
		}
	}


	//Close the spacecraft list and open the AR scene
	public void OpenARFromSCMenu()
	{
		// Sets the mode to Scene and swaps the open menus; onButtonClick then sets up the AR
		// targets and model loading itself.
		Globals.Instance.currMode = "Scene";

		Menu selectMenu = GameObject.Find("select_spacecraft").GetComponent<Menu>();
		selectMenu.IsOpen = false;
		Menu sceneMenu = GameObject.Find("generic_scene").GetComponent<Menu>();
		sceneMenu.IsOpen = true;

		Debug.Log("OpenARFromSCMenu() 222");
	}

}
