using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class MarkerTests
{
    static TrackableBehaviour Tracker(string target) { return GameObject.Find(target).GetComponent<TrackableBehaviour>(); }

    [Fact]
    public void PickByMarkerLoadsTheFoundTargetsModelAndReturnsToPickingWhenLost()
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Pick By Marker");
        Assert.True(Globals.Instance.isPickMode);
        Assert.Equal("Scene", Globals.Instance.currMode);
        Assert.All(new[] { "s3d_defaultTarget", "s3d_mavenTarget", "s3d_odysseyTarget", "s3d_mroTarget", "s3d_descentTarget", "s3d_roverTarget" },
            t => Assert.True(Tracker(t).enabled));
        Assert.Equal("Pick By Marker", GameObject.Find("title_model").GetComponent<Text>().text);
        // No model yet: the scene menu, with the animation menu's opener, is hidden.
        Assert.Equal(0, GameObject.Find("scene_menu").GetComponent<CanvasGroup>().alpha);

        Tracker("s3d_mroTarget").Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(3);
        Assert.Equal("MRO_model", Globals.Instance.currModel);
        Assert.NotNull(GameObject.Find("s3d_mroTarget").transform.Find("MRO_model"));
        TestApp.NoErrors();

        Tracker("s3d_mroTarget").Report(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Frames(2);
        Assert.Equal("", Globals.Instance.currModel);
        Assert.Null(GameObject.Find("s3d_mroTarget").transform.Find("MRO_model"));
        Assert.Equal(0, GameObject.Find("scene_menu").GetComponent<CanvasGroup>().alpha);
        Assert.True(Globals.Instance.isPickMode);
    }
}
