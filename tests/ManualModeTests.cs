using UnityEngine;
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
        TestApp.Tap("btn_manualMode");
        Assert.True(Globals.Instance.isManualMode);
        Assert.NotNull(GameObject.Find("Manual_Mode_R").transform.Find("MRO_model"));
        Assert.Null(Target.Find("MRO_model"));
        Assert.Equal(1, AlertAlpha);

        TestApp.Tap("btn_manualMode");
        Assert.False(Globals.Instance.isManualMode);
        Assert.NotNull(Target.Find("MRO_model"));
        Assert.Equal(0, AlertAlpha);
        TestApp.NoErrors();
    }

    [Fact]
    public void TheDefaultTargetShowsTheModelWhileTrackedAndTheMarkerMessageWhileNot()
    {
        OpenMro();
        S3D_buildlist brain = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();
        Transform part = Target.Find("MRO_model/_root");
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
}
