/*
 * Checks category browsing, the spacecraft list, opening a model and bundle downloads, by tapping
 * through TestApp and reading Globals.Instance and scene objects. OpenCategory starts the app and
 * taps into one category. List, Target and Rows look their objects up again on every use, so they
 * see lists rebuilt after later taps. Download tests write into TestApp.Persistent, and a bundle
 * file in its SavedPrefabs folder decides whether a row shows its download button. Two tests
 * change inputs the app reads, the current culture and the manifest, before starting it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BrowseTests
{
    /// <summary>
    /// Found again on each read, so a list rebuilt by a later tap is seen rather than a stale one.
    /// </summary>
    static Transform List { get { return GameObject.Find("spacecraft_list").transform; } }
    static GameObject Target { get { return GameObject.Find("s3d_defaultTarget"); } }

    static S3D_buildlist OpenCategory(string category)
    {
        S3D_buildlist brain = TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap(category);
        return brain;
    }

    static List<Transform> Rows()
    {
        // Rows named spacecraft_listitem_filler(Clone) are left out, so only entry rows are
        // compared.
        return List.Cast<Transform>().Where(t => t.name != "spacecraft_listitem_filler(Clone)").ToList();
    }

    static bool IsOpen(string menu) { return GameObject.Find(menu).GetComponent<Menu>().IsOpen; }

    [Fact]
    public void TappingACategoryListsItsSpacecraftWithADownloadButtonForModelsNotBundled()
    {
        OpenCategory("Mars");
        Assert.Equal("Spacecraft", Globals.Instance.currMode);
        Assert.Equal("MARS", GameObject.Find("txt_header").transform.Find("Text").GetComponent<Text>().text);
        List<Transform> rows = Rows();
        // Row names and their title texts must both match these six entries in this order.
        Assert.Equal(new[] { "MRO", "Curiosity", "Spirit and Opportunity", "MAVEN", "Mars Odyssey", "Sky Crane" }, rows.Select(r => r.name));
        Assert.Equal(new[] { "MRO", "Curiosity", "Spirit and Opportunity", "MAVEN", "Mars Odyssey", "Sky Crane" }, rows.Select(r => TestApp.TextOf(r, "wrapper/title")));
        Assert.Equal("Mars Reconnaissance Orbiter", TestApp.TextOf(rows[0], "wrapper/description"));
        Assert.All(rows, r => Assert.False(r.Find("btn_download").gameObject.activeSelf));

        OpenCategory("Planetary");
        // Juno's row shows a download button and cannot be tapped until the model is saved, and
        // the download-all panel totals 4.2 MB.
        Transform juno = List.Find("Juno");
        Assert.True(juno.Find("btn_download").gameObject.activeSelf);
        Assert.False(juno.GetComponent<Button>().interactable);
        Assert.Equal("4.2 MB", TestApp.TextOf(GameObject.Find("downloadall_panel").transform, "btn_download/txt_item_size"));

        // A bundle saved since the manifest's date needs no download.
        Directory.CreateDirectory(Path.Combine(TestApp.Persistent, "SavedPrefabs"));
        File.WriteAllText(Path.Combine(TestApp.Persistent, "SavedPrefabs", "Juno.unity3d"), "juno");
        // Leaving and reopening the category lets the list see the new file; the download-all
        // panel then hides with alpha 0.
        TestApp.Tap("btn_returnhome");
        TestApp.Tap("Planetary");
        Assert.False(List.Find("Juno").Find("btn_download").gameObject.activeSelf);
        Assert.Equal(0, GameObject.Find("downloadall_panel").GetComponent<CanvasGroup>().alpha);
        TestApp.NoErrors();
    }

    [Fact]
    public void BackGoesFromTheSpacecraftListToTheCategoriesAndThenHome()
    {
        OpenCategory("Mars");
        TestApp.Tap("btn_returnhome");
        Assert.Equal("Category", Globals.Instance.currMode);
        // Category mode lists six categories, Launch among them.
        Assert.Equal(6, List.childCount);
        Assert.NotNull(List.Find("Launch"));

        // A second back goes from Category to Home, closing select_spacecraft and making main_menu
        // the MenuManager's current menu.
        TestApp.Tap("btn_returnhome");
        Assert.Equal("Home", Globals.Instance.currMode);
        Assert.False(IsOpen("select_spacecraft"));
        Assert.True(IsOpen("main_menu"));
        Assert.Same(GameObject.Find("main_menu").GetComponent<Menu>(), MenuManager.Instance.CurrentMenu);
        TestApp.NoErrors();
    }

    [Fact]
    public void TappingASpacecraftPlacesItsModelWithItsDescriptionLightingAndAnimationMenu()
    {
        OpenCategory("Mars");
        TestApp.Tap("MRO");
        // Two frames let the model be placed under the default target.
        Engine.Frames(2);

        Assert.Equal("Scene", Globals.Instance.currMode);
        Assert.Equal("MRO_model", Globals.Instance.currModel);
        Assert.NotNull(Target.transform.Find("MRO_model"));
        Assert.True(IsOpen("generic_scene"));
        Assert.False(IsOpen("select_spacecraft"));
        Assert.Equal("MRO", GameObject.Find("title_model").GetComponent<Text>().text);

        Transform info = GameObject.Find("info_inner_panel").transform;
        // The info panel must hold the image and then exactly two description items; child 1 is
        // description_item_0, whose title reads Mission.
        Assert.Equal(new[] { "description_img", "description_item_0", "description_item_1" }, info.Cast<Transform>().Select(t => t.name));
        Assert.Equal("Mission", TestApp.TextOf(info.GetChild(1), "info_label/desc_title"));
        Assert.Contains("Sends data home", TestApp.TextOf(info.GetChild(1), "content"));

        // Lights and menus are set for the chosen entry: scene_menu becomes the footer, and the
        // animation menu opener shows because MRO has btn_Antenna.
        Assert.Equal(0.7f, GameObject.Find("AR_bottomLight_1").GetComponent<Light>().intensity);
        Assert.Equal(0.75f, GameObject.Find("ManualLight").GetComponent<Light>().intensity);
        Assert.Equal("scene_menu", Globals.Instance.currFooterMenu);
        Assert.Equal(1, GameObject.Find("scene_menu").GetComponent<CanvasGroup>().alpha);
        Assert.NotNull(GameObject.Find("animation_menu").transform.Find("btn_Antenna"));
        Assert.Equal(1, GameObject.Find("btn_animationMenu").GetComponent<CanvasGroup>().alpha);
        TestApp.NoErrors();

        // Entries with no animations show no opener for an empty animation menu.
        foreach (string[] entry in new[] { new[] { "Mars", "MAVEN", "Maven_model" }, new[] { "Mars", "Mars Odyssey", "MODY_model" }, new[] { "Earth", "SMAP", "SMAP_model" } })
        {
            // Each entry calls OpenCategory, and so TestApp.Start, again.
            OpenCategory(entry[0]);
            TestApp.Tap(entry[1]);
            Assert.Equal(entry[2], Globals.Instance.currModel);
            Assert.Equal(0, GameObject.Find("btn_animationMenu").GetComponent<CanvasGroup>().alpha);
            TestApp.NoErrors();
        }
    }

    [Fact]
    public void TheViewersBackButtonClearsTheModelAndReturnsToTheList()
    {
        OpenCategory("Mars");
        TestApp.Tap("MRO");
        // btn_back from the viewer returns to Spacecraft mode, removes MRO_model from the target
        // and swaps the open menus back.
        TestApp.Tap("btn_back");

        Assert.Equal("Spacecraft", Globals.Instance.currMode);
        Assert.Null(Target.transform.Find("MRO_model"));
        Assert.True(IsOpen("select_spacecraft"));
        Assert.False(IsOpen("generic_scene"));
        TestApp.NoErrors();
    }

    [Fact]
    public void ModeButtonsSetTheirModes()
    {
        S3D_buildlist brain = TestApp.Start();
        // Info mode also disables the camera image; the category and home setters are called on
        // the brain directly, not through buttons.
        TestApp.Tap("btn_info");
        Assert.Equal("Info", Globals.Instance.currMode);
        Assert.False(GameObject.Find("camera_image").GetComponent<RawImage>().enabled);
        brain.setCategoryMode();
        Assert.Equal("Category", Globals.Instance.currMode);
        brain.setHomeMode();
        Assert.Equal("Home", Globals.Instance.currMode);
    }

    [Fact]
    public void DownloadButtonSavesTheBundleHidesTheButtonAndTheModelOpensFromIt()
    {
        OpenCategory("Planetary");
        Transform juno = List.Find("Juno");
        // Press clicks this row's own button rather than tapping by name, because the download-all
        // panel also has a child named btn_download.
        juno.Find("btn_download").GetComponent<Button>().Press();
        // Within five frames the file must be in SavedPrefabs, the button hidden and the row
        // unlocked.
        Engine.Frames(5);

        Assert.True(File.Exists(Path.Combine(TestApp.Persistent, "SavedPrefabs", "Juno.unity3d")));
        Assert.False(juno.Find("btn_download").gameObject.activeSelf);
        Assert.True(juno.GetComponent<Button>().interactable);

        // The model opens from the saved bundle, with lights at 1.01 and 1.02 and no animation
        // opener.
        TestApp.Tap("Juno");
        Engine.Frames(2);
        Assert.Equal("Juno_model", Globals.Instance.currModel);
        Assert.NotNull(Target.transform.Find("Juno_model"));
        Assert.Equal(1.01f, GameObject.Find("MainLight").GetComponent<Light>().intensity);
        Assert.Equal(1.02f, GameObject.Find("ManualLight").GetComponent<Light>().intensity);
        Assert.Equal(0, GameObject.Find("btn_animationMenu").GetComponent<CanvasGroup>().alpha);
        TestApp.NoErrors();
    }

    [Fact]
    public void DownloadAllSavesEveryMissingModelOfTheCategory()
    {
        OpenCategory("Planetary");
        // Tapping btn_download by name here is expected to fetch every missing model of the
        // category, Juno among them.
        TestApp.Tap("btn_download");
        Engine.Frames(5);
        Assert.True(File.Exists(Path.Combine(TestApp.Persistent, "SavedPrefabs", "Juno.unity3d")));
        Assert.False(List.Find("Juno").Find("btn_download").gameObject.activeSelf);
        TestApp.NoErrors();
    }

    [Fact]
    public void AFailedDownloadLeavesTheButtonShown()
    {
        S3D_buildlist brain = OpenCategory("Planetary");
        // A file URL that does not exist makes the fetch fail.
        brain.assetBundleBaseUrl = "file:///nonexistent-bundles";
        Transform juno = List.Find("Juno");
        juno.Find("btn_download").GetComponent<Button>().Press();
        Engine.Frames(5);

        // The failed fetch creates no SavedPrefabs folder, keeps the button and the title, and
        // must log nothing that TestApp.NoErrors counts.
        Assert.False(Directory.Exists(Path.Combine(TestApp.Persistent, "SavedPrefabs")));
        Assert.True(juno.Find("btn_download").gameObject.activeSelf);
        Assert.Equal("Juno", TestApp.TextOf(juno, "wrapper/title"));
        TestApp.NoErrors();
    }

    // Manifest sizes are written with a dot, whatever the device's decimal separator.
    [Fact]
    public void SizesAddUpOnADeviceThatWritesDecimalsWithAComma()
    {
        // Cloning the invariant culture gives a writable copy, set here to a comma decimal and a
        // dot group separator.
        CultureInfo device = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        device.NumberFormat.NumberDecimalSeparator = ",";
        device.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = device;
        try
        {
            OpenCategory("Planetary");
            Assert.True(List.Find("Juno").Find("btn_download").gameObject.activeSelf);
            // The total is shown with the device's comma, 4,2 MB.
            Assert.Equal("4,2 MB", TestApp.TextOf(GameObject.Find("downloadall_panel").transform, "btn_download/txt_item_size"));
        }
        finally
        {
            // Restored in finally, so a failed assertion cannot leave the comma culture on for
            // later tests.
            CultureInfo.CurrentCulture = before;
        }
        TestApp.NoErrors();
    }

    // An entry with no category is listed under a category with an empty name.
    [Fact]
    public void AnEntryWithNoCategoryIsListedUnderAnEmptyCategory()
    {
        // A fresh temp folder is passed to TestApp.Start as the persistent folder, so the edited
        // manifest written there is the one used.
        string persistent = Directory.CreateTempSubdirectory("app-test").FullName;
        JsonArray manifest = JsonNode.Parse(File.ReadAllText(Path.Combine(AppScene.FindDataPath(), "Resources", "S3D_Manifest.json"))).AsArray();
        // The last entry is deep-cloned because a JsonNode can have only one parent; adding the
        // original a second time would throw.
        JsonObject entry = manifest[manifest.Count - 1].DeepClone().AsObject();
        entry.Remove("category");
        entry["name"] = "Uncatalogued";
        manifest.Add(entry);
        File.WriteAllText(Path.Combine(persistent, "S3D_Manifest.json"), manifest.ToJsonString());

        TestApp.Start(persistent);
        TestApp.Tap("btn_selectspacecraft");
        // Six categories plus the new empty one make seven, and index 6 carries the empty title.
        Assert.Equal(7, List.childCount);
        Assert.Equal("", TestApp.TextOf(List.GetChild(6), "title"));
        TestApp.NoErrors();
    }
}
