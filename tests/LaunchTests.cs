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

    // Taps a stage button and lets the stage's clips, fades and button timers run out.
    static int Tap(string button)
    {
        GameObject.Find("btn_" + button).GetComponent<Button>().Press();
        Engine.Frames(20 * 25);
        return Globals.Instance.currRocketStage;
    }

    static bool Usable(string button) { return GameObject.Find("btn_" + button).GetComponent<Button>().interactable; }

    [Theory]
    [InlineData("Pegasus XL", new[] { 2, 2, 3, 4, 5 }, new[] { 4, 3 }, 1)]
    [InlineData("Atlas V 401", new[] { 1, 2, 3 }, new[] { 2, 1 }, 0)]
    [InlineData("Atlas V 551", new[] { 1, 2, 3, 4 }, new[] { 3, 2 }, 0)]
    [InlineData("Delta II", new[] { 1, 2, 3, 4 }, new[] { 3, 1 }, 0)]
    [InlineData("Delta II Heavy", new[] { 1, 2, 3, 4, 5 }, new[] { 4, 3 }, 0)]
    public void NextStageStepsThroughTheStagesPreviousGoesBackAndResetReturnsToThePad(string vehicle, int[] forward, int[] back, int reset)
    {
        OpenLaunchVehicle(vehicle);
        Assert.Equal(0, Globals.Instance.currRocketStage);

        Assert.Equal(forward, forward.Select(s => Tap("Next Stage")).ToArray());
        Assert.False(Usable("Next Stage"));
        Assert.True(Usable("Reset"));
        Assert.Equal(back, back.Select(s => Tap("Previous Stage")).ToArray());
        Assert.True(Usable("Next Stage"));

        Assert.Equal(reset, Tap("Reset"));
        Assert.False(Usable("Reset"));
        Assert.True(Usable("Next Stage"));
        TestApp.NoErrors();
    }

    [Fact]
    public void ThePodMovesOutOnNextAndBackOnTheFollowingPress()
    {
        OpenLaunchVehicle("P-POD");
        Transform pod = GameObject.Find("PPOD_model").transform;
        Tap("Next Stage");
        Assert.Equal(-0.95f, pod.localPosition.x, 2);
        Tap("Next Stage");
        Assert.Equal(0f, pod.localPosition.x, 2);
        TestApp.NoErrors();
    }
}
