/*
 * Drives the game through the scene and text commands of the base class, with one fact for each
 * job a player can see, from the splash to the ads shown after a round. Each test either reads the
 * screen text that Do returns or checks the singletons, such as GameManager.I, Player.I and
 * ScoreManager.I, directly. Tests that need a round call StartRound, which ends with a running
 * round once the three-second countdown is over. Tests that read a second screen first wait three
 * seconds so that the splash has made way for the menu.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test a job, through the start's scene and commands.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartShowsTheSplashThenLoadsTheAssetsAndTheMenu()
    {
        // Before any wait the splash still shows its loading label. Only three seconds later has
        // the menu replaced it and the _Assets object come to exist.
        Assert.Contains("Label: Loading", Commands.Screen());
        string menu = Do("wait 3");
        Assert.Contains("[PMenu]", menu);
        Assert.Contains("[PTitle]", menu);
        Assert.Contains("_highscoreButton: Highscores", menu);
        Assert.DoesNotContain("[PSplash]", menu);
        Assert.NotNull(GameObject.Find("_Assets"));
    }

    [Fact]
    public void PlayShowsTheGameModesAndRequestsAnAd()
    {
        // The three-second wait gets past the splash so that the menu's Play button can be
        // clicked.
        Do("wait 3");
        string screen = Do("click PMenu Play");
        Assert.Contains("[PGameModeSelection]", screen);
        Assert.DoesNotContain("[PMenu]", screen);
        // The interstitial ad is already ready after Play, before any round has been played.
        Assert.True(AdMobAndroid.isInterstitalReady());
    }

    [Fact]
    public void EachGameModeShowsItsTutorial()
    {
        // Each mode has its own tutorial text. To reach Free Roam's tutorial, the Time Trial round
        // is paused and quit, and then the post-round screen leads back to the mode selection.
        Assert.Contains("GREEN RECTANGLE", Do("wait 3", "click PMenu Play", "click PGameModeSelection TimeTrial"));
        Assert.Equal(GameModes.TimeTrial, GameManager.I.GameMode);
        Assert.Contains("DRIVE AROUND", Do("click PTutorial GotIt", "click PCarCustomization Drive", "wait 3", "key P",
            "click PPauseMenu Quit", "click PPostRound GoToMenu", "click PGameModeSelection FreeRoam"));
        Assert.Equal(GameModes.FreeRoam, GameManager.I.GameMode);
    }

    [Fact]
    public void GotItShowsTheVehicleChoiceWithTheCameraOrbitingIt()
    {
        string screen = Do("wait 3", "click PMenu Play", "click PGameModeSelection TimeTrial", "click PTutorial GotIt");
        Assert.Contains("_vehicleNameLabel: Car", screen);
        // The chosen vehicle stands at the origin. NextVehicle puts the Bus in the same place,
        // removes the Car and moves the camera, which shows that the camera orbits the choice.
        Assert.Contains("Car at (0.0, 0.0, 0.0)", screen);
        Vector3 before = CameraManager.I.ThisT.position;
        screen = Do("click PCarCustomization NextVehicle");
        Assert.Contains("_vehicleNameLabel: Bus", screen);
        Assert.Contains("Bus at (0.0, 0.0, 0.0)", screen);
        Assert.DoesNotContain("Car at", screen);
        Assert.NotEqual(before.ToString(), CameraManager.I.ThisT.position.ToString());
    }

    [Fact]
    public void DriveCountsDownThenStartsTheRound()
    {
        string screen = Do("wait 3", "click PMenu Play", "click PGameModeSelection TimeTrial", "click PTutorial GotIt", "click PCarCustomization Drive");
        // The countdown starts at 3 with the player disabled. Three more seconds play the start
        // sound three times, hide the countdown panel and turn on the player, the parking checker,
        // the arrow, the loop and the hints.
        Assert.Contains("_startTimeLabel: 3", screen);
        Assert.False(Player.I.enabled);
        screen = Do("wait 3");
        Assert.Contains("_startSound x3", screen);
        Assert.DoesNotContain("[PRoundStart]", screen);
        // A timer that reads 59 point something shows that the Time Trial clock is counting down.
        // The 61-second wait in a later test is what ends the round.
        Assert.Contains("_timerLabel: 59.", screen);
        Assert.Contains("PuCashForCrash at", screen);
        Assert.True(Player.I.enabled && ParkingChecker.I.enabled && ArrowPointer.I.enabled && GameLoop.I.enabled && PHints.I.ShowHints);
    }

    [Fact]
    public void PedalsAndTiltDriveTheVehicleWithTheCameraRidingAndSwaying()
    {
        StartRound();
        Do("press GasPedal", "wait 1");
        Transform car = Player.I.CurrentPlayerVehicle.ThisT;
        // One second of gas moves the car more than one unit along z, and the camera keeps the
        // car's z to three decimals.
        Assert.True(car.position.z > 1);
        Assert.Equal(car.position.z, CameraManager.I.ThisT.position.z, 3);
        Do("tilt 0.5", "wait 1");
        // A tilt of 0.5 steers toward positive x.
        Assert.True(car.position.x > 0.5f);
        Do("tilt 0", "release GasPedal", "press BrakePedal", "wait 2");
        // Two seconds of brake bring the car to a full stop. After that the camera's first child
        // no longer looks along the rig's forward, which is the sway.
        Assert.Equal(0, Player.I.CurrentPlayerVehicle.ThisR.velocity.magnitude);
        Assert.NotEqual(0, Vector3.Angle(CameraManager.I.ThisT.GetChild(0).forward, CameraManager.I.ThisT.forward));
    }

    [Fact]
    public void FlyCamLiftsTheViewWhileItsTimeLasts()
    {
        StartRound();
        Do("press FlyCamPedal", "wait 2");
        // While the fly cam is held, the camera rises to height 20. After two seconds FlyCamTime
        // lies between 2.5 and 3, and the slider shows half.
        Assert.Equal(20, CameraManager.I.ThisT.position.y, 3);
        Assert.InRange(Player.I.FlyCamTime, 2.5f, 3);
        Assert.Contains("_flyCamTimeSlider (slider): 0.5", Commands.Screen());
        Do("wait 3");
        // Three more seconds use the fly time up. The view drops back to height 1 even though the
        // pedal is still held, and the green of the foreground widget falls to near zero.
        Assert.False(Player.I.InFlyCam);
        Assert.Equal(1, CameraManager.I.ThisT.position.y, 3);
        Assert.InRange(PHud.I.GetComponentsInChildren<UIWidget>().Single(w => w.name == "foregroundWidget").color.g, 0, 0.1f);
        Do("release FlyCamPedal", "wait 1");
        // One second after the pedal is released, FlyCamTime has refilled to between 1.5 and 2.
        Assert.InRange(Player.I.FlyCamTime, 1.5f, 2);
    }

    [Fact]
    public void TimeTrialEndsAtZeroAndFreeRoamCountsUp()
    {
        StartRound();
        // Sixty-one seconds pass the end of the Time Trial clock, so the post-round panel opens
        // and the player is disabled.
        Assert.Contains("[PPostRound]", Do("wait 61"));
        Assert.False(Player.I.enabled);
        Assert.Contains("_gameModeLabel: Free Roam", Do("click PPostRound GoToMenu", "click PGameModeSelection FreeRoam", "click PTutorial GotIt",
            "click PCarCustomization Drive", "wait 3", "wait 1.6"));
        // In Free Roam, RoundTime grows from the start of the round and reaches about two thousand
        // after the countdown plus 1.6 seconds.
        Assert.InRange(GameManager.I.RoundTime, 1800, 2200);
    }

    [Fact]
    public void StoppingLinedUpOnTheTargetParks()
    {
        StartRound();
        Vector3 target = ParkingChecker.I.ThisT.position;
        // Damages are set to 300, so the park pays 700. With no damages, the post-round total in a
        // later test is 1000.00, so the park bonus is 1000 less the damages.
        ScoreManager.I.Damages = 300;
        StopOnTarget();
        string screen = Do("wait 0.1");
        Assert.Equal(700, ScoreManager.I.Cnt);
        Assert.Equal(1, ScoreManager.I.ParkTimes);
        Assert.Contains("_damagesLabel: $0.00", screen);
        Assert.Contains("_startSound x1", screen);
        Assert.InRange(GameManager.I.RoundTime, 84000, 85000);
        // A park resets the damages label, plays the start sound once and adds time to the clock.
        // It also moves the target, and no vehicle, including the player's, is left within one
        // unit of the old spot.
        Assert.NotEqual(target, ParkingChecker.I.ThisT.position);
        Assert.Equal(Color.white, PBlack.I.BlackSprite.color);
        Assert.DoesNotContain(GameObject.Find("_Assets").GetComponentsInChildren<Vehicle>(), v => Vector3.Distance(v.ThisT.position, target) < 1);
    }

    [Fact]
    public void ACollisionCostsSixtyTimesItsImpact()
    {
        StartRound();
        Transform parked = GameObject.Find("Parked1").transform;
        // The car starts five units behind Parked1, and one second of gas makes it hit that car
        // once. Damages equal sixty times the impact, here an impact of 4.5 to 5.3, which gives
        // 270 to 318.
        Player.I.CurrentPlayerVehicle.ThisT.position = parked.position - new Vector3(0, 0, 5);
        Do("press GasPedal", "wait 1");
        Assert.Equal(1, ScoreManager.I.CrashTimes);
        Assert.InRange(ScoreManager.I.Damages, 60 * 4.5f, 60 * 5.3f);
        Assert.Contains("_damagesLabel: $" + ScoreManager.I.Damages.ToString("0.00"), Commands.Screen());
    }

    [Fact]
    public void APowerUpPickedUpGivesItsBonusForAWhile()
    {
        StartRound();
        // Moving the car onto the last invulnerable power-up picks it up within 0.1 seconds: the
        // power-up is hidden, counted and followed by the bomb sound.
        var powerUp = PuInvulnerable.Units.Last();
        Player.I.CurrentPlayerVehicle.ThisT.position = powerUp.ThisT.position;
        string screen = Do("wait 0.1");
        Assert.True(PuInvulnerable.Invulnerable);
        Assert.False(powerUp.gameObject.activeSelf);
        Assert.Equal(1, ScoreManager.I.PowerupTimes);
        Assert.Contains("_bombSound x1", screen);
        // While the car is invulnerable, a collision adds no damages. Ten seconds later the effect
        // has worn off.
        GameManager.I.OnCollide(2);
        Assert.Equal(0, ScoreManager.I.Damages);
        Do("wait 10");
        Assert.False(PuInvulnerable.Invulnerable);
    }

    [Fact]
    public void HintsShowOneAtATimeAndComeBack()
    {
        StartRound();
        Assert.Contains("_hintLabel:", Commands.Screen());
        string hint = Text("_hintLabel");
        // A collision hint asked for while another hint is showing does not replace it.
        PHints.I.ShowHintCollision();
        Assert.Equal(hint, Text("_hintLabel"));
        Assert.DoesNotContain("[PHints]", Do("wait 3.5"));
        // After 3.5 seconds the hint panel is gone. Checked every half second for eight seconds,
        // it comes back at least once, and its text no longer contains the #N# marker.
        Assert.Contains(Enumerable.Range(0, 16).Select(i => Do("wait 0.5")), screen => screen.Contains("[PHints]"));
        Assert.DoesNotContain("#N#", Text("_hintLabel"));
    }

    [Fact]
    public void PauseStopsTimeAndTheMenuResumesRestartsOrQuits()
    {
        StartRound();
        string screen = Do("key P");
        Assert.Contains("[PPauseMenu]", screen);
        // A pause sets the time scale to zero, so RoundTime does not change during a one-second
        // wait. Resume sets the scale back to 1.
        Assert.Equal(0, Time.timeScale);
        float time = GameManager.I.RoundTime;
        Do("wait 1");
        Assert.Equal(time, GameManager.I.RoundTime);
        Assert.Contains("[PHud]", Do("click PPauseMenu Resume"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[PPauseMenu]", Do("key Escape"));
        // Escape also pauses. Restart begins the countdown again, the HUD's button pauses too, and
        // Quit ends the round on the post-round panel.
        Assert.Contains("_startTimeLabel: 3", Do("click PPauseMenu Restart"));
        Assert.Contains("[PPauseMenu]", Do("wait 3", "click PHud PauseMenu"));
        Assert.Contains("[PPostRound]", Do("click PPauseMenu Quit"));
    }

    [Fact]
    public void PostRoundCountsUpThenPostsRatesAndShowsTheTable()
    {
        StartRound();
        StopOnTarget();
        // After one park and a quit, the post-round panel logs the analytics event and shows the
        // park count inside colour tags.
        string screen = Do("wait 0.1", "key P", "click PPauseMenu Quit");
        Assert.Contains("GA event: Rounds Completed", screen);
        Assert.Contains("park [00FF00]1[FFFFFF] times", screen);
        Assert.NotEqual("1000.00", Text("_postGameLabel"));
        // The total counts up, so at first it is not 1000.00, and within twenty seconds it reaches
        // that value.
        Assert.Contains("_postGameLabel: 1000.00", Do("wait 20"));
        // A name with a space is rejected. A valid name is posted, and then the rate-us panel
        // opens.
        Assert.Contains("Invalid input", Do("type _scoreInput Al ice", "click PPostRound Submit"));
        screen = Do("type _scoreInput Alice", "click PPostRound Submit");
        Assert.Contains("[PRateUs]", screen);
        Assert.Contains("PostHighscoresSuccess", screen);
        screen = Do("click PRateUs Continue", "wait 0.5");
        // After Continue, the table shows the new name and its score, each on its own line. Back
        // leads to the mode selection.
        Assert.Contains("Alice\n", screen);
        Assert.Contains("1000\n", screen);
        Assert.Contains("[PGameModeSelection]", Do("click PHighscoreTableScreen Back"));
    }

    [Fact]
    public void RateUsIsRememberedAndOpensTheStorePage()
    {
        Do("wait 3");
        // The rate-us panel is faded in directly. RateMe opens the store page, hides the panel and
        // sets HasBeenRated.
        PRateUs.PT.FadePanelIn();
        string screen = Do("click PRateUs RateMe");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", screen);
        Assert.DoesNotContain("[PRateUs]", screen);
        Assert.True(PRateUs.I.HasBeenRated);
        // The rebuilt scene reads the same prefs file again, so the rating is remembered.
        // ShowRateUsScreen then calls its callback at once, before returning.
        Engine.Reset();
        Scene.Build();
        Do("wait 3");
        Assert.Equal("Thanks for rating", Text("_rateMeLabel"));
        bool done = false;
        GameManager.I.ShowRateUsScreen(() => done = true);
        Assert.True(done);
    }

    [Fact]
    public void TheHighscoreTableShowsTheBestTwelveOrAFailure()
    {
        // Thirteen tab-separated rows are written, and row i scores i times 100. The table lists
        // P13 first and leaves out P1, the lowest, so it keeps twelve rows. A file that cannot be
        // read as a table gives the failure message instead.
        File.WriteAllLines(Path.Combine(Folder, "scores"), Enumerable.Range(1, 13).Select(i => "P" + i + "\t" + i * 100 + "\t" + i));
        string screen = Do("wait 3", "click PSettings Highscores");
        Assert.Contains("Refreshed highscores", screen);
        Assert.Contains("P13\nP12\n", screen);
        Assert.DoesNotContain("P1\n", screen);
        File.WriteAllText(Path.Combine(Folder, "scores"), "not a table");
        Assert.Contains("Failed to get scores", Do("click PSettings Highscores"));
    }

    [Fact]
    public void SettingsSetTheVolumeAndTheScreen()
    {
        // A volume of zero sets the slider label to Off, colours the volume label red and mutes
        // the AudioListener.
        string screen = Do("wait 3", "slide _volumeSlider 0", "wait 1");
        Assert.Contains("_volumeSliderLabel: Off", screen);
        Assert.Contains("_volumeLabel: Volume [FF0000]", screen);
        Assert.Equal(0, AudioListener.volume);
        Do("click PSettings ToggleFullscreen");
        Assert.True(Screen.fullScreen);
        // In fullscreen the preloader texture is 1920 wide. Switching back makes it 600 high.
        Assert.Equal(1920, PBlack.I.PreloaderTexture.width);
        Do("click PSettings ToggleFullscreen");
        Assert.Equal(600, PBlack.I.PreloaderTexture.height);
        StartRound();
        // During a round the highscore button is hidden.
        Assert.DoesNotContain("_highscoreButton", Commands.Screen());
        Engine.Reset();
        Scene.Build();
        // The volume setting survives a rebuild of the scene through the prefs file.
        Assert.Contains("_volumeSliderLabel: Off", Do("wait 3"));
    }

    [Fact]
    public void LinksOpenTheStorePage()
    {
        // More Games opens the developer's store page and logs an analytics event with the value
        // 1. The Facebook link opens no address.
        string screen = Do("click LinkManager ClickedMoreGames");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", screen);
        Assert.Contains("GA event: Clicked More Games = 1", screen);
        Assert.DoesNotContain("OpenURL", Do("click LinkManager ClickedFaceBook"));
    }

    [Fact]
    public void TheFpsCounterShowsTheFrameRate()
    {
        // After one second of frames the counter reads 30.00 FPS.
        Assert.Contains("30.00 FPS", Do("wait 1"));
    }

    [Fact]
    public void GuiManagerFadesAndGoesBack()
    {
        Do("wait 3");
        // PMenu and PTitle are saved as the panels to go back to. After Play, GoBack fades back to
        // them: PMenu already shows after 0.1 seconds, and 0.4 seconds later the mode selection is
        // gone and nothing is left to go back to.
        GuiManager.I.PanelsToGoBackToLater(PMenu.PT, PTitle.PT);
        Assert.True(GuiManager.I.CanGoBack);
        Do("click PMenu Play");
        GuiManager.I.GoBack();
        Assert.Contains("[PMenu]", Do("wait 0.1"));
        string screen = Do("wait 0.4");
        Assert.Contains("[PMenu]", screen);
        Assert.DoesNotContain("[PGameModeSelection]", screen);
        Assert.False(GuiManager.I.CanGoBack);
    }

    [Fact]
    public void AnAssetBundleIsHandedOnOrItsFailureReported()
    {
        // The private file-name prefix is read by reflection, so the file written to
        // Application.dataPath matches what the loader looks for. Loading it hands over a
        // GameObject named Cars and sets Progress to 100.
        object prefix = typeof(InstantiateAssetBundle).GetField("PRODUCT_NAME", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        File.WriteAllText(Path.Combine(Application.dataPath, prefix + "Cars.unity3d"), "Cars");
        GameObject got = null;
        bool failed = false;
        var bundle = new InstantiateAssetBundle("Cars", go => got = go, () => failed = true);
        Do("wait 1");
        Assert.Equal("Cars", got.name);
        Assert.Equal(100, bundle.Progress);
        // A bundle without a file calls the failure callback and logs an unreachable address along
        // with the file name.
        new InstantiateAssetBundle("Trucks", go => got = go, () => failed = true);
        string log = Do("wait 1");
        Assert.True(failed);
        Assert.Contains("Cannot reach https://", log);
        Assert.Contains(prefix + "Trucks.unity3d", log);
    }

    [Fact]
    public void AnAdIsShownAfterTheRound()
    {
        StartRound();
        // Sixty seconds after the round starts, it is over and the interstitial ad has been shown.
        // Once shown, the ad is no longer ready.
        Assert.Contains("Interstitial ad shown", Do("wait 60"));
        Assert.False(AdMobAndroid.isInterstitalReady());
    }
}
