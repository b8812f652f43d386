// The joystick movers, the car detector, the settings menu's layout and the screen scale.
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using Xunit;

public class MoverTests : LevelTest
{
    [Fact]
    public void JoystickMovers_MoveAndTurnByTheCamera()
    {
        Named("Camera").AddComponent<Camera>();
        GameObject mover = Named("Mover"), origin = Named("Origin"), hero = Named("Hero");
        mover.AddComponent<FourWayController>();
        Named("Rotator").AddComponent<RotateCamera>().OriginTransform = origin.transform;
        hero.AddComponent<ThidPersonExampleController>();
        // One 0.5 s frame with both axes set. The four-way mover goes 0.5 along x only, and the
        // rotator turns its origin 6 degrees. The hero ends at x 5 facing right, with y -4.905,
        // which is 9.81 × 0.5.
        EngineHost.SetAxis("Horizontal", 0.8f);
        EngineHost.SetAxis("Vertical", 0.3f);
        EngineHost.Frame(0.5f);
        Assert.Equal(new Vector3(0.5f, 0, 0), mover.transform.position);
        Assert.Equal(6f, origin.transform.eulerAngles.y, 3);
        Assert.Equal(new Vector3(5, -4.905f, 0), hero.transform.position);
        Assert.Equal(Vector3.right, hero.transform.forward);
    }

    [Fact]
    public void CarDetector_AddsTheFrontLeftDetector()
    {
        Named("Car").AddComponent<CarDetector>();
        // One frame lets the CarDetector add a child named Front left detector, with a Detector
        // component at scale 0.05.
        Frames(1);
        GameObject detector = GameObject.Find("Car/Front left detector");
        Assert.NotNull(detector.GetComponent<Detector>());
        Assert.Equal(new Vector3(0.05f, 0.05f, 0.05f), detector.transform.localScale);
    }

    [Fact]
    public void SettingsMenu_LaysItselfOutForTheScreen()
    {
        // A 960 by 600 screen scales 0.5 on both axes by the 1920 by 1200 rule checked below. The
        // three buttons sit 250 apart, from x 125.
        Screen.width = 960;
        Screen.height = 600;
        CoreSettings.init();
        var menu = Named("Menu").AddComponent<HUD_SettingsMenu>();
        Frames(1);
        Assert.Equal((280.2f, 38.25f, 399.6f, 36f), (menu.captionRect.x, menu.captionRect.y, menu.captionRect.width, menu.captionRect.height));
        Assert.Equal((21.25f, 70f), (menu.homeRect.y, menu.homeRect.width));
        Assert.Equal((125f, 375f, 625f), (menu.button1Rect.x, menu.button2Rect.x, menu.button3Rect.x));
        Assert.Equal((251.25f, 210f), (menu.button2Rect.y, menu.button2Rect.height));
    }

    [Fact]
    public void ScreenScale_IsAgainst1920By1200()
    {
        // 3840 / 1920 = 2 and 600 / 1200 = 0.5, so each axis scales on its own.
        Screen.width = 3840;
        Screen.height = 600;
        Assert.Equal(2f, LevelSettings.getScaleX());
        Assert.Equal(0.5f, LevelSettings.getScaleY());
    }
}
