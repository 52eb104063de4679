/*
 * Switches the UI into scene mode for the chosen model and rebuilds the info panel that describes
 * it. The method shows the scene info and scene menu canvas groups, sets the mode flags in
 * Globals, and records the selection's index. On screens 1024 pixels wide or narrower it also
 * resizes headers, buttons, icons and fonts across the scene, info, scale and animation menus. It
 * then copies this model's settings from spacecraftData into Globals. Finally it refills the info
 * panel with one image and one list item per description entry. spacecraftData is read but never
 * set here, so it must already describe the selection before the call.
 */
using System;
using System.Linq;
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using System.Xml.Serialization;
using EasyJSON;

public partial class S3D_buildlist : MonoBehaviour {

    /// <summary>
    /// selection supplies the title text and the spacecrafts lookup, and model is only compared
    /// with "ATLAS_V551". Each scene object is looked up by name, and GameObject.Find returns only
    /// active objects. If a panel is inactive or renamed, the chained call after the lookup throws
    /// a NullReferenceException.
    /// </summary>
    public void layoutGenericScene(string selection, string model) {

        ///MANUAL MODE CLEANUP
        Globals.Instance.isManualMode = false;
        // Only the alpha changes, so the alert becomes invisible without any change to its
        // interactable or raycast settings.
        manualAlertPanel.GetComponent<CanvasGroup>().alpha = 0.0F;

        ///
        Globals.Instance.currMode = "Scene";
        Globals.Instance.currFooterMenu = "scene_menu";
        PPODflipped = false;
        Debug.Log("LoadGenericSceneWithSelection.  selection: " + selection +
            "  -- model: " + model +
            "  --Globals.Instance.selectedSpacecraftName: " + Globals.Instance.selectedSpacecraftName);
        
        // All three CanvasGroup properties are set. With alpha alone, a panel that was disabled
        // earlier would show but ignore touches.
        sceneInfo.GetComponent<CanvasGroup>().alpha = 1;
        sceneInfo.GetComponent<CanvasGroup>().interactable = true;
        sceneInfo.GetComponent<CanvasGroup>().blocksRaycasts = true;
        
        sceneMenu.GetComponent<CanvasGroup>().alpha = 1;
        sceneMenu.GetComponent<CanvasGroup>().interactable = true;
        sceneMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;

        // The flip button is deactivated with SetActive(false). The footer resizing further down
        // still reaches it, because Transform.FindChild also finds inactive children.
        if (model.Equals("ATLAS_V551"))
        {
            Debug.Log("################# model: " + model + "  --Hiding 180 flip button.");
            GameObject go_sm = GameObject.Find("scene_menu");
            go_sm.transform.FindChild("btn_flip").gameObject.SetActive(false);

        }

        inSceneMenu = true;
        activateFooterMenuTimer(sceneMenu);        

        // IndexOf gives -1 when selection is not in spacecrafts, and nothing here checks for that.
        selectionIdx = spacecrafts.IndexOf(selection);


        ///Setting Model Name at top of screen in scene mode
        GameObject go_selection_title = GameObject.Find("title_model");
        // ToUpper uses the current culture's casing rules.
        go_selection_title.transform.GetComponent<Text>().text = selection.ToUpper();
        
        var modelImageDimensions = new Vector2(28, 28);

        GameObject go_header = GameObject.Find("scene_panel").transform.FindChild("Header").transform.FindChild("background").gameObject;
        // This is the wide-screen placement of the back icon; the small-screen branch moves it to
        // (80, 4, -1).
        go_header.transform.FindChild("btn_back").transform.FindChild("Image").transform.localPosition = new Vector3(60f, 2, -1);

        ///Changing width of chevron
        Vector2 chevronDimensions = new Vector2(300, 80);
        chevron.transform.FindChild("Image").transform.GetComponent<RectTransform>().sizeDelta = chevronDimensions;
        // The shift is relative to the current y, so it adds up on every call. On wide screens the
        // chevron moves up 8 units per call. On small screens it also moves down 5, a net rise of
        // 3 per call.
        chevron.transform.localPosition = new Vector3(0f, chevron.transform.localPosition.y + 8, 0f);


        // This is the small-screen branch, chosen by pixel width. For example, a width of 1024
        // takes it and 1280 skips it.
        if (UnityEngine.Screen.width <= 1024)
        {

            float height = Screen.height;
            // The header height is 9.5% of the screen height, so a 768-pixel-tall screen gives
            // 72.96. Both the scene and info headers use it.
            float newHeaderHeight = height * 0.095f;
            headerDimensions = new Vector2(0, newHeaderHeight);
            
            GameObject go_scene_header = GameObject.Find("scene_panel").transform.FindChild("Header").gameObject;
            GameObject go_info_header = GameObject.Find("info_panel").transform.FindChild("Header").gameObject;
            go_scene_header.GetComponent<RectTransform>().sizeDelta = headerDimensions;
            go_info_header.GetComponent<RectTransform>().sizeDelta = headerDimensions;

            ///Info panel scroll mask should be the size of the header and the screen
            GameObject go_info_panel_mask = GameObject.Find("info_panel");
            Vector2 temp = new Vector2(0, -newHeaderHeight);
            // A negative offsetMax.y pulls the mask's top edge down by the header height, so
            // scrolled content starts below the header instead of behind it.
            go_info_panel_mask.transform.FindChild("info_mask").GetComponent<RectTransform>().offsetMax = temp;


            
            GameObject go_infoheader = GameObject.Find("info_panel").transform.FindChild("Header").transform.FindChild("background").gameObject;

            Vector2 headBtnSize = new Vector2(80, newHeaderHeight);
            go_header.transform.FindChild("btn_back").GetComponent<RectTransform>().sizeDelta = headBtnSize;
            // Screen.width / 2 is integer division, so a width of 1024 gives x = -532 and a width
            // of 1023 gives -531.
            go_header.transform.FindChild("btn_back").transform.localPosition = new Vector3(-(Screen.width / 2) - 20, 0f, 0f);

            go_infoheader.transform.FindChild("btn_returntoscene").GetComponent<RectTransform>().sizeDelta = headBtnSize;
            
            go_header.transform.FindChild("info_model").GetComponent<RectTransform>().sizeDelta = headBtnSize;
            

            // This overrides the wide-screen icon position that was set before the branch.
            go_header.transform.FindChild("btn_back").transform.FindChild("Image").transform.localPosition = new Vector3(80, 4, -1);
            modelImageDimensions = new Vector2(32, 32);
            go_header.transform.FindChild("btn_back").transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = modelImageDimensions;

           go_infoheader.transform.FindChild("info_title").GetComponent<Text>().fontSize = 30;

            Vector2 backBtnSize = new Vector2(32, 32);
            go_infoheader.transform.FindChild("btn_returntoscene").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = backBtnSize;
            
            GameObject go_title = go_scene_header.transform.FindChild("background").transform.FindChild("title_model").gameObject;
            go_title.GetComponent<Text>().fontSize = 30;

            Vector2 selectImgModelsize = new Vector2(40, 40);
            go_header.transform.FindChild("info_model").transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = selectImgModelsize;

            //Footer//////////////////////////////////////////////////////////////////////
            //Scene menu
            GameObject go_sm = GameObject.Find("scene_menu");
            GameObject go_am = GameObject.Find("animation_menu");
            GameObject go_scalem = GameObject.Find("scale_menu");

            Vector2 newImageDim = new Vector2(40, 40);
            go_sm.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            // Best fit is turned off because a Text with resizeTextForBestFit on ignores fontSize
            // and uses its min and max sizes instead. The same pair of steps repeats for every
            // footer button below.
            go_sm.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_sm.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            newImageDim = new Vector2(27, 27);
            go_sm.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_sm.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_sm.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            newImageDim = new Vector2(40, 40);
            go_sm.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_sm.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_sm.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            newImageDim = new Vector2(27, 27);
            go_sm.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_sm.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_sm.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            newImageDim = new Vector2(24.3f, 24.3f);
            go_sm.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_sm.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_sm.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            ///Changing width of chevron
            chevronDimensions = new Vector2(160, 60);
            chevron.transform.FindChild("Image").transform.GetComponent<RectTransform>().sizeDelta = chevronDimensions;
            // This replaces the wide-screen chevron size and moves it down 5 after the earlier
            // upward shift of 8.
            chevron.transform.localPosition = new Vector3(0f, chevron.transform.localPosition.y - 5, 0f);
            

            //Scale menu
            newImageDim = new Vector2(24.3f, 24.3f);
            // newImageDim stays at 24.3 for both scale buttons, the scale close button and the
            // animation close button.
            go_scalem.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_scalem.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_scalem.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            go_scalem.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_scalem.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_scalem.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

            go_scalem.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_scalem.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_scalem.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;


            //Animation menu
            go_am.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("img_wrapper").transform.FindChild("Image").gameObject.GetComponent<RectTransform>().sizeDelta = newImageDim;
            go_am.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().resizeTextForBestFit = false;
            go_am.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").gameObject.GetComponent<Text>().fontSize = 20;

        }//////////////////////////////////////////////////////////////////////////////////////

        // description is indexed and counted as a JSON array of objects, each with "title" and
        // "text" fields.
        JSONObject description = spacecraftData.GetField("description");
       
        Globals.Instance.flipVector = jsonObjectToVector3(spacecraftData.GetField("180_vector"));
        // The .f and .str accessors read the numeric and string values of the JSON fields.
        Globals.Instance.localScaleRate = spacecraftData.GetField("local_scale_rate").f;
        Globals.Instance.localScaleMinMax = jsonObjectToVector2(spacecraftData.GetField("local_scale_limits"));
        Globals.Instance.localScaleOffset = spacecraftData.GetField("local_scale_offset").f;
        Globals.Instance.modelType = spacecraftData.GetField("category").str;

        //SET INFO PANEL TITLE
        GameObject title = GameObject.Find("info_title");
        title.transform.GetComponent<Text>().text = "ABOUT " + selection.ToUpper();

        //Get info panel and destroy any existing children.
        GameObject scrollMask = GameObject.Find("info_mask");
        // t is the panel that gets cleared, but the new items are parented to infoInnerPanel. The
        // lookup of description_item_0 under t only works if both refer to the same transform.
        Transform t = scrollMask.transform.Find("info_inner_panel");
        DestroyChildren(t);

        //Fill panel with description_img and list items for description.

        JSONObject image = spacecraftData.GetField("image");

        GameObject imageDesc = Resources.Load("description_img") as GameObject;
        GameObject descriptionImgObj = Instantiate(imageDesc) as GameObject;
        // Removing "(Clone)" gives the exact name "description_img" that GameObject.Find looks up
        // further down.
        descriptionImgObj.name = descriptionImgObj.name.Replace("(Clone)", String.Empty);
        descriptionImgObj.transform.SetParent(infoInnerPanel.transform);

        //Unity resource sprites
        descriptionImgObj.transform.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(image.str);

        //Load from file if not a resource sprite
        if (Resources.Load<Sprite>(image.str) == null) {
            // The fallback drops the first 17 characters of the path and reads the rest from the
            // icons folder under persistentDataPath. A path shorter than 17 characters makes
            // Substring throw an ArgumentOutOfRangeException.
            Texture2D tempTex = GetCacheSprite(Application.persistentDataPath + "/icons/" + image.str.Substring(17));
            if (tempTex != null) {
                // The sprite covers the whole texture, with a centred pivot and 100 pixels per
                // unit.
                descriptionImgObj.transform.GetComponent<Image>().overrideSprite = Sprite.Create(tempTex, new Rect(0, 0, tempTex.width, tempTex.height), new Vector2(0.5f, 0.5f), 100);
            } else {
                Debug.Log("###333333333333333333 could not load info image from " + Application.persistentDataPath + "/icons/" + image.str.Substring(17));
            }
       
        }


        // SetParent keeps the world transform by default, so scale and position are reset
        // afterwards to fit the panel's local space. List items get the same reset below.
        descriptionImgObj.transform.localScale = new Vector3(1f, 1f, 1f);
        descriptionImgObj.transform.localPosition = new Vector3(0f, 0f, 0f);

        Debug.Log("XXXX2: Globals.Instance.selectedSpacecraftName: " + Globals.Instance.selectedSpacecraftName);

        // Each entry becomes a child named description_item_i. An empty array creates none, and
        // the padding step at the end then fails.
        for (int i = 0; i < description.Count; i++)
        {
            GameObject descriptionItem = Resources.Load("description_listitem") as GameObject;
            // Resources.Load runs on every pass of the loop, and each pass instantiates a new copy
            // of the prefab.
            GameObject controlListItemObj = Instantiate(descriptionItem) as GameObject;
            GameObject itemObj = controlListItemObj.transform.FindChild("info_label").gameObject;

            String newName = "description_item_" + i;
            controlListItemObj.name = newName;

            //Get desc title and set text of title text object.
            JSONObject itemTitle = description[i].GetField("title");
            JSONObject itemContent = description[i].GetField("text");
            // Literal backslash-n pairs in the JSON text become real line breaks.
            var text =  itemContent.str.Replace("\\n", System.Environment.NewLine);
            
            GameObject go = itemObj.transform.FindChild("desc_title").gameObject;
            go.transform.GetComponent<Text>().text = itemTitle.str;

            //Set text of content text object.
            GameObject go2 = controlListItemObj.transform.FindChild("content").gameObject;
            go2.transform.GetComponent<Text>().text = text;

            // The title background gets 26 units of width per character and a fixed height of 50.
            // For example, a 7-character title gives a 182 by 50 box.
            float titleWidth = itemTitle.str.Length * 26;
            Vector2 tempTitleSize = new Vector2(titleWidth, 50);
            GameObject titleBackground = itemObj.transform.FindChild("txt_bg").gameObject;
            titleBackground.transform.GetComponent<RectTransform>().sizeDelta = tempTitleSize;

            controlListItemObj.transform.SetParent(infoInnerPanel.transform);
            controlListItemObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // The position is zeroed here, but the final placement within the info panel depends
            // on its layout components.
            controlListItemObj.transform.localPosition = new Vector3(0f, 0f, 0f);

            //Set Title Font Size for Mobile
            if (UnityEngine.Screen.width <= 1024)
            {
                // On small screens titles use size 30 and body text uses size 24 with single line
                // spacing.
                go.transform.GetComponent<Text>().fontSize = 30;
                go2.transform.GetComponent<Text>().fontSize = 24;
                go2.transform.GetComponent<Text>().lineSpacing = 1;
            }
        }

        // infoImgHeight holds the description image object itself, found by the name set when it
        // was instantiated.
        infoImgHeight = GameObject.Find("description_img");

        float tempW = Screen.width * 0.75f;
        // The image is 75% of the screen width, and its height keeps a 580:435 ratio. For example,
        // a width of 1024 gives 768 by 576.
        float tempH = tempW/580 * 435;

        infoImgHeight.transform.GetComponent<LayoutElement>().minWidth = tempW;
        // These values are minimums in the LayoutElement, so a layout group can make the image
        // larger but not smaller.
        infoImgHeight.transform.GetComponent<LayoutElement>().minHeight = tempH;

        // Transform.FindChild returns null when no description item exists, so .gameObject throws
        // here if the description array was empty.
        GameObject goDescriptionItem1 = t.FindChild("description_item_0").gameObject;
        VerticalLayoutGroup vlg = goDescriptionItem1.GetComponent<VerticalLayoutGroup>();
        var padding = vlg.padding;
        // RectOffset is a class, so padding is the layout group's own offset object. Setting top
        // to 60 gives the first description item 60 units of top padding.
        padding.top = 60;

        Debug.Log("XXXX3: Globals.Instance.selectedSpacecraftName: " + Globals.Instance.selectedSpacecraftName);
    }
}
