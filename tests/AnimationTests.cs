using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;
using Xunit;

public class AnimationTests
{
    static S3D_buildlist Open(string category, string spacecraft)
    {
        S3D_buildlist brain = TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap(category);
        TestApp.Tap(spacecraft);
        // The camera sees the marker, so the model shows.
        GameObject.Find("s3d_defaultTarget").GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frame();
        return brain;
    }

    [Fact]
    public void AnAnimationButtonPlaysItsForwardClipAndThenItsReverseFromTheEnd()
    {
        Open("Mars", "MRO");
        Animation clips = GameObject.Find("MRO_model").GetComponent<Animation>();
        TestApp.Tap("btn_Antenna");
        Assert.True(clips.IsPlaying("antenna_deploy"));
        Assert.Equal(1, clips["antenna_deploy"].speed);

        Engine.Frames(2 * 20 + 2);
        Assert.False(clips.isPlaying);
        TestApp.Tap("btn_Antenna");
        Assert.True(clips.IsPlaying("antenna_stow"));
        Assert.Equal(-1, clips["antenna_stow"].speed);
        Assert.InRange(clips["antenna_stow"].time, 1.8f, 2f);
        TestApp.NoErrors();
    }

    [Fact]
    public void HoldingAManualButtonTurnsItsNodeEachFrameWithinItsLimitsUntilReleased()
    {
        Open("Other", "DSN 70m");
        Transform elevation = GameObject.Find("DSN_70M_model").transform.Find("_root/azimuth/elevation");
        ManualOrTraditional down = GameObject.Find("btn_Down").GetComponent<ManualOrTraditional>();
        Assert.True(down.isManual);

        down.OnPointerDown(new PointerEventData());
        Engine.Frames(10);
        Assert.Equal(20f, elevation.localEulerAngles.x, 2);
        down.OnPointerUp(new PointerEventData());
        Engine.Frames(5);
        Assert.Equal(20f, elevation.localEulerAngles.x, 2);

        down.OnPointerDown(new PointerEventData());
        Engine.Frames(60);
        Assert.InRange(elevation.localEulerAngles.x, 88f, 90.001f);
        down.OnPointerUp(new PointerEventData());
        float top = elevation.localEulerAngles.x;

        ManualOrTraditional up = GameObject.Find("btn_Up").GetComponent<ManualOrTraditional>();
        up.OnPointerDown(new PointerEventData());
        Engine.Frames(5);
        up.OnPointerUp(new PointerEventData());
        Assert.Equal(top - 10f, elevation.localEulerAngles.x, 2);
        TestApp.NoErrors();
    }
}
