/*
 * Builds the app's scene in code for a fresh run. Load clears static state left by an earlier run,
 * points the player's folders at the given paths, and hands Build to Engine.LoadScene; Load
 * returns the S3D_buildlist that the callback assigns. Build makes parentless objects with Root
 * and nests children by slash-separated paths with Obj. Everything under the Canvas goes through
 * Ui, which also gives each UI level a RectTransform. Build then fills MainBrain's fields and
 * attaches button listeners through On, which finds a button by the end of its path under the
 * canvas.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Stands in for loading the app's one scene: it makes, in code, the bare objects that the
/// scripts look up by name or through inspector fields, with the components the scripts read,
/// and puts the project's components on them as the scene does. The example and the tests load
/// it the same way.
/// </summary>
public static class AppScene
{
    /// <summary>
    /// Build sets this when it creates the Canvas root. Ui, FindPath and On resolve every path
    /// against it, so none of them may run before that assignment. Between loads it still holds the
    /// previous load's canvas.
    /// </summary>
    static GameObject canvas;

    // The folder that holds Resources (src/), found from where the program runs.
    public static string FindDataPath()
    {
        // Climbs from the program's folder one parent at a time and takes the first folder that
        // holds src/Resources/S3D_Manifest.json. For example, a program run from
        // repo/example/bin/Debug checks Debug, bin, example and then repo, and returns repo/src.
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "src", "Resources", "S3D_Manifest.json"))) return Path.Combine(d.FullName, "src");
        // This is reached once d.Parent runs out at the filesystem root with no match.
        throw new DirectoryNotFoundException("src/Resources not found above " + AppContext.BaseDirectory);
    }

    /// <summary>
    /// A fresh start of the app: empties the engine, points the player's folders at dataPath
    /// and persistentDataPath, and loads the scene. Answers MainBrain's script.
    /// </summary>
    public static S3D_buildlist Load(string dataPath, string persistentDataPath)
    {
        // The resets come before the scene loads, so a second Load in the same process does not
        // start with the previous run's singletons, gesture recognizers or trackers.
        Engine.Reset();
        Globals.Instance = new Globals();
        // MenuManager.Awake assigns this again when the new scene's MenuManager wakes. Clearing it
        // first keeps a stale reference to the old scene's component from surviving if that does
        // not happen.
        MenuManager.Instance = null;
        // TouchKit keeps its recognizers in a static list. Without this call, the old scene's pan
        // and pinch handlers would still receive gestures.
        TouchKit.removeAllGestureRecognizers();
        VuforiaBehaviour.Instance.Clear();
        Application.dataPath = dataPath;
        Application.persistentDataPath = persistentDataPath;
        // The cache folder sits inside persistentDataPath, but only persistentDataPath itself is
        // created below.
        Application.temporaryCachePath = Path.Combine(persistentDataPath, "cache");
        // CreateDirectory does nothing for a folder that already exists, so the same work folder
        // can be reused across runs.
        Directory.CreateDirectory(persistentDataPath);
        S3D_buildlist brain = null;
        // brain is assigned inside the callback, so what Load returns is whatever Build produced
        // during LoadScene.
        Engine.LoadScene(() => brain = Build());
        return brain;
    }

    // Makes the object at a path of names, with the parents it lacks, and adds components.
    static GameObject Obj(GameObject root, string path, params Type[] components)
    {
        // Each name is looked up among the current object's direct children and is created only
        // when it is missing, so existing levels are reused. For example, calling Obj(root, "a/b")
        // twice creates a and b once.
        Transform t = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform child = t.Find(name);
            if (child == null)
            {
                GameObject go = new GameObject(name);
                // Passing false keeps the new child's local position, rotation and scale as they
                // are under its parent.
                go.transform.SetParent(t, false);
                child = go.transform;
            }
            t = child;
        }
        foreach (Type c in components)
            if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>
    /// Works like Obj but is rooted at canvas. It then walks from the object up to the canvas, not
    /// including it, and adds a RectTransform to each object on the way whose transform is not
    /// already one, because Obj creates the intermediate levels with a plain Transform.
    /// </summary>
    static GameObject Ui(string path, params Type[] components)
    {
        GameObject go = Obj(canvas, path, components);
        for (Transform t = go.transform; t != canvas.transform; t = t.parent)
            if (!(t is RectTransform)) t.gameObject.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// Unlike Obj, this always makes a new parentless object and adds each component without
    /// checking for duplicates, so two calls with one name give two objects.
    /// </summary>
    static GameObject Root(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    // A button's onClick calls, as the inspector sets them; the button is found by the end of its
    // path.
    static void On(string path, params Action[] calls)
    {
        // FindPath resolves the path first, so some object ending with that path must already
        // exist under canvas; Ui then adds a Button only if the object lacks one. The listeners
        // run in the order given.
        GameObject b = Ui(FindPath(path), BTN);
        foreach (Action call in calls) b.GetComponent<Button>().onClick.AddListener(call);
    }

    static string FindPath(string end)
    {
        // Looks through every object under canvas, inactive ones included, and returns the first
        // whose canvas-relative path ends with end. The match is a plain string suffix, so when
        // several objects share an ending, such as the three btn_returnhome objects, the order
        // GetComponentsInChildren returns them in decides which one wins.
        foreach (Transform t in canvas.GetComponentsInChildren<Transform>(true))
        {
            if (t == canvas.transform) continue;
            string path = t.name;
            // Builds the path by adding parent names in front until the canvas is reached; the
            // info button, for example, gives main_menu/btn_info.
            for (Transform p = t.parent; p != canvas.transform; p = p.parent) path = p.name + "/" + path;
            if (path.EndsWith(end)) return path;
        }
        // An On call with a suffix that matches nothing makes Build throw here.
        throw new ArgumentException("no UI object at " + end);
    }

    // A footer-menu button: its icon and label under wrapper.
    static GameObject FooterButton(string path)
    {
        // The button and both of its children are made through Ui, so the wrapper and img_wrapper
        // levels also get RectTransforms.
        GameObject b = Ui(path, BTN);
        Ui(path + "/wrapper/img_wrapper/Image", IMG);
        Ui(path + "/wrapper/Text", TXT);
        return b;
    }

    /// <summary>
    /// Short aliases for the component types that Build passes most often.
    /// </summary>
    static readonly Type CG = typeof(CanvasGroup), TXT = typeof(Text), IMG = typeof(Image), BTN = typeof(Button), RT = typeof(RectTransform);

    /// <summary>
    /// The order of steps matters here. Objects that later lines look up with GameObject.Find
    /// (home_gradient, home_brand, rockets_T, scale_menu, animation_menu, btn_screenshot) must
    /// already exist, and canvas must be set before the first Ui call.
    /// </summary>
    static S3D_buildlist Build()
    {
        // The AR camera, its zoom camera, the lights and the image targets.
        GameObject arCamera = Root("ARCamera", typeof(Camera));
        Obj(arCamera, "Camera", typeof(Camera));
        foreach (string light in new[] { "MainLight", "ManualLight", "DirectLight_Fill_1", "DirectLight_Fill_2", "DirectLight_Fill_3" })
            Root(light, typeof(Light));
        GameObject top = Root("Lights_pointDown");
        // The light names count from 1: four top lights and five bottom lights.
        for (int i = 1; i <= 4; i++) Obj(top, "AR_topLight_" + i, typeof(Light));
        GameObject bottom = Root("Lights_pointUp");
        for (int i = 1; i <= 5; i++) Obj(bottom, "AR_bottomLight_" + i, typeof(Light));
        Root("ShadowPlane", typeof(MeshRenderer));
        GameObject backgroundPlane = Root("BackgroundPlane", typeof(MeshRenderer));

        string[][] targets = {
            // The target, its image's name in the tracker's database, and the manifest entry and
            // model that it shows when picked by marker.
            new[] { "s3d_defaultTarget", "spacecraft3d", "Curiosity", "Rover" },
            new[] { "s3d_mavenTarget", "maven", "MAVEN", "Maven" },
            new[] { "s3d_odysseyTarget", "odyssey", "Mars Odyssey", "MODY" },
            new[] { "s3d_mroTarget", "mro", "MRO", "MRO" },
            new[] { "s3d_descentTarget", "descent", "Sky Crane", "Descent" },
            new[] { "s3d_roverTarget", "curiosity_rover_scaled", "Curiosity", "Rover" },
        };
        GameObject genericScene3d = Root("GenericScene");
        // Each row makes one tracked target. The manifest entry can repeat across rows; for
        // example, both s3d_defaultTarget and s3d_roverTarget show Curiosity with the Rover model.
        foreach (string[] t in targets)
        {
            GameObject target = Obj(genericScene3d, t[0]);
            ImageTargetBehaviour tracker = target.AddComponent<ImageTargetBehaviour>();
            tracker.mTrackableName = t[1];
            myModelInstantiator instantiator = target.AddComponent<myModelInstantiator>();
            instantiator.trackableName = t[2];
            instantiator.trackTarget = target;
            instantiator.trackedModel = t[3];
            // Only the default target gets manualModelCtrl and the rockets_T and rover_wrapper
            // children, while the rover target gets only rover_wrapper. This makes rockets_T a
            // single object for the later GameObject.Find.
            if (t[0] == "s3d_defaultTarget")
            {
                target.AddComponent<manualModelCtrl>();
                Obj(target, "rockets_T");
                Obj(target, "rover_wrapper");
            }
            if (t[0] == "s3d_roverTarget") Obj(target, "rover_wrapper");
        }
        // The two manual-mode objects, with Manual_Mode_R nested inside Manual_Mode_T. Both are
        // handed to MainBrain's manualMode fields.
        GameObject manualT = Obj(genericScene3d, "Manual_Mode_T");
        GameObject manualR = Obj(manualT, "Manual_Mode_R");

        Root("EventSystem", typeof(EventSystem));

        // The UI.
        canvas = Root("Canvas", RT);
        Ui("bg_wrapper/bg_image", IMG);
        Ui("home_gradient", IMG);
        Ui("home_brand", IMG);
        Ui("txt_debug", TXT);
        Ui("getTXT", TXT);
        // Menu.IsOpen reads and writes the object's CanvasGroup, so every object given a Menu here
        // also gets CG.
        GameObject mainMenu = Ui("main_menu", CG, typeof(Menu));
        GameObject vFooter = Ui("main_menu/nav_panel/footer_V", CG);
        // Only the Text children of these footer buttons are made here; each button object gets
        // its Button later, when On resolves btn_selectspacecraft and btn_getMarker.
        Ui("main_menu/nav_panel/footer_V/btn_selectspacecraft/Text", TXT);
        Ui("main_menu/nav_panel/footer_V/btn_getMarker/Text", TXT);
        // Both marker-option groups get the same email and download buttons, which makes four Text
        // objects in all.
        foreach (string options in new[] { "main_menu/btn_markerOptions", "main_menu/btn_markerOptions_2" })
            foreach (string b in new[] { "btn_emailMarker", "btn_downloadMarker" })
                Ui(options + "/" + b + "/Text", TXT);
        GameObject hFooter = Ui("main_menu/nav_panel/footer_H", CG);
        Ui("main_menu/nav_panel/footer_H/btn_selectspacecraft_2/Text", TXT);
        Ui("main_menu/btn_info", BTN);
        Ui("main_menu/LORVAVEX_logo", RT);
        Ui("main_menu/btn_help", RT);

        GameObject selectMenu = Ui("select_spacecraft", CG, typeof(Menu));
        Ui("select_spacecraft/select_panel/Header", RT);
        Ui("select_spacecraft/select_panel/Header/select_background", IMG);
        Ui("select_spacecraft/select_panel/Header/select_background/header_bg", IMG);
        Ui("select_spacecraft/select_panel/Header/select_background/txt_header/Text", TXT);
        Ui("select_spacecraft/select_panel/Header/select_background/btn_returnhome", BTN, typeof(checkSelectedCategory));
        Ui("select_spacecraft/select_panel/Header/select_background/btn_returnhome/Image", IMG);
        Ui("select_spacecraft/select_panel/list_mask", typeof(ScrollRect));
        Ui("select_spacecraft/select_panel/list_mask/spacecraft_list", typeof(VerticalLayoutGroup));
        Ui("select_spacecraft/select_panel/downloadall_panel", CG);
        Ui("select_spacecraft/select_panel/downloadall_panel/Text", TXT);
        // AddBtnTrigger's Awake hooks this button's onClick itself, so no On call is made for it.
        Ui("select_spacecraft/select_panel/downloadall_panel/btn_download", BTN, typeof(AddBtnTrigger));
        Ui("select_spacecraft/select_panel/downloadall_panel/btn_download/img_wrapper/icon_itemDownload", IMG);
        Ui("select_spacecraft/select_panel/downloadall_panel/btn_download/txt_item_size", TXT);

        // The viewer: its header, the footer menus (scene, animation, scale), the information panel.
        GameObject genericScene = Ui("generic_scene", CG, typeof(Menu));
        GameObject sceneInfo = Ui("generic_scene/scene_panel/Header", CG);
        Ui("generic_scene/scene_panel/Header/background/title_model", TXT);
        Ui("generic_scene/scene_panel/Header/background/btn_back", BTN);
        Ui("generic_scene/scene_panel/Header/background/btn_back/Image", IMG);
        Ui("generic_scene/scene_panel/Header/background/info_model/Image", IMG);
        GameObject sceneMenu = Ui("generic_scene/scene_panel/scene_menu", CG);
        foreach (string b in new[] { "btn_animationMenu", "btn_scaleMenu", "btn_flip", "btn_screenshot", "btn_manualMode" })
            FooterButton("generic_scene/scene_panel/scene_menu/" + b);
        // Ui on an existing path only adds what is missing, so btn_animationMenu keeps its Button
        // and gains a CanvasGroup, and btn_screenshot gains screenCapture.
        Ui("generic_scene/scene_panel/scene_menu/btn_animationMenu", CG);
        Ui("generic_scene/scene_panel/scene_menu/btn_screenshot", typeof(screenCapture));
        Ui("generic_scene/scene_panel/animation_menu", CG);
        FooterButton("generic_scene/scene_panel/animation_menu/btn_close");
        Ui("generic_scene/scene_panel/scale_menu", CG);
        foreach (string b in new[] { "btn_scaleDown", "btn_scaleUp", "btn_close" })
            FooterButton("generic_scene/scene_panel/scale_menu/" + b);
        GameObject alert = Ui("generic_scene/ALERT_inManualMode", CG, typeof(toggleManualAlert));
        // The alert's toggleManualAlert is pointed back at its own object.
        alert.GetComponent<toggleManualAlert>().ManualModeAlert = alert;
        GameObject chevron = Ui("generic_scene/chevron", IMG);
        Ui("generic_scene/chevron/Image", IMG);
        GameObject markerMessage = Ui("generic_scene/marker_message", TXT);
        Ui("generic_scene/mer_message", TXT);
        GameObject flash = Ui("generic_scene/screen_flash", CG, IMG);
        GameObject camImage = Ui("generic_scene/camera_image", typeof(RawImage));
        GameObject infoScreen = Ui("info_screen", CG, typeof(Menu));
        Ui("info_screen/info_panel", CG);
        Ui("info_screen/info_panel/Header/background/info_title", TXT);
        Ui("info_screen/info_panel/Header/background/btn_returntoscene/Image", IMG);
        Ui("info_screen/info_panel/Header/background/btn_returnhome/Image", RT);
        Ui("info_screen/info_panel/info_mask", typeof(ScrollRect));
        GameObject infoInner = Ui("info_screen/info_panel/info_mask/info_inner_panel", typeof(VerticalLayoutGroup));

        // The help panel's titles and texts, which the small-screen layout sizes.
        Ui("help_panel/Header/background/btn_returnhome/Image", RT);
        foreach (string title in new[] { "help_title", "moreInfo_title" })
            Ui("help_panel/Header/background/" + title + "/Text", TXT);
        // Makes six texts, Text_1 to Text_6.
        for (int i = 1; i <= 6; i++) Ui("help_panel/help_panel_inner/Text_" + i, TXT);
        foreach (string label in new[] { "getStarted/txt_started", "explore/txt_explore", "pick/txt_pick", "settings/txt_settings", "animations/txt_animations", "learnMore/txt_learnMore" })
            Ui("help_panel/help_panel_inner/label_" + label, TXT);
        foreach (string text in new[] { "Text_about", "Text_credits", "label_about/txt_about", "label_credits/txt_credits" })
            Ui("help_panel/about_subPanel/" + text, TXT);

        GameObject mainBrain = Root("MainBrain");
        Root("TrackableList", typeof(TrackableList));
        GameObject menuManager = Root("MenuManager", typeof(MenuManager));
        // This goes through the setter, so main_menu is opened now. MenuManager.Start assigns the
        // same menu again, which closes it and then reopens it.
        menuManager.GetComponent<MenuManager>().CurrentMenu = mainMenu.GetComponent<Menu>();

        // The component is added only after every object its fields point at has been built, so
        // the assignments below can read them directly.
        S3D_buildlist brain = mainBrain.AddComponent<S3D_buildlist>();
        brain.homeVFooter = vFooter;
        brain.homeHFooter = hFooter;
        brain.homeGradient = GameObject.Find("home_gradient");
        brain.homeBrand = GameObject.Find("home_brand");
        brain.markerMessage = markerMessage;
        brain.rocket_T = GameObject.Find("rockets_T");
        brain.manualMode_R = manualR;
        brain.manualMode_T = manualT;
        brain.manualAlertPanel = alert;
        brain.chevron = chevron;
        brain.screenFlash = flash;
        brain.imgCam = camImage.GetComponent<RawImage>();
        brain.AR_backgroundPlane = backgroundPlane;
        brain.sceneInfo = sceneInfo;
        brain.infoInnerPanel = infoInner;
        brain.sceneMenu = sceneMenu;
        brain.assetBundleBaseUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "AssetBundles")).AbsoluteUri;

        // Only the home menu shows at first.
        selectMenu.GetComponent<Menu>().IsOpen = false;
        genericScene.GetComponent<Menu>().IsOpen = false;
        infoScreen.GetComponent<Menu>().IsOpen = false;

        // The buttons' onClick calls, as the scene's inspector sets them.
        Menu selectSpacecraft = selectMenu.GetComponent<Menu>();
        // The vertical and horizontal footer buttons get the same three calls in order: set
        // category mode, build the list, then make select_spacecraft current, which closes
        // main_menu.
        foreach (string select in new[] { "btn_selectspacecraft", "btn_selectspacecraft_2" })
            On(select, brain.setCategoryMode, brain.BuildCategoryList, () => MenuManager.Instance.CurrentMenu = selectSpacecraft);
        On("btn_returnhome", GameObject.Find("btn_returnhome").GetComponent<checkSelectedCategory>().checkCategory);
        // Only the viewer's back button ends with this suffix, so On finds it and no other.
        On("Header/background/btn_back", brain.resetFooterMenus, brain.exitSceneMode);
        On("main_menu/btn_info", brain.setInfoMode);
        On("scene_menu/btn_manualMode", brain.setManualMode, alert.GetComponent<toggleManualAlert>().toggleAlert);
        GameObject scaleMenu = GameObject.Find("scale_menu"), animMenu = GameObject.Find("animation_menu");
        // scaleMenu and animMenu are found once above and captured by the lambdas. Opening a
        // footer menu takes three MainBrain calls in order: make it current, record its name, then
        // start its timer. The scale menu also resets its buttons' alpha.
        On("scene_menu/btn_scaleMenu", () => brain.setCurrMenu(scaleMenu), () => brain.setCurrFooterMenu("scale_menu"),
            () => brain.activateFooterMenuTimer(scaleMenu), brain.resetScaleButtonAlpha);
        On("scene_menu/btn_animationMenu", () => brain.setCurrMenu(animMenu), () => brain.setCurrFooterMenu("animation_menu"),
            () => brain.activateFooterMenuTimer(animMenu));
        // Both close buttons finish with this same sequence, which returns the footer to
        // scene_menu.
        Action backToSceneMenu = () => { brain.setCurrMenu(sceneMenu); brain.setCurrFooterMenu("scene_menu"); brain.activateFooterMenuTimer(sceneMenu); };
        On("scale_menu/btn_close", brain.hideScaleMenu, backToSceneMenu);
        On("animation_menu/btn_close", () => brain.hideFooterMenu(animMenu), backToSceneMenu);
        On("scale_menu/btn_scaleUp", brain.scaleUp);
        On("scale_menu/btn_scaleDown", brain.scaleDown);
        On("scene_menu/btn_flip", brain.flipModel);
        // GameObject.Find can fetch the component here because only one object is named
        // btn_screenshot, and it got screenCapture above.
        On("scene_menu/btn_screenshot", GameObject.Find("btn_screenshot").GetComponent<screenCapture>().SaveSnapshot);
        Menu info = infoScreen.GetComponent<Menu>(), scene = genericScene.GetComponent<Menu>(), home = mainMenu.GetComponent<Menu>();
        // info_model had only an Image child until now, and On gives it its Button. Each
        // info-screen call pairs a MainBrain step with the MenuManager switch, which closes the
        // menu that was current.
        On("Header/background/info_model", brain.displayInformation, () => MenuManager.Instance.CurrentMenu = info);
        On("info_panel/Header/background/btn_returntoscene", brain.hideInformation, () => MenuManager.Instance.CurrentMenu = scene);
        // The info_panel prefix tells this return-home button apart from the ones in the select
        // and help panels.
        On("info_panel/Header/background/btn_returnhome", brain.setHomeMode, () => MenuManager.Instance.CurrentMenu = home);
        On("main_menu/nav_panel/footer_V/btn_getMarker", brain.markerOptionTextCtrl);
        // Both marker-option groups get the email and download listeners, so whichever group is
        // showing behaves the same.
        foreach (string options in new[] { "btn_markerOptions", "btn_markerOptions_2" })
        {
            On(options + "/btn_emailMarker", brain.email_btn_Click);
            On(options + "/btn_downloadMarker", brain.download_btn_Click);
        }
        return brain;
    }
}
