/*
 * Opens spacecraft viewers through the same taps a user makes and checks the viewer controls:
 * scale steps, flip, footer menus and the fading of their labels, the info screen, the screenshot
 * flash and manual-mode gestures. It also checks the Sky Crane sensor animation and the marker
 * links. Assertions read Globals.Instance, MenuManager.Instance and scene objects that are looked
 * up by name. Each test begins from a fresh TestApp.Start.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class ViewerTests
{
    /// <summary>
    /// Looks the model up again on every read, so each assertion sees its current transform.
    /// </summary>
    static Transform Model { get { return GameObject.Find("MRO_model").transform; } }
    /// <summary>
    /// An alpha of 0.5 on this icon is how a disabled button shows.
    /// </summary>
    static Color IconColor(string button) { return GameObject.Find(button).transform.Find("wrapper/img_wrapper/Image").GetComponent<Image>().color; }

    /// <summary>
    /// Goes Home, then the category list, then the Mars category, then MRO.
    /// </summary>
    static S3D_buildlist OpenMro()
    {
        S3D_buildlist brain = TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap("MRO");
        return brain;
    }

    [Fact]
    public void ScaleStepsUpToTwiceTheManifestScaleAndBackDimmingTheButtonAtEachEnd()
    {
        OpenMro();
        TestApp.Tap("btn_scaleMenu");
        Assert.Equal("scale_menu", Globals.Instance.currFooterMenu);
        Assert.Equal(1, GameObject.Find("scale_menu").GetComponent<CanvasGroup>().alpha);
        // The scale starts at its lower bound, so the down button is dimmed before any tap.
        Assert.Equal(0.5f, IconColor("btn_scaleDown").a);

        // Each tap adds 0.25 from 1. The fifth tap stays at 2 because the scale is capped there.
        float[] up = { 1.25f, 1.5f, 1.75f, 2f, 2f };
        foreach (float s in up)
        {
            TestApp.Tap("btn_scaleUp");
            // The third argument compares to three decimal places, which absorbs float rounding.
            Assert.Equal(s, Model.localScale.x, 3);
        }
        Assert.Equal(0.5f, IconColor("btn_scaleUp").a);
        Assert.Equal(1f, IconColor("btn_scaleDown").a);

        // A step down and back up again is one whole step each way.
        TestApp.Tap("btn_scaleDown");
        TestApp.Tap("btn_scaleUp");
        Assert.Equal(2f, Model.localScale.x, 3);

        // Stepping down mirrors stepping up. The fifth tap stays at the lower bound of 1.
        float[] down = { 1.75f, 1.5f, 1.25f, 1f, 1f };
        foreach (float s in down)
        {
            TestApp.Tap("btn_scaleDown");
            Assert.Equal(s, Model.localScale.x, 3);
        }
        Assert.Equal(0.5f, IconColor("btn_scaleDown").a);

        // The path selects the close button that sits under scale_menu.
        TestApp.Tap("scale_menu/btn_close");
        Assert.Equal("scene_menu", Globals.Instance.currFooterMenu);
        Assert.Equal(0, GameObject.Find("scale_menu").GetComponent<CanvasGroup>().alpha);
        TestApp.NoErrors();
    }

    [Fact]
    public void SkyCranesVisionSensorPulsesWhileItIsViewed()
    {
        TestApp.Start();
        TestApp.Tap("btn_selectspacecraft");
        TestApp.Tap("Mars");
        TestApp.Tap("Sky Crane");
        // The animation menu stays hidden for this spacecraft.
        Assert.Equal(0, GameObject.Find("btn_animationMenu").GetComponent<CanvasGroup>().alpha);
        // Reporting TRACKED stands for the marker coming into view, which starts the pulse.
        GameObject.Find("s3d_defaultTarget").GetComponent<TrackableBehaviour>().Report(TrackableBehaviour.Status.TRACKED);
        // 60 frames is three seconds at the 20 frames per second that the flash wait below also
        // assumes.
        Engine.Frames(20 * 3);
        Transform sensor = GameObject.Find("Descent_model").transform.Find("_root_001");
        // The parent keeps a z scale of 1 while its first child's z scale moves within 0.9 to 1.1.
        Assert.Equal(1f, sensor.localScale.z);
        Assert.InRange(sensor.GetChild(0).localScale.z, 0.9f, 1.1f);
        Assert.NotEqual(1f, sensor.GetChild(0).localScale.z);
        TestApp.NoErrors();
    }

    [Fact]
    public void FlipTurnsTheModelByTheManifests180Vector()
    {
        OpenMro();
        Quaternion before = Model.localRotation;
        TestApp.Tap("btn_flip");
        // Right-multiplying applies the 180-degree Y turn in the model's own frame, after its
        // earlier rotation.
        Assert.True(before * Quaternion.Euler(0, 180, 0) == Model.localRotation);
        TestApp.NoErrors();
    }

    [Fact]
    public void FooterMenusOpenTheirPanelAndTheirLabelsFadeAfterSixSeconds()
    {
        OpenMro();
        TestApp.Tap("btn_animationMenu");
        Assert.Equal("animation_menu", Globals.Instance.currFooterMenu);
        Assert.Equal(1, GameObject.Find("animation_menu").GetComponent<CanvasGroup>().alpha);

        TestApp.Tap("animation_menu/btn_close");
        Assert.Equal("scene_menu", Globals.Instance.currFooterMenu);
        // A closed panel is collapsed to zero height instead of only faded.
        Assert.Equal(0, GameObject.Find("animation_menu").GetComponent<RectTransform>().sizeDelta.y);
        Text label = GameObject.Find("btn_flip").transform.Find("wrapper/Text").GetComponent<Text>();
        Assert.Equal(1f, label.color.a);
        // 160 frames is eight seconds, which is past the six-second fade of the label.
        Engine.Frames(20 * 8);
        Assert.Equal(0f, label.color.a);
        TestApp.NoErrors();
    }

    static Menu MenuOf(string name) { return GameObject.Find(name).GetComponent<Menu>(); }

    [Fact]
    public void InformationOpensScrolledToTheTopAndClosesBackToTheViewerOrHome()
    {
        OpenMro();
        Assert.False(MenuOf("info_screen").IsOpen);
        ScrollRect scroll = GameObject.Find("info_mask").GetComponent<ScrollRect>();
        // The scroll is moved off the top first, so reading 1 afterwards proves that opening
        // resets it.
        scroll.verticalNormalizedPosition = 0.3f;
        TestApp.Tap("info_model");
        Assert.True(MenuOf("info_screen").IsOpen);
        Assert.Equal(1, scroll.verticalNormalizedPosition);
        TestApp.Tap("btn_returntoscene");
        Assert.False(MenuOf("info_screen").IsOpen);
        Assert.Same(MenuOf("generic_scene"), MenuManager.Instance.CurrentMenu);
        Assert.True(MenuOf("generic_scene").IsOpen);

        TestApp.Tap("info_model");
        // The header's home button closes the info screen and switches the app back to Home mode.
        TestApp.Tap("info_panel/Header/background/btn_returnhome");
        Assert.Equal("Home", Globals.Instance.currMode);
        Assert.False(MenuOf("info_screen").IsOpen);
        Assert.Same(MenuOf("main_menu"), MenuManager.Instance.CurrentMenu);
        TestApp.NoErrors();
    }

    [Fact]
    public void ScreenshotSavesACaptureNamedAfterTheModelAndFlashes()
    {
        OpenMro();
        S3D_buildlist brain = GameObject.Find("MainBrain").GetComponent<S3D_buildlist>();
        TestApp.Tap("btn_screenshot");
        Assert.True(File.Exists(Path.Combine(TestApp.Persistent, "Spacecraft 3D", "MRO.jpg")));
        CanvasGroup flash = brain.screenFlash.GetComponent<CanvasGroup>();
        // Two frames into the fade, the flash is still close to full.
        Assert.InRange(flash.alpha, 0.9f, 1f);
        // flashDuration is in seconds, times 20 frames, plus two frames of margin. For example,
        // 0.5 seconds gives 12 frames.
        Engine.Frames((int)(brain.flashDuration * 20) + 2);
        Assert.Equal(0, flash.alpha);

        screenCapture capture = GameObject.Find("btn_screenshot").GetComponent<screenCapture>();
        // Outside manual mode, exitSnapshot leaves the manual-mode alert hidden. After manual mode
        // is turned on, the same call shows it.
        capture.exitSnapshot();
        Assert.Equal(0, GameObject.Find("ALERT_inManualMode").GetComponent<CanvasGroup>().alpha);
        TestApp.Tap("btn_manualMode");
        capture.exitSnapshot();
        Assert.Equal(1, GameObject.Find("ALERT_inManualMode").GetComponent<CanvasGroup>().alpha);
        TestApp.NoErrors();
    }

    [Fact]
    public void InManualModeAPanTurnsTheModelAndAPinchZoomsWithinTheClamp()
    {
        OpenMro();
        Quaternion before = Model.rotation;
        TouchKit.Pan(new Vector2(40, 0), 1);
        // Before manual mode, a pan leaves the rotation unchanged.
        Assert.True(before == Model.rotation);

        TestApp.Tap("btn_manualMode");
        before = Model.rotation;
        TouchKit.Pan(new Vector2(40, 0), 1);
        // A 40-pixel rightward pan gives -10 degrees about world up, a quarter degree per pixel in
        // the opposite direction. It is left-multiplied, so it is applied in world space.
        Assert.True(Quaternion.AngleAxis(-10, Vector3.up) * before == Model.rotation);

        Transform zoom = GameObject.Find("ARCamera").transform.Find("Camera");
        TouchKit.Pinch(1f);
        Assert.Equal(200, zoom.localPosition.z, 3);
        for (int i = 0; i < 5; i++) TouchKit.Pinch(1f);
        // Further pinches stop at -0.75 times the ARCamera's local z. For example, a z of -400
        // clamps the zoom at 300.
        float clamp = -0.75f * GameObject.Find("ARCamera").transform.localPosition.z;
        Assert.Equal(clamp, zoom.localPosition.z, 3);
        TestApp.NoErrors();
    }

    [Fact]
    public void MarkerLinksOpenTheMailAppAndTheBrowser()
    {
        TestApp.Start();
        // Clearing the list first makes indexes 0 and 1 the two taps, in order.
        Application.OpenedURLs.Clear();
        TestApp.Tap("btn_markerOptions/btn_emailMarker");
        TestApp.Tap("btn_markerOptions/btn_downloadMarker");
        Assert.StartsWith("mailto:?subject=", Application.OpenedURLs[0]);
        Assert.Contains("3dtarget.pdf", Application.OpenedURLs[0]);
        Assert.EndsWith("/3dtarget.pdf", Application.OpenedURLs[1]);
    }
}
