/*
 * Drives the climb and carrier scenes through the console host's commands and checks the game
 * scripts' results in the stub engine's state. The constructor rebuilds the climb scene for each
 * test and clears the quit flag that an earlier test may have set, but the engine clock is not
 * reset. Expected numbers follow from the fixed 1/60 s frame, so 30 frames are half a second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class GameTests
{
    readonly Launcher climber;
    readonly Rigidbody2D body;
    readonly LaunchSlider meter;

    public GameTests()
    {
        Application.hasQuit = false;
        Start();
        climber = Get<Launcher>("Climber");
        body = climber.GetComponent<Rigidbody2D>();
        meter = Get<LaunchSlider>("Launch Slider");
    }

    static void Do(string command) => Command(command);

    [Fact]
    public void MeterSwingsBetweenItsEndsAndHorizontalTurnsTheAim()
    {
        Slider slider = meter.GetComponent<Slider>();
        Do("30 Horizontal=1");
        // 345 is -15 wrapped by eulerAngles, which is half a second at the wired rotateSpeed of
        // 30.
        Assert.Equal(0.5f, slider.value, 3);
        Assert.Equal(345, meter.transform.eulerAngles.z, 3);
        Assert.Equal(40, Get<Transform>("Max Spot").localPosition.y);
        Do("50");
        float high = slider.value;
        Do("1");
        Assert.True(slider.value < high);
        Do("80");
        float low = slider.value;
        Do("1");
        Assert.True(slider.value > low);
    }

    [Fact]
    public void FireLaunchesWithThePowerTowardsTheAimAndMovesTheSweetSpot()
    {
        Do("30 Horizontal=1");
        Do("1 Fire1=1");
        // Speed peaks at 10 for a meter value of 0.5. The direction is 90 degrees less the 15
        // degrees of aim.
        float speed = 10 * (1 - Mathf.Abs(0.5f - meter.GetComponent<Slider>().value));
        Assert.Equal(speed * Mathf.Cos(75 * Mathf.Deg2Rad), body.velocity.x, 4);
        Assert.Equal(speed * Mathf.Sin(75 * Mathf.Deg2Rad), body.velocity.y, 4);
        Assert.False(Shown("Launch Slider"));
        Assert.Equal(0, meter.transform.eulerAngles.z);
        Assert.NotEqual(0.5f, meter.maxHitValue);
        Assert.Equal(meter.maxHitValue * 80, Get<Transform>("Max Spot").localPosition.y);
    }

    [Fact]
    public void HorizontalSteersInTheAirUpToTheCap()
    {
        Do("1 Fire1=1");
        Do("30 Horizontal=1");
        // Half a second of air steering gives -5 of spin, and spin already at the ±360 cap does
        // not grow past it.
        Assert.Equal(-5, body.angularVelocity, 3);
        body.angularVelocity = -360;
        Do("1 Horizontal=1");
        Assert.Equal(-360, body.angularVelocity);
        body.angularVelocity = 360;
        Do("1 Horizontal=-1");
        Assert.Equal(360, body.angularVelocity);
    }

    [Fact]
    public void BothHandsOnTheWallHoldTheClimberAndBringTheSliderBack()
    {
        Do("1 Fire1=1");
        Do("120 Grab=1");
        Grabber hand = Get<Grabber>("Left Arm");
        Assert.True(climber.grabbing && hand.grabbing && Get<Grabber>("Right Arm").grabbing);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.True(Shown("Launch Slider"));
        Assert.Equal("ArmOpen", hand.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.green, hand.GetComponent<SpriteRenderer>().color);
        Do("200");
        Assert.True(climber.grabbing);
    }

    [Theory]
    [InlineData("Right Arm", -1)]
    [InlineData("Left Arm", 1)]
    public void OneHandSwingsTheClimberAndLetsGoAfterThreeSecondsOrOnUngrab(string arm, int side)
    {
        Grabber hand = Get<Grabber>(arm);
        // Only the named arm is over the wall. For side -1 the right arm is at x -4.9, inside -5
        // to 5, while the left is at -5.9, and the grab targets at y 11 lie inside 10 to 14.
        climber.transform.position = new Vector3(5.4f * side, 9.5f, 0);
        body.velocity = new Vector2(0, 0.01f);
        climber.launching = true;
        Do("30 Grab=1 Horizontal=" + side);
        // This is 29 or 331 degrees, rounded to whole degrees.
        Assert.Equal((360 + 29 * side) % 360, climber.transform.eulerAngles.z, 0);
        Do("1 Ungrab=1");
        Assert.False(hand.grabbing);
        Do("1 Grab=1");
        Do("140");
        Assert.True(hand.grabbing);
        Do("20");
        Assert.False(hand.grabbing);
    }

    [Fact]
    public void StandingClimberWalksAlongX()
    {
        Do("60 Horizontal=1");
        // One second of walking moves the climber 1 unit along x, and y stays at its start height
        // of 2.
        Assert.Equal(1, climber.transform.position.x, 3);
        Assert.Equal(2, climber.transform.position.y);
    }

    [Fact]
    public void CamerasSwitchOutsideTheBoundsAndFollowBeyondFiveUnits()
    {
        // y 4.9 and 5.1 straddle the five-unit follow distance, and x 5 lies outside the -3 to 3
        // camera bounds.
        climber.transform.position = new Vector3(0, 4.9f, 0);
        Do("1");
        Assert.True(Shown("vcam1") && !Shown("vcam2"));
        Assert.Equal(0, Camera.main.transform.position.y);
        climber.transform.position = new Vector3(5, 5.1f, 0);
        Do("1");
        Assert.True(Shown("vcam2") && !Shown("vcam1"));
        Assert.Equal(new Vector3(0, 5.1f, -10), Camera.main.transform.position);
        climber.transform.position = new Vector3(0, 2, 0);
        Do("1");
        Assert.True(Shown("vcam1"));
    }

    [Fact]
    public void TriggerStartsTheDialogueOnceAndItsLastSentenceLoadsTheCarrier()
    {
        TextMeshProUGUI text = Get<TextMeshProUGUI>("Text");
        climber.transform.position = new Vector3(0, 6, 0);
        Do("1");
        Assert.Equal("H", text.text);
        Do("40");
        climber.transform.position = new Vector3(0, 2, 0);
        Do("1");
        climber.transform.position = new Vector3(0, 6, 0);
        Do("1");
        Assert.Equal("Hello, climber.", text.text);
        Assert.True(Shown("Continue"));
        Do("click continue");
        Assert.Equal("T", text.text);
        Do("40");
        // A scene requested through SceneManager loads only at the end of a frame, hence the extra
        // frame.
        Do("click continue");
        Assert.False(Shown("Text Canvas"));
        Do("1");
        Assert.Equal("Carrier", Engine.scene);
    }

    [Fact]
    public void CarrierLeavesAndTheDemoQuitsFiveSecondsLater()
    {
        // Loading runs no frame. 299 frames fall just short of five seconds and 302 pass them.
        Engine.Load("Carrier");
        Assert.True(Get<Animation>("Carrier").isPlaying);
        Do("299");
        Assert.False(Application.hasQuit);
        Do("3");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void CancelTogglesTheMenuAndItsButtonQuits()
    {
        // GetButtonDown needs a frame with Cancel at 0 before each new press, hence the empty
        // frames.
        Do("1 Cancel=1");
        Assert.True(Shown("Menu"));
        Do("1");
        Do("1 Cancel=1");
        Assert.False(Shown("Menu"));
        Do("1");
        Do("1 Cancel=1");
        Do("click quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void PressedObjectFollowsThePointer()
    {
        // With the camera at (0, 0, -10), screen (700, 300) maps to (3, 0, -10), which is on the
        // draggable. The held drag to (500, 400) maps to (1, 1, -10).
        Do("1 Mouse=1 MouseX=700 MouseY=300");
        Do("1 Mouse=1 MouseX=500 MouseY=400");
        Assert.Equal(new Vector3(1, 1, -10), Get<Transform>("Draggable").position);
    }
}
