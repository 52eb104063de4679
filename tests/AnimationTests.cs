/*
 * Checks model animations by tapping buttons through TestApp and stepping frames with Engine. Each
 * Open helper walks from the spacecraft button through a category to one entry, reports the
 * default marker as tracked and runs one frame so the model is live. The tests then count frames
 * to check clip state, clip direction, button locks, node angles and shadow fades.
 */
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
        // The first tap plays antenna_deploy forward at speed 1 and locks its button while the
        // clip runs.
        TestApp.Tap("btn_Antenna");
        Assert.True(clips.IsPlaying("antenna_deploy"));
        Assert.Equal(1, clips["antenna_deploy"].speed);
        Assert.False(GameObject.Find("btn_Antenna").GetComponent<UnityEngine.UI.Button>().interactable);

        // 2 * 20 + 2 is 42 frames, by which time the clip must have ended and the button must be
        // unlocked.
        Engine.Frames(2 * 20 + 2);
        Assert.False(clips.isPlaying);
        Assert.True(GameObject.Find("btn_Antenna").GetComponent<UnityEngine.UI.Button>().interactable);
        TestApp.Tap("btn_Antenna");
        Assert.True(clips.IsPlaying("antenna_stow"));
        // Speed -1 with a time between 1.8 and 2 means the stow clip starts from its end.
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
        // The hold only turns the node when btn_Down is in manual mode.
        Assert.True(down.isManual);

        // Ten held frames give 20 degrees, so 2 per frame; the last Assert.Equal argument is the
        // number of decimal places compared.
        down.OnPointerDown(new PointerEventData());
        Engine.Frames(10);
        Assert.Equal(20f, elevation.localEulerAngles.x, 2);
        down.OnPointerUp(new PointerEventData());
        Engine.Frames(5);
        Assert.Equal(20f, elevation.localEulerAngles.x, 2);

        // Sixty more frames would add 120 degrees, yet the angle ends between 88 and 90, so the
        // limit holds it near 90.
        down.OnPointerDown(new PointerEventData());
        Engine.Frames(60);
        Assert.InRange(elevation.localEulerAngles.x, 88f, 90.001f);
        down.OnPointerUp(new PointerEventData());
        float top = elevation.localEulerAngles.x;

        // Five frames on btn_Up take off 10 degrees, again 2 per frame, counted from where the
        // limit stopped the node.
        ManualOrTraditional up = GameObject.Find("btn_Up").GetComponent<ManualOrTraditional>();
        up.OnPointerDown(new PointerEventData());
        Engine.Frames(5);
        up.OnPointerUp(new PointerEventData());
        Assert.Equal(top - 10f, elevation.localEulerAngles.x, 2);
        TestApp.NoErrors();
    }
}
public class RoverAnimationTests
{
    static Animation Open(string spacecraft, string model)
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap(spacecraft);
        GameObject.Find("s3d_defaultTarget").GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frame();
        return GameObject.Find(model).GetComponent<Animation>();
    }

    [Fact]
    public void CuriositysArmGoesOutAndBackWithItsShadowAndTheOtherClipsPlay()
    {
        Animation clips = Open("Curiosity", "Rover_model");
        Material shadow = GameObject.Find("Rover_model").transform.Find("stuff/arm_01/shadow_arm").GetComponent<MeshRenderer>().materials[0];
        // Tapping btn_Arm sets Globals.Instance.roverArmOut and plays arm forward; after 80 frames
        // the arm shadow's alpha is between 0.75 and 0.8.
        TestApp.Tap("btn_Arm");
        Assert.True(Globals.Instance.roverArmOut);
        Assert.True(clips.IsPlaying("arm"));
        Engine.Frames(4 * 20);
        Assert.InRange(shadow.color.a, 0.75f, 0.8f);

        // The second tap clears the flag and runs the same clip at speed -1, fading the shadow
        // back to about zero.
        TestApp.Tap("btn_Arm");
        Assert.False(Globals.Instance.roverArmOut);
        Assert.Equal(-1, clips["arm"].speed);
        Engine.Frames(4 * 20);
        Assert.InRange(shadow.color.a, -0.05f, 0.01f);

        TestApp.Tap("btn_Mast");
        Assert.True(clips.IsPlaying("mast"));
        TestApp.NoErrors();
    }

    [Fact]
    public void TheMarsRoverUnstowsBeforeItsArmAndStowsEverythingBack()
    {
        Animation clips = Open("Spirit and Opportunity", "MER_model");
        Transform menu = GameObject.Find("animation_menu").transform;
        // btn_Arm stays locked until Unstow has played.
        Assert.False(menu.Find("btn_Arm").GetComponent<UnityEngine.UI.Button>().interactable);

        // Unstow plays stowdepB and relabels its own button Stow; 100 frames later the arm is
        // unlocked.
        TestApp.Tap("btn_Unstow");
        Assert.True(clips.IsPlaying("stowdepB"));
        Assert.Equal("Stow", TestApp.TextOf(menu, "btn_Unstow/wrapper/Text"));
        Engine.Frames(5 * 20);
        Assert.True(menu.Find("btn_Arm").GetComponent<UnityEngine.UI.Button>().interactable);
        Material open = GameObject.Find("MER_model").transform.Find("_root/body/shadow_open").GetComponent<MeshRenderer>().materials[0];
        Assert.InRange(open.color.a, 0.7f, 0.8f);

        TestApp.Tap("btn_Arm");
        Assert.True(clips.IsPlaying("arm"));
        Engine.Frames(3 * 20);

        // Stowing with the arm out plays armB and relabels the button Unstow; after 160 frames no
        // clip plays and shadow_open is faded out.
        TestApp.Tap("btn_Unstow");
        Assert.True(clips.IsPlaying("armB"));
        Assert.Equal("Unstow", TestApp.TextOf(menu, "btn_Unstow/wrapper/Text"));
        Engine.Frames(8 * 20);
        Assert.False(clips.isPlaying);
        Assert.InRange(open.color.a, -0.05f, 0.02f);
        TestApp.NoErrors();
    }
}
