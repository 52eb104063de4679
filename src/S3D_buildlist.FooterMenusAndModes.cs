/*
 * Runs the scene screen's footer menus, model visibility, model scaling and the way back out of a
 * scene, as part of the S3D_buildlist component. activateFooterMenuTimer and
 * activateCurrFooterMenuTimer recolor a menu's labels, size it for the screen, make it interactive
 * and set it as footerPanel with the timer fields zeroed; hideFooterMenu and resetFooterMenus
 * collapse a menu again. Much of the shared state is in Globals.Instance (currMode,
 * currFooterMenu, currModel, isManualMode, isPickMode), which these methods both read and write.
 * Lookups go by GameObject name, so each named object must be in the scene. exitSceneMode undoes a
 * scene's setup, and scaleUp and scaleDown step the current model between its default scale and
 * twice that.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using EasyJSON;
using Vuforia;

public partial class S3D_buildlist : MonoBehaviour
{
    /// <summary>
    /// Shows or hides a model's whole subtree, depth first. Names listed in ignoreChildren are
    /// always switched off, whatever a is, and their own children are not visited.
    /// </summary>
    public  void activateChildren(GameObject g, bool a) {
        // modelVisible is set before the null check, so it changes even when g is null. It is also
        // set again on every recursive call.
        if (a == true) {
            Globals.Instance.modelVisible = true;
        } else {
            Globals.Instance.modelVisible = false;
        }

        if (g != null) {
            foreach (Transform child in g.transform) {
                if (ignoreChildren.Contains(child.name)) {
                    child.gameObject.SetActive(false);
                } else {
                    // The check is against activeInHierarchy, not activeSelf. A child under an
                    // inactive parent reads as inactive here, so with a true it still gets
                    // SetActive(true).
                    if (child.gameObject.activeInHierarchy != a) {
                        child.gameObject.SetActive(a);
                    }

                    // The recursion runs for every child that is not ignored, even when the
                    // child's own state was already right, so deeper descendants are still brought
                    // to a.
                    activateChildren(child.gameObject, a);
                }
            }
        }else{
            Debug.Log ("^^^^^^  -- Trying to activate a model that is null.");
        }
        
    }
    /// <summary>
    /// Destroys every child of root except the last one. For example, with 4 children it destroys
    /// indices 0, 1 and 2 and keeps index 3. With 0 or 1 children, limit is -1 or 0 and nothing
    /// happens.
    /// </summary>
    public static void DestroyFooterMenuChildren (Transform root) {
        int limit = root.childCount - 1;

        for (int i = 0; i < limit; i++) {
            Debug.Log ("DestroyFooterMenuChildren: " + root.name + "  -- child to destroy: " + root.GetChild (i).gameObject.name);
            // Unity's Destroy only takes effect at the end of the frame, so the children keep
            // their indices while this loop runs. GetChild(i) therefore walks the original order.
            Destroy (root.GetChild (i).gameObject);
        }
    }

    /// <summary>
    /// Reads the first three list entries as floats. The JSON array must hold at least three
    /// numbers; extra entries are ignored. scaleUp and scaleDown use this for the spacecraft's
    /// local_scale fields.
    /// </summary>
    Vector3 jsonObjectToVector3(JSONObject blob) {
        return new Vector3(blob.list[0].f, blob.list[1].f, blob.list[2].f);
    }

    /// <summary>
    /// Same as jsonObjectToVector3, but only the first two entries are read.
    /// </summary>
    Vector2 jsonObjectToVector2(JSONObject blob) {
        return new Vector2(blob.list[0].f, blob.list[1].f);
    }

    /// <summary>
    /// Marks the details view as open and scrolls its content back to the start. The object named
    /// info_mask must be active for GameObject.Find to see it, and it must carry a ScrollRect.
    /// </summary>
    public void displayInformation() {
        Debug.Log("--- displayInformation ---");
        isViewingDetails = true;
        GameObject mask = GameObject.Find ("info_mask");
        ScrollRect scrollRect = mask.transform.GetComponent<ScrollRect>();
        // In a ScrollRect, a verticalNormalizedPosition of 1 is the top of the content. Each
        // opening therefore starts at the top, not where the last view was left.
        scrollRect.verticalNormalizedPosition = 1;
        Debug.Log("--- displayInformation --- scrollRect.verticalNormalizedPosition: " + scrollRect.verticalNormalizedPosition);
    }

    public void hideInformation() {
        isViewingDetails = false;
    }

    /// <summary>
    /// Prepares footerMenu to be shown. It resets the label colors for the three known menus, sets
    /// the panel height and the positions of the alert panel and chevron, turns on the CanvasGroup,
    /// and stores the menu in footerPanel. Only animation_menu and scale_menu are written to
    /// Globals.Instance.currFooterMenu; scene_menu is not.
    /// </summary>
    public void activateFooterMenuTimer(GameObject footerMenu) {

        // Each named button must have a wrapper/Text child with a Text component, or FindChild
        // returns null and the chain throws.
        if (footerMenu.name == "scene_menu") {
            Color white = new Color(1f, 1f, 1f, 1f);
            Text btnTxt = footerMenu.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt2 = footerMenu.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt3 = footerMenu.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt4 = footerMenu.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt5 = footerMenu.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            btnTxt.color = white;
            btnTxt2.color = white;
            btnTxt3.color = white;
            btnTxt4.color = white;
            btnTxt5.color = white;
        }else if(footerMenu.name =="animation_menu"){
            Globals.Instance.currFooterMenu = "animation_menu";
            int childCount = footerMenu.transform.childCount;
            Color white = new Color(1f, 1f, 1f, 1f);

            for (int i = 0; i < childCount; i++) {
                GameObject b = footerMenu.transform.GetChild (i).gameObject;
                Text btnTxt = b.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
                btnTxt.color = white;
            }
        }else if(footerMenu.name =="scale_menu"){
            Globals.Instance.currFooterMenu = "scale_menu";
            Color white = new Color(1f, 1f, 1f, 1f);
            Text btnTxt = footerMenu.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt2 = footerMenu.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt3 = footerMenu.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            btnTxt.color = white;
            btnTxt2.color = white;
            btnTxt3.color = white;
        }

        // Narrow screens get a panel 9.5% of the screen height tall; wider screens get a fixed
        // 220. For example, an 800-pixel-tall screen gives 76. The alert panel then sits at y 76,
        // and the chevron at 76, or at 151 in manual mode.
        if(Screen.width < 1024){
            float screenHeight = Screen.height;
            float newHeight = screenHeight * 0.095f;
            // panelDimensions is the class field here. Only its height (index 1) is replaced, so
            // the width the RectTransform already had is kept.
            panelDimensions = footerMenu.GetComponent<RectTransform>().sizeDelta;
            panelDimensions[1] = newHeight;
            manualAlertPanel.transform.position = new Vector2(manualAlertPanel.transform.position.x, newHeight);

            if(Globals.Instance.isManualMode){
                chevron.transform.position = new Vector2(chevron.transform.position.x, newHeight + 75);
            }else{
                chevron.transform.position = new Vector2(chevron.transform.position.x, newHeight);
            }

            footerMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;
        }else{
            panelDimensions = footerMenu.GetComponent<RectTransform>().sizeDelta;
            // At 1024 pixels wide and above, the height and positions are fixed numbers rather
            // than derived from the screen. The chevron sits 75 higher in manual mode, the same
            // offset used on narrow screens.
            panelDimensions[1] = 220;
            manualAlertPanel.transform.position = new Vector2(manualAlertPanel.transform.position.x, 210);

            if(Globals.Instance.isManualMode){
                chevron.transform.position = new Vector2(chevron.transform.position.x, 285);
            }else{
                chevron.transform.position = new Vector2(chevron.transform.position.x, 210);
            }
            footerMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;
        }
        // All three CanvasGroup settings are needed: alpha shows the menu, and interactable with
        // blocksRaycasts lets its buttons take input.
        footerMenu.GetComponent<CanvasGroup>().alpha = 1;
        footerMenu.GetComponent<CanvasGroup>().interactable = true;
        footerMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // Zeroes the resize counters and clears resizeFooterMenu, then sets scenePanelTimer and
        // footerPanel. Both activate methods and hideFooterMenu share these fields.
        timeOffset = 0;
        footerMenuResizeTimeLerped = 0;
        resizeFooterMenu = false;
        scenePanelTimer = true;
        footerPanel = footerMenu;
    }

    /// <summary>
    /// Same work as activateFooterMenuTimer, but the menu is found by the name stored in
    /// Globals.Instance.currFooterMenu. That name must belong to an active object, since
    /// GameObject.Find skips inactive ones and a null here throws at footerMenu.name.
    /// </summary>
    public void activateCurrFooterMenuTimer() {
        string footerMenuString = Globals.Instance.currFooterMenu;
        GameObject footerMenu = GameObject.Find (footerMenuString);

        if (footerMenu.name == "scene_menu") {
            Color white = new Color(1f, 1f, 1f, 1f);
            Text btnTxt1 = footerMenu.transform.FindChild("btn_animationMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt2 = footerMenu.transform.FindChild("btn_scaleMenu").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt3 = footerMenu.transform.FindChild("btn_flip").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt4 = footerMenu.transform.FindChild("btn_screenshot").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt5 = footerMenu.transform.FindChild("btn_manualMode").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            btnTxt1.color = white;
            btnTxt2.color = white;
            btnTxt3.color = white;
            btnTxt4.color = white;
            btnTxt5.color = white;
        }else if(footerMenu.name =="animation_menu"){
            Globals.Instance.currFooterMenu = "animation_menu";
            int childCount = footerMenu.transform.childCount;
            Color white = new Color(1f, 1f, 1f, 1f);
            for (int i = 0; i < childCount; i++) {
                GameObject b = footerMenu.transform.GetChild (i).gameObject;
                Text btnTxt = b.transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
                btnTxt.color = white;
            }
        }else if(footerMenu.name =="scale_menu"){
            Globals.Instance.currFooterMenu = "scale_menu";
            Color white = new Color(1f, 1f, 1f, 1f);
            Text btnTxt1 = footerMenu.transform.FindChild("btn_scaleUp").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt2 = footerMenu.transform.FindChild("btn_scaleDown").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            Text btnTxt3 = footerMenu.transform.FindChild("btn_close").transform.FindChild("wrapper").transform.FindChild("Text").GetComponent<Text>();
            btnTxt1.color = white;
            btnTxt2.color = white;
            btnTxt3.color = white;
        }

        // Uses the same sizing rule as activateFooterMenuTimer: 9.5% of screen height below 1024
        // pixels wide, otherwise 220. The alert panel and chevron move to match.
        if(Screen.width < 1024){
            float screenHeight = Screen.height;
            float newHeight = screenHeight * 0.095f;
            panelDimensions = footerMenu.GetComponent<RectTransform>().sizeDelta;
            panelDimensions[1] = newHeight;
            manualAlertPanel.transform.position = new Vector2(manualAlertPanel.transform.position.x, newHeight);

            if(Globals.Instance.isManualMode){
                chevron.transform.position = new Vector2(chevron.transform.position.x, newHeight + 75);
            }else{
                chevron.transform.position = new Vector2(chevron.transform.position.x, newHeight);
            }
            footerMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;
        }else{
            panelDimensions = footerMenu.GetComponent<RectTransform>().sizeDelta;
            panelDimensions[1] = 220;
            manualAlertPanel.transform.position = new Vector2(manualAlertPanel.transform.position.x, 210);
            if(Globals.Instance.isManualMode){
                chevron.transform.position = new Vector2(chevron.transform.position.x, 285);
            }else{
                chevron.transform.position = new Vector2(chevron.transform.position.x, 210);
            }
            footerMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;
        }
        footerMenu.GetComponent<CanvasGroup>().alpha = 1;
        footerMenu.GetComponent<CanvasGroup>().interactable = true;
        footerMenu.GetComponent<CanvasGroup>().blocksRaycasts = true;
        timeOffset = 0;
        footerMenuResizeTimeLerped = 0;
        resizeFooterMenu = false;
        scenePanelTimer = true;
        footerPanel = footerMenu;
    }

    /// <summary>
    /// Collapses footerMenu to zero height and clears the resize state. It leaves the CanvasGroup,
    /// scenePanelTimer and footerPanel as they were.
    /// </summary>
    public void hideFooterMenu(GameObject footerMenu) {
        timeOffset = 0;
        footerMenuResizeTimeLerped = 0;
        resizeFooterMenu = false;
        // This panelDimensions is a local that hides the field of the same name, so the field
        // keeps whatever the last activate call stored.
        Vector2 panelDimensions = footerMenu.GetComponent<RectTransform>().sizeDelta;
        panelDimensions[1] = 0;
        footerMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;
    }

    /// <summary>
    /// Stops the footer timer and collapses animation_menu. It then clears that menu's buttons
    /// through DestroyFooterMenuChildren, which keeps the last child.
    /// </summary>
    public void resetFooterMenus() {
        timeOffset = 0;
        footerMenuResizeTimeLerped = 0;
        resizeFooterMenu = false;
        scenePanelTimer = false;
        // The first lookup searches the whole scene for an active animation_menu. The second takes
        // the direct child of that name under scene_panel.
        GameObject animFooterMenu = GameObject.Find("animation_menu");
        Vector2 panelDimensions = animFooterMenu.GetComponent<RectTransform>().sizeDelta;
        panelDimensions[1] = 0;
        animFooterMenu.GetComponent<RectTransform>().sizeDelta = panelDimensions;

        GameObject scenePanel = GameObject.Find ("scene_panel");
        Transform animPanelBtnList = scenePanel.transform.Find ("animation_menu");
        Debug.Log("ZZZZZZZZZZZZZZZZZ DestroyFooterMenuChildren 1");
        DestroyFooterMenuChildren(animPanelBtnList);
        Transform scalePanelBtnList = scenePanel.transform.Find ("scale_menu");
    }

    /// <summary>
    /// currMode is a plain string in Globals.Instance. Elsewhere in this file it is set to "Home",
    /// "Category", "Info" and "Spacecraft".
    /// </summary>
    public void setHomeMode() {
        Globals.Instance.currMode = "Home";
    }

    public void setCategoryMode() {
        Globals.Instance.currMode = "Category";
    }

    /// <summary>
    /// The info screen also stops the camera feed and hides the AR background.
    /// </summary>
    public void setInfoMode() {
        Globals.Instance.currMode = "Info";
        disableARvideo();
    }

    /// <summary>
    /// Shows the camera's video behind the model: the AR background and the camera image, with the
    /// camera running.
    /// </summary>
    public void enableARvideo() {
        // The WebCamTexture is created only once and then reused, so later calls just reattach and
        // restart the same camera texture.
        if (webCamTexture == null) {
            webCamTexture = new WebCamTexture();
        }
        imgCam.texture = webCamTexture;
        imgCam.enabled = true;
        webCamTexture.Play();
        AR_backgroundPlane.SetActive(true);
    }

    /// <summary>
    /// Hides the camera's video behind the menus and stops the camera.
    /// </summary>
    public void disableARvideo() {
        // The texture exists only after enableARvideo has run at least once. Before that, only the
        // image and background plane are turned off.
        if (webCamTexture != null) {
            webCamTexture.Stop();
        }
        imgCam.enabled = false;
        AR_backgroundPlane.SetActive(false);
    }

    /// <summary>
    /// Finds both marker-option button groups by name; both must be active for GameObject.Find.
    /// </summary>
    public void markerOptionTextCtrl () {

        markerOptionsV = GameObject.Find ("btn_markerOptions");
        markerOptionsH = GameObject.Find ("btn_markerOptions_2");

        // At 1024 pixels wide or less (inclusive here, unlike the < 1024 footer check), best fit
        // is turned off and the email and download labels get a fixed size of 20. Wider screens
        // keep whatever the labels already have.
        if (Screen.width <= 1024) {

            markerOptionsV.transform.FindChild ("btn_emailMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().resizeTextForBestFit = false;
            markerOptionsV.transform.FindChild ("btn_emailMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().fontSize = 20;
            markerOptionsV.transform.FindChild ("btn_downloadMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().resizeTextForBestFit = false;
            markerOptionsV.transform.FindChild ("btn_downloadMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().fontSize = 20;
            markerOptionsH.transform.FindChild ("btn_emailMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().resizeTextForBestFit = false;
            markerOptionsH.transform.FindChild ("btn_emailMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().fontSize = 20;
            markerOptionsH.transform.FindChild ("btn_downloadMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().resizeTextForBestFit = false;
            markerOptionsH.transform.FindChild ("btn_downloadMarker").transform.FindChild ("Text").gameObject.GetComponent<Text> ().fontSize = 20;
        }
    }

    /// <summary>
    /// Leaves the current scene in one of two ways, chosen by Globals.Instance.isPickMode. Both
    /// ways first reset the lights, manual mode, the camera offset and the ignored-children list.
    /// </summary>
    public void exitSceneMode() {
        mainFillLight_1.intensity = 0;
        mainFillLight_2.intensity = 0;
        mainFillLight_3.intensity = 0;
        mainLight.intensity = 1.0f;
        manualLight.intensity = 0;
        // Fill and manual lights go to 0 and the main light goes to intensity 1 at the Euler
        // angles (50, 330, 0).
        mainLight.transform.localRotation = Quaternion.Euler(new Vector3(50, 330, 0));

        Debug.Log ("exitSceneMode()... Globals.Instance.isPickMode: " + Globals.Instance.isPickMode);
        Globals.Instance.isManualMode = false;
        Debug.Log ("~~~~~~~  exitSceneMode  -- AAA  ARCam.transform.localPosition.z: " + mainCamera.transform.Find ("Camera").localPosition.z);
        // The child named Camera under mainCamera is put back at its parent's origin. Any offset
        // added during the scene is lost.
        mainCamera.transform.Find ("Camera").localPosition = new Vector3 (0, 0, 0);
        Debug.Log ("~~~~~~~  exitSceneMode  -- BBB  ARCam.transform.localPosition.z: " + mainCamera.transform.Find ("Camera").localPosition.z);
        // Emptying ignoreChildren means the next activateChildren call shows every child again.
        ignoreChildren.Clear ();
	
        GameObject scene_menu = GameObject.Find ("scene_menu");
        // btn_flip is switched back on, and scene_menu must be active to be found.
        scene_menu.transform.FindChild ("btn_flip").gameObject.SetActive (true);

        // In pick mode, the image-target and model-instantiator components on all six targets are
        // switched off, the manual alert is hidden, the model flags are reset and the app returns
        // to the category list. The rocket animation flags are not reset here.
        if (Globals.Instance.isPickMode == true) {
            Debug.Log ("exitSceneMode() -- Globals.Instance.isPickMode: " + Globals.Instance.isPickMode);
            disableARvideo();
            mavenTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            mavenTarget.GetComponent<myModelInstantiator> ().enabled = false;
            odysseyTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            odysseyTarget.GetComponent<myModelInstantiator> ().enabled = false;
            mroTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            mroTarget.GetComponent<myModelInstantiator> ().enabled = false;
            descentTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            descentTarget.GetComponent<myModelInstantiator> ().enabled = false;
            roverTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            roverTarget.GetComponent<myModelInstantiator> ().enabled = false;

            defaultTarget.GetComponent<ImageTargetBehaviour>().enabled = false;
            defaultTarget.GetComponent<manualModelCtrl> ().enabled = false;
            defaultTarget.GetComponent<myModelInstantiator> ().enabled = false;

            PPODflipped = false;
            // Only the alert's CanvasGroup alpha is zeroed, so it becomes invisible while its
            // interactable and blocksRaycasts settings are left as they were.
            manualAlertPanel.GetComponent<CanvasGroup>().alpha = 0;
            rocket_T.transform.localScale = new Vector3(1, 1, 1);
            GameObject rover_wrapper = GameObject.Find ("rover_wrapper");
            rover_wrapper.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // clearModels runs after the rocket scale and the rover wrapper rotation have been
            // reset.
            clearModels ();
            isRover_ArmOut = false;
            isUnstowed = false;
            isMER_MastOut = false;
            isMER_ArmOut = false;
            isMER_ModelTurned = false;
            Globals.Instance.isPickMode = false;
            clipIsPlaying = false;

            Globals.Instance.isManualMode = false;
            Globals.Instance.currMode = "Category";
            Menu select_spacecraft = GameObject.Find ("select_spacecraft").GetComponent<Menu> ();
            select_spacecraft.IsOpen = true;
            Menu generic_scene = GameObject.Find ("generic_scene").GetComponent<Menu> ();
            generic_scene.IsOpen = false;

            // Runs last, after currMode is set to Category and the select_spacecraft menu is
            // opened.
            BuildCategoryList ();
        } else {
            // Outside pick mode, the app goes back to the spacecraft menu and sets
            // Globals.Instance.disableAR. It resets the rocket animation so only the first stage
            // is available again, and clears the scale and animation menu flags.
            Debug.Log ("exitSceneMode() -- Globals.Instance.isPickMode: " + Globals.Instance.isPickMode);
            disableARvideo();
            clearModels ();
            Globals.Instance.disableAR = true;

            clipIsPlaying = false;

            // Returns the rocket to its first stage: anim1 is available and nothing is out, so a
            // later launch scene starts from stage 1.
            rocket_anim1_available = true;
            rocket_anim2_available = false;
            rocket_anim3_available = false;
            rocket_anim4_available = false;
            rocket_anim1_out = false;
            rocket_anim2_out = false;
            rocket_anim3_out = false;
            rocket_anim4_out = false;
            rocketStage1Complete = false;
            ReverseCustomAnim = false;
            resetRocketAnim = false;
            rocketShadowVisible = true;
            rocket_T.transform.localScale = new Vector3(1, 1, 1);
            GameObject rover_wrapper = GameObject.Find ("rover_wrapper");
            rover_wrapper.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            isRover_ArmOut = false;
            isUnstowed = false;
            isMER_MastOut = false;
            isMER_ArmOut = false;
            isMER_ModelTurned = false;
            PPODflipped = false;
            inScaleMenu = false;
            inAnimMenu = false;

            Debug.Log ("Globals.Instance.roverArmOut: " + Globals.Instance.roverArmOut + "  -- Globals.Instance.roverAntennaOut: " + Globals.Instance.roverAntennaOut + "  -- Globals.Instance.roverMastOut: " + Globals.Instance.roverMastOut + "  -- Globals.Instance.roverTurned: " + Globals.Instance.roverTurned);
                
            Globals.Instance.currMode = "Spacecraft";
            Menu select_spacecraft = GameObject.Find ("select_spacecraft").GetComponent<Menu> ();
            select_spacecraft.IsOpen = true;
            Menu generic_scene = GameObject.Find ("generic_scene").GetComponent<Menu> ();
            generic_scene.IsOpen = false;

            // Only defaultTarget's three components are switched off on this path; the five named
            // targets keep theirs.
            defaultTarget.GetComponent<ImageTargetBehaviour> ().enabled = false;
            defaultTarget.GetComponent<manualModelCtrl> ().enabled = false;
            defaultTarget.GetComponent<myModelInstantiator> ().enabled = false;
        }
    }

    /// <summary>
    /// Opens the mail client through a mailto URI with no recipient. The subject and body are
    /// percent-encoded and point to the same PDF that download_btn_Click opens.
    /// </summary>
    public void email_btn_Click () {
        Application.OpenURL ("mailto:?subject=Spacecraft%203D%20Target&body=Greetings%2C%0AHere%20is%20the%20Spacecraft%203D%20marker%20image%20(AR%20target)%20that%20you%20will%20need%20to%20enjoy%20Spacecraft%203D.%20%20Please%20print%20or%20display%20the%20image%20at%20the%20following%20link%20and%20point%20your%20Spacecraft%203D%20app%20at%20it!%0A%0Ahttp://downloads.example/apps/images/3dtarget.pdf");
    }

    /// <summary>
    /// Hands the PDF address to the platform, which opens it outside the app.
    /// </summary>
    public void download_btn_Click () {
        Application.OpenURL ("http://downloads.example/apps/images/3dtarget.pdf");
    }

    /// <summary>
    /// Unlike resetFooterMenus, this stores the found transform in the animPanelBtnList field. It
    /// also leaves the panel's height and the timer state alone.
    /// </summary>
    public void clearAnimPanel () {
        GameObject scenePanel = GameObject.Find ("scene_panel");
        animPanelBtnList = scenePanel.transform.Find ("animation_menu");
        Debug.Log ("ZZZZZZZZZZZZZZZZZ DestroyFooterMenuChildren 2");
        DestroyFooterMenuChildren(animPanelBtnList);
    }

    /// <summary>
    /// Raises the current model one step on the ladder default, 1.25, 1.5, 1.75, 2. Each step is a
    /// multiple of the default scale for the mode, and the step is picked from the model's current
    /// x scale.
    /// </summary>
    public void scaleUp() {
        Debug.Log("scaleUp()");
        GameObject currModel;
        Vector3 scaleDefault;
        // In manual mode, the model is the direct child of manualMode_R named currModel. A launch
        // uses rocket_T with a default of 1. Otherwise, the model is found by name and its default
        // comes from local_scale.
        if(Globals.Instance.isManualMode == true){
            currModel = manualMode_R.transform.FindChild(Globals.Instance.currModel).gameObject;
            scaleDefault = jsonObjectToVector3(Globals.Instance.selectedSpacecraft.GetField("manual_local_scale"));
        }else if(Globals.Instance.modelType == "Launch"){
            currModel = rocket_T;
            scaleDefault = new Vector3(1f,1f,1f);
        }else{
            currModel = GameObject.Find(Globals.Instance.currModel);
            scaleDefault = jsonObjectToVector3(Globals.Instance.selectedSpacecraft.GetField("local_scale"));
        }

        // Only the x axis is compared, so the model is expected to be scaled evenly. For example,
        // a default x of 0.4 and a current x of 0.5 give a ratio of 1.25, which becomes 1.5 below.
        float tmp = currModel.transform.localScale.x / scaleDefault.x;

        // A model below its default, such as at a ratio of 0.8, is only brought back to the
        // default, not pushed past it.
        if(tmp < 0.99f){
            currModel.transform.localScale = scaleDefault;
        } else if(tmp < 1.25f){
            // Leaving the default re-brightens the scale-down icon that scaleDown dims at the
            // bottom of the ladder.
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.25f, scaleDefault.y * 1.25f, scaleDefault.z * 1.25f);
            GameObject scaleDownBtn = GameObject.Find("btn_scaleDown");
            Image btnImg = scaleDownBtn.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<Image>();
            btnImg.color = new Color(1f, 1f, 1f, 1f);
        }else if(tmp < 1.5f){
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.5f, scaleDefault.y * 1.5f, scaleDefault.z * 1.5f);
        }else if(tmp < 1.75f){
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.75f, scaleDefault.y * 1.75f, scaleDefault.z * 1.75f);
        }else{
            // Any ratio of 1.75 or more, including one already above 2, lands on exactly 2. The
            // scale-up icon is then dimmed to half alpha.
            currModel.transform.localScale = new Vector3(scaleDefault.x * 2f, scaleDefault.y * 2f, scaleDefault.z * 2f);
            GameObject scaleUpBtn = GameObject.Find("btn_scaleUp");
            Image btnImg = scaleUpBtn.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<Image>();
            btnImg.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>
    /// Lowers the current model one step toward its default scale. It picks the model and default
    /// exactly as scaleUp does and compares the same x ratio.
    /// </summary>
    public void scaleDown() {
        GameObject currModel;
        Vector3 scaleDefault;
        if(Globals.Instance.isManualMode == true){
            currModel = manualMode_R.transform.FindChild(Globals.Instance.currModel).gameObject;
            scaleDefault = jsonObjectToVector3(Globals.Instance.selectedSpacecraft.GetField("manual_local_scale"));
        }else if(Globals.Instance.modelType == "Launch"){
            currModel = rocket_T;
            scaleDefault = new Vector3(1f,1f,1f);
        }else{
            currModel = GameObject.Find(Globals.Instance.currModel);
            scaleDefault = jsonObjectToVector3(Globals.Instance.selectedSpacecraft.GetField("local_scale"));
        }

        float tmp = currModel.transform.localScale.x / scaleDefault.x;

        // The down steps land on the up steps: 2.0 goes to 1.75, then 1.5, then 1.25, then the
        // default, and a scaleUp from any of them goes one whole step up.
        if(tmp > 2.01f){
            // A ratio above 2.01 is only clamped to 2 rather than stepped down. 2.01, not 2, is
            // the threshold, so a model at exactly 2 goes to the next branch.
            currModel.transform.localScale = new Vector3(scaleDefault.x * 2f, scaleDefault.y * 2f, scaleDefault.z * 2f);
        }else if(tmp > 1.75f){
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.75f, scaleDefault.y * 1.75f, scaleDefault.z * 1.75f);
            // Leaving the top step re-brightens the scale-up icon that scaleUp dimmed at 2.
            GameObject scaleUpBtn = GameObject.Find("btn_scaleUp");
            Image upBtnImg = scaleUpBtn.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<Image>();
            upBtnImg.color = new Color(1f, 1f, 1f, 1f);
        }else if(tmp > 1.5f){
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.5f, scaleDefault.y * 1.5f, scaleDefault.z * 1.5f);
        }else if(tmp > 1.25f){
            currModel.transform.localScale = new Vector3(scaleDefault.x * 1.25f, scaleDefault.y * 1.25f, scaleDefault.z * 1.25f);
        }else{
            // Any ratio of 1.25 or less, including one below the default such as 0.8, ends at the
            // default. The scale-down icon is then dimmed to half alpha.
            currModel.transform.localScale = scaleDefault;
            GameObject scaleDownBtn = GameObject.Find("btn_scaleDown");
            Image btnImg = scaleDownBtn.transform.FindChild ("wrapper").transform.FindChild ("img_wrapper").transform.FindChild ("Image").GetComponent<Image>();
            btnImg.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }
}
