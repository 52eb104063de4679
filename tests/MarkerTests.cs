/*
 * Checks Pick By Marker mode, in which each Vuforia target carries its own model. Tracker looks up
 * a target's TrackableBehaviour by name, and the tests report TRACKED or NOT_FOUND on it and step
 * frames. A found target gets its model as a child and sets Globals.Instance.currModel, and a lost
 * one removes the model and returns to waiting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class MarkerTests
{
    static TrackableBehaviour Tracker(string target) { return GameObject.Find(target).GetComponent<TrackableBehaviour>(); }

    static void StartPicking()
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Pick By Marker");
    }

    [Fact]
    public void PickByMarkerLoadsTheFoundTargetsModelAndReturnsToPickingWhenLost()
    {
        // A spacecraft viewed before picking leaves no model selected.
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap("MRO");
        TestApp.Tap("btn_back");
        TestApp.Tap("btn_returnhome");
        TestApp.Tap("Pick By Marker");
        Engine.Frames(10);
        Assert.True(Globals.Instance.isPickMode);
        Assert.Equal("Scene", Globals.Instance.currMode);
        // All six targets listed must be enabled while picking.
        Assert.All(new[] { "s3d_defaultTarget", "s3d_mavenTarget", "s3d_odysseyTarget", "s3d_mroTarget", "s3d_descentTarget", "s3d_roverTarget" },
            t => Assert.True(Tracker(t).enabled));
        Assert.Equal("Pick By Marker", GameObject.Find("title_model").GetComponent<Text>().text);
        // No model yet: the scene menu, with the animation menu's opener, is hidden.
        Assert.Equal(0, GameObject.Find("scene_menu").GetComponent<CanvasGroup>().alpha);

        // Tracking the MRO target loads MRO_model as its child within three frames.
        Tracker("s3d_mroTarget").Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(3);
        Assert.Equal("MRO_model", Globals.Instance.currModel);
        Assert.NotNull(GameObject.Find("s3d_mroTarget").transform.Find("MRO_model"));
        TestApp.NoErrors();

        // Losing it clears currModel to an empty string, removes the model and hides the scene
        // menu while pick mode stays on, and ten more frames must pass with no error.
        Tracker("s3d_mroTarget").Report(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Frames(2);
        Assert.Equal("", Globals.Instance.currModel);
        Assert.Null(GameObject.Find("s3d_mroTarget").transform.Find("MRO_model"));
        Assert.Equal(0, GameObject.Find("scene_menu").GetComponent<CanvasGroup>().alpha);
        Assert.True(Globals.Instance.isPickMode);
        Engine.Frames(10);
        TestApp.NoErrors();
    }

    // Picking starts with no model selected, even while the camera still sees the marker.
    [Fact]
    public void PickByMarkerWithAMarkerStillInViewWaitsForAModel()
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap("MRO");
        // The default target is left tracked when backing out, so picking starts with that marker
        // still in view.
        Tracker("s3d_defaultTarget").Report(TrackableBehaviour.Status.TRACKED);
        TestApp.Tap("btn_back");
        TestApp.Tap("btn_returnhome");
        TestApp.Tap("Pick By Marker");
        Engine.Frames(3);
        Assert.Null(Globals.Instance.selectedSpacecraftName);
        TestApp.NoErrors();
    }

    [Fact]
    public void SkyCraneAndCuriosityShowOnTheirOwnMarkers()
    {
        StartPicking();
        Tracker("s3d_descentTarget").Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(20);
        // After 20 tracked frames, the first child of Descent_model's _root_001 no longer has a z
        // scale of 1.
        Transform sensor = GameObject.Find("s3d_descentTarget").transform.Find("Descent_model/_root_001");
        Assert.NotEqual(1f, sensor.GetChild(0).localScale.z);
        Tracker("s3d_descentTarget").Report(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Frames(2);
        TestApp.NoErrors();

        Tracker("s3d_roverTarget").Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(3);
        // The rover target places Rover_model alone inside rover_wrapper and its arm button works
        // there; losing the target empties the wrapper.
        Transform wrapper = GameObject.Find("s3d_roverTarget").transform.Find("rover_wrapper");
        Assert.Equal(new[] { "Rover_model" }, wrapper.Cast<Transform>().Select(t => t.name));
        TestApp.Tap("btn_Arm");
        Assert.True(Globals.Instance.roverArmOut);
        Assert.True(wrapper.Find("Rover_model").GetComponent<Animation>().IsPlaying("arm"));
        Tracker("s3d_roverTarget").Report(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Frames(2);
        Assert.Equal(0, wrapper.childCount);
        TestApp.NoErrors();
    }
}
