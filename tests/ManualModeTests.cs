/*
 * Checks manual mode, marker tracking and the camera feed for the MRO model. OpenMro taps into the
 * entry without reporting a marker, so each test starts untracked. The tests toggle
 * btn_manualMode, report tracking states or pause Vuforia, and then read the results.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class ManualModeTests
{
    static Transform Target { get { return GameObject.Find("s3d_defaultTarget").transform; } }
    static float AlertAlpha { get { return GameObject.Find("ALERT_inManualMode").GetComponent<CanvasGroup>().alpha; } }

    static void OpenMro()
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap("MRO");
    }

    [Fact]
    public void ManualModeButtonMovesTheModelToTheManualRootAndBackWithTheAlert()
    {
        OpenMro();
        Transform camera = GameObject.Find("ARCamera").transform;
        Vector3 arView = camera.position;
        // Manual mode moves MRO_model from the default target to Manual_Mode_R, hides the marker
        // message and shows the alert; a second tap reverses all of it and leaves the camera where
        // the AR view had it.
        TestApp.Tap("btn_manualMode");
        Assert.True(Globals.Instance.isManualMode);
        Assert.False(GameObject.Find("MainBrain").GetComponent<S3D_buildlist>().markerMessage.activeSelf);
        Assert.NotNull(GameObject.Find("Manual_Mode_R").transform.Find("MRO_model"));
        Assert.Null(Target.Find("MRO_model"));
        Assert.Equal(1, AlertAlpha);

        TestApp.Tap("btn_manualMode");
        Assert.False(Globals.Instance.isManualMode);
        Assert.NotNull(Target.Find("MRO_model"));
        Assert.Equal(0, AlertAlpha);
        Assert.True(arView == camera.position);
        TestApp.NoErrors();
    }

    [Fact]
    public void TheDefaultTargetShowsTheModelWhileTrackedAndTheMarkerMessageWhileNot()
    {
        OpenMro();
        S3D_buildlist brain = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();
        Transform part = Target.Find("MRO_model/_root");
        // Before tracking, the model's _root is inactive and the marker message shows; two frames
        // after each report the two swap.
        Assert.False(part.gameObject.activeSelf);
        Assert.True(brain.markerMessage.activeSelf);

        Target.GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(2);
        Assert.True(part.gameObject.activeSelf);
        Assert.False(brain.markerMessage.activeSelf);

        Target.GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.NOT_FOUND);
        Engine.Frames(2);
        Assert.False(part.gameObject.activeSelf);
        Assert.True(brain.markerMessage.activeSelf);
        TestApp.NoErrors();
    }

    [Fact]
    public void TheCameraVideoShowsInTheViewerAndStopsWhileTheAppIsPaused()
    {
        OpenMro();
        RawImage video = GameObject.Find("camera_image").GetComponent<RawImage>();
        Assert.True(video.enabled);
        // The raw image follows Pause directly, with no frame stepped in between.
        VuforiaBehaviour.Instance.Pause(true);
        Assert.False(video.enabled);
        VuforiaBehaviour.Instance.Pause(false);
        Assert.True(video.enabled);

        TestApp.Tap("btn_back");
        // Outside the viewer, restarting Vuforia must leave the video off.
        VuforiaBehaviour.Instance.Start();
        Assert.False(video.enabled);
        TestApp.NoErrors();
    }
}
