/*
 * Starts the app through TestApp and checks what the first screens and the first start produce.
 * The tests check the category list that is built from the manifest JSON, the home layout on a
 * small screen in both orientations, bundle and device-id handling across two starts in one
 * folder, and the network check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void HomeScreenListsOneItemPerManifestCategoryWithItsCaption()
    {
        TestApp.Start();
        Assert.Equal("Home", Globals.Instance.currMode);

        TestApp.Tap("btn_selectspacecraft");

        // Reads the same manifest that the app reads, so the expected list follows the data
        // instead of fixed strings.
        JsonElement manifest = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppScene.FindDataPath(), "Resources", "S3D_Manifest.json"))).RootElement;
        List<string> expected = new List<string>();
        foreach (JsonElement e in manifest.EnumerateArray())
        {
            string line = e.GetProperty("category").GetString() + ": " + e.GetProperty("category_caption").GetString();
            // Only the first entry of each category counts. With entries Mars, Mars, Earth, this
            // makes two lines, and the Mars line keeps the first Mars caption.
            if (!expected.Any(x => x.StartsWith(e.GetProperty("category").GetString() + ": "))) expected.Add(line);
        }
        Transform list = GameObject.Find("spacecraft_list").transform;
        List<string> shown = new List<string>();
        foreach (Transform item in list)
            shown.Add(TestApp.TextOf(item, "title") + ": " + TestApp.TextOf(item, "description"));
        // The list comparison is order-sensitive, so the items must appear in manifest order.
        Assert.Equal(expected, shown);
        Assert.Equal("Category", Globals.Instance.currMode);
        TestApp.NoErrors();
    }

    [Fact]
    public void ASmallScreenLaysOutTheHomeScreenForPortraitAndThenForLandscape()
    {
        // The screen size is shared by the whole process, so the finally block restores the
        // default portrait size for the tests that follow.
        Screen.width = 768;
        Screen.height = 1024;
        try
        {
            TestApp.Start();
            TestApp.NoErrors();
            Assert.Equal(40, GameObject.Find("btn_help").GetComponent<RectTransform>().sizeDelta.x);
            TestApp.Tap("btn_getMarker");
            Assert.Equal(20, GameObject.Find("btn_markerOptions_2/btn_emailMarker/Text").GetComponent<UnityEngine.UI.Text>().fontSize);

            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // Two frames give the layout time to react to the new orientation before the footers
            // are read.
            Engine.Frames(2);
            Assert.Equal(0, GameObject.Find("footer_V").GetComponent<CanvasGroup>().alpha);
            Assert.Equal(1, GameObject.Find("footer_H").GetComponent<CanvasGroup>().alpha);
            TestApp.NoErrors();
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    [Fact]
    public void TheFirstStartDeletesStoredBundlesLaterStartsKeepThemAndTheDeviceIdStays()
    {
        // The test creates the folder itself so that both starts use the same persistent folder.
        string persistent = Directory.CreateTempSubdirectory("app-test").FullName;
        string bundle = Path.Combine(persistent, "SavedPrefabs", "Juno.unity3d");
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        File.WriteAllText(bundle, "juno");

        S3D_buildlist brain = TestApp.Start(persistent);
        // The first start removes the stored bundle and records that the first run has happened.
        Assert.False(File.Exists(bundle));
        Assert.False(brain.isFirstRun());
        string id = File.ReadAllText(Path.Combine(persistent, "uid.data"));
        Assert.Equal(id, brain.saveGUID().ToString());

        File.WriteAllText(bundle, "juno");
        // The second start reuses the folder, so it is not a first run. The rewritten bundle
        // survives and uid.data keeps the same id.
        TestApp.Start(persistent);
        Assert.True(File.Exists(bundle));
        Assert.Equal(id, File.ReadAllText(Path.Combine(persistent, "uid.data")));
        TestApp.NoErrors();
    }

    [Fact]
    public void NetworkCheckReportsNoConnectionWhenItsAddressCannotBeReached()
    {
        S3D_buildlist brain = TestApp.Start();
        Assert.True(brain.networkConnected);
        // The coroutine needs a few frames to finish its reachability check before the flag drops
        // to false.
        brain.StartCoroutine(brain.networkCheck());
        Engine.Frames(3);
        Assert.False(brain.networkConnected);
        TestApp.NoErrors();
    }
}
