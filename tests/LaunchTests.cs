/*
 * Checks the stage buttons, flip, reset and fades of launch vehicles. OpenLaunchVehicle opens an
 * entry from the Launch category, reports the default marker as tracked and runs three frames. Tap
 * presses a stage button and hands off to Settle, which runs 500 frames, checks the button locks
 * on each one and the material alphas at the end, then returns Globals.Instance.currRocketStage,
 * so stage sequences can be compared as arrays. Model and Usable look up the current model and a
 * button by name each time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class LaunchTests
{
    static void OpenLaunchVehicle(string name)
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Launch");
        TestApp.Tap(name);
        GameObject.Find("s3d_defaultTarget").GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.TRACKED);
        Engine.Frames(3);
    }

    // Taps a stage button and lets the stage's clips, fades and button timers run out. Reset is
    // held with the other buttons until the stage's timer hands them back, and no fade drives a
    // part past opaque.
    static int Tap(string button)
    {
        GameObject.Find("btn_" + button).GetComponent<Button>().Press();
        return Settle();
    }

    static int Settle()
    {
        // 20 * 25 is 500 frames, and every stage's clips, fades and timers must finish within
        // them.
        for (int frame = 0; frame < 20 * 25; frame++)
        {
            Engine.Frame();
            // Reset being usable while Previous Stage is still locked would mean Reset was handed
            // back early.
            Assert.False(Usable("Reset") && !Usable("Previous Stage"));
        }
        // Inactive renderers are included, and 1.1 leaves room for float error above 1.
        Assert.All(Model().GetComponentsInChildren<Renderer>(true).SelectMany(r => r.materials), m => Assert.True(m.color.a < 1.1f));
        return Globals.Instance.currRocketStage;
    }

    static GameObject Model() { return GameObject.Find(Globals.Instance.currModel); }

    static bool Usable(string button) { return GameObject.Find("btn_" + button).GetComponent<Button>().interactable; }

    // Flip turns the vehicle over and back; the Atlas V 551 shows no flip button outside manual
    // mode.
    [Theory]
    [InlineData("Pegasus XL", new[] { 2, 2, 3, 4, 5 }, new[] { 4, 3, 2 }, 1, true)]
    [InlineData("Atlas V 401", new[] { 1, 2, 3 }, new[] { 2, 1 }, 0, true)]
    [InlineData("Atlas V 551", new[] { 1, 2, 3, 4 }, new[] { 3, 2 }, 0, false)]
    [InlineData("Delta II", new[] { 1, 2, 3, 4 }, new[] { 3, 1 }, 0, true)]
    [InlineData("Delta II Heavy", new[] { 1, 2, 3, 4, 5 }, new[] { 4, 3 }, 0, true)]
    public void FlipTurnsTheVehicleNextStageStepsThroughTheStagesPreviousGoesBackAndResetReturnsToThePad(string vehicle, int[] forward, int[] back, int reset, bool flips)
    {
        OpenLaunchVehicle(vehicle);
        Assert.Equal(0, Globals.Instance.currRocketStage);

        // btn_flip exists exactly when flips is true; the Atlas V 551 is the one row without it.
        Assert.Equal(flips, GameObject.Find("btn_flip") != null);
        if (flips)
        {
            S3D_buildlist brain = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();
            Transform model = GameObject.Find(Globals.Instance.currModel).transform;
            Quaternion upright = model.localRotation;
            TestApp.Tap("btn_flip");
            Assert.True(brain.isFlipped);
            // Unity's Quaternion == allows a tiny error, so the turned rotation need only closely
            // match upright times flipVector.
            Assert.True(upright * Quaternion.Euler(Globals.Instance.flipVector) == model.localRotation);
            TestApp.Tap("btn_flip");
            Assert.False(brain.isFlipped);
            Assert.True(upright == model.localRotation);
            TestApp.NoErrors();
        }

        // Each Select call presses Next Stage once and yields the stage reached; for the Pegasus
        // XL the five presses read 2, 2, 3, 4, 5.
        Assert.Equal(forward, forward.Select(s => Tap("Next Stage")).ToArray());
        // At the last stage Next Stage locks and Reset opens; Previous Stage then walks back,
        // reading 4, 3, 2 for the Pegasus XL, and unlocks Next Stage.
        Assert.False(Usable("Next Stage"));
        Assert.True(Usable("Reset"));
        Assert.Equal(back, back.Select(s => Tap("Previous Stage")).ToArray());
        Assert.True(Usable("Next Stage"));

        // Reset lands on the row's pad stage, 1 for the Pegasus XL and 0 for the rest, then locks
        // itself, and the next press reaches forward[0] again.
        Assert.Equal(reset, Tap("Reset"));
        // No shown part is left half faded.
        Assert.All(Model().GetComponentsInChildren<Renderer>().SelectMany(r => r.materials), m => Assert.True(m.color.a < 0.05f || m.color.a > 0.95f));
        Assert.False(Usable("Reset"));
        Assert.True(Usable("Next Stage"));
        Assert.Equal(forward[0], Tap("Next Stage"));
        TestApp.NoErrors();
    }

    // Reset from a later stage plays the stage's clip back from its end and lands on the pad with
    // the parts the pad hides still hidden.
    [Theory]
    [InlineData("Atlas V 401", 2, null)]
    [InlineData("Atlas V 551", 2, "Centaur Thruster")]
    [InlineData("Delta II", 3, null)]
    public void ResetFromALaterStageRewindsToThePad(string vehicle, int stages, string hiddenOnPad)
    {
        OpenLaunchVehicle(vehicle);
        // When hiddenOnPad is null no transform matches, hidden is null and both checks reduce to
        // Assert.False(false).
        Transform hidden = Model().GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == hiddenOnPad);
        Assert.False(hidden?.gameObject.activeSelf ?? false);
        for (int i = 0; i < stages; i++) Tap("Next Stage");

        // One frame after Reset the rewind clip must already be playing, and Settle must then
        // report stage 0.
        GameObject.Find("btn_Reset").GetComponent<Button>().Press();
        Engine.Frame();
        Assert.True(Model().GetComponent<Animation>().isPlaying);
        Assert.Equal(0, Settle());
        Assert.True(Usable("Next Stage"));
        Assert.False(hidden?.gameObject.activeSelf ?? false);
        TestApp.NoErrors();
    }

    // The second stage's clip plays at half speed: the boosters fade only once it has played.
    [Fact]
    public void DeltaIIsBoostersFadeAfterTheHalfSpeedSecondStageClip()
    {
        OpenLaunchVehicle("Delta II");
        Tap("Next Stage");
        Material booster = Model().transform.Find("_root/stage_01/solid_01").GetComponent<MeshRenderer>().material;
        GameObject.Find("btn_Next Stage").GetComponent<Button>().Press();
        // Steps at most 500 frames, stopping as soon as the booster starts to fade.
        for (int frame = 0; frame < 20 * 25 && booster.color.a >= 1f; frame++) Engine.Frame();
        Assert.True(booster.color.a < 1f);
        Assert.False(Model().GetComponent<Animation>().IsPlaying("stage_2"));
        TestApp.NoErrors();
    }

    // fadeChildren fades each child that has a renderer, whatever children come before it.
    [Fact]
    public void FadeChildrenFadesARenderedChildAfterOneWithoutARenderer()
    {
        S3D_buildlist brain = TestApp.Start();
        GameObject part = new GameObject("part");
        part.AddComponent<MeshRenderer>();
        // The empty child has no renderer and comes before shell, which has one.
        new GameObject("empty").transform.SetParent(part.transform);
        GameObject shell = new GameObject("shell");
        shell.AddComponent<MeshRenderer>();
        shell.transform.SetParent(part.transform);
        // fadeChildren is a coroutine, so it is started on the brain and driven by stepping 20
        // frames.
        brain.StartCoroutine(brain.fadeChildren(part, 1f, 0f, 0.5f));
        Engine.Frames(20);
        Assert.Equal(0f, shell.GetComponent<MeshRenderer>().material.color.a);
        TestApp.NoErrors();
    }

    static string[] MenuButtons() { return GameObject.Find("animation_menu").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

    [Fact]
    public void ThePodsMenuHoldsEachStageButtonOnceAndThePodMovesOutOnNextAndBackOnPrevious()
    {
        OpenLaunchVehicle("P-POD");
        string[] buttons = { "btn_Reset", "btn_Previous Stage", "btn_Next Stage", "btn_close" };
        // The menu must hold these four buttons in this order, with no repeats.
        Assert.Equal(buttons, MenuButtons());
        Transform pod = GameObject.Find("PPOD_model").transform;
        Tap("Next Stage");
        Assert.Equal(-0.95f, pod.localPosition.x, 2);
        Tap("Previous Stage");
        Assert.Equal(0f, pod.localPosition.x, 2);
        Assert.True(Usable("Next Stage"));

        // Reopening the P-POD must not add its stage buttons a second time.
        TestApp.Tap("btn_back");
        TestApp.Tap("P-POD");
        Assert.Equal(buttons, MenuButtons());
        TestApp.NoErrors();
    }
}
