/*
 * Tests the rules beneath the jobs: when a stop counts as a park and how its bonus is floored,
 * which power-up wins a collision, how Free Roam and low-scoring rounds end, and what the player
 * sees when a post fails or the count-up is cut short. Each test starts from a running round.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void AParkNeedsTheVehicleLinedUpEitherWayAndStoppedAndItsBonusIsFlooredAtZero()
    {
        StartRound();
        // A car turned 90 degrees is not lined up, and a moving car is not parked. A car turned
        // 180 degrees counts.
        StopOnTarget(90);
        Do("wait 0.1");
        Assert.Equal(0, ScoreManager.I.ParkTimes);
        StopOnTarget();
        Player.I.CurrentPlayerVehicle.ThisR.velocity = Vector3.forward;
        ParkingChecker.I.CheckParking();
        Assert.Equal(0, ScoreManager.I.ParkTimes);
        // Damages of 1200 are more than the 1000 base, so the park pays nothing instead of a
        // negative amount. The 1200 still goes into DamagesTotal.
        ScoreManager.I.Damages = 1200;
        Assert.Equal("0.00", Text("_thisParkLabel"));
        StopOnTarget(180);
        Do("wait 0.1");
        Assert.Equal(1, ScoreManager.I.ParkTimes);
        Assert.Equal(0, ScoreManager.I.Cnt);
        Assert.Equal(1200, ScoreManager.I.DamagesTotal);
    }

    [Fact]
    public void CashForCrashWinsOverInvulnerableWhichMakesACollisionFree()
    {
        StartRound();
        // An impact of 2.5 costs 150, which is 60 times 2.5. With both power-ups on, the same hit
        // pays 150 into Cnt instead. With Invulnerable alone, the damages stay at 150.
        GameManager.I.OnCollide(2.5f);
        Assert.Equal(150, ScoreManager.I.Damages);
        PuCashForCrash.CashForCrash = PuInvulnerable.Invulnerable = true;
        GameManager.I.OnCollide(2.5f);
        Assert.Equal(150, ScoreManager.I.Cnt);
        PuCashForCrash.CashForCrash = false;
        GameManager.I.OnCollide(2.5f);
        Assert.Equal(150, ScoreManager.I.Damages);
        // Turning off RunPowerUps clears Invulnerable and removes the power-up object from the
        // scene.
        PowerUpManager.I.RunPowerUps = false;
        Assert.False(PuInvulnerable.Invulnerable);
        Assert.False(GameObject.Find("PuInvulnerable") != null);
    }

    [Fact]
    public void FreeRoamPostsNoScoreAndTheRoundEndsWithoutThePauseMenu()
    {
        StartRound("FreeRoam");
        string screen = Do("key P", "click PPauseMenu Quit");
        // In Free Roam the round ends with the no-highscores notice and without a name input. In
        // Time Trial, a zero score at the end of the clock is too low to post, and the round ends
        // without the pause menu.
        Assert.Contains("No highscores in Free Roam!", screen);
        Assert.Null(GameObject.Find("_scoreInput"));
        StartRound();
        screen = Do("wait 61");
        Assert.Contains("Your score is too low to post... Sorry.", screen);
        Assert.DoesNotContain("[PPauseMenu]", screen);
    }

    [Fact]
    public void AFailedPostIsShownAndTheFormComesBack()
    {
        StartRound();
        ScoreManager.I.Cnt = 10;
        // When the highscores path points at a folder, the post fails. The notice appears, the
        // input keeps Bob and the rate-us panel stays shut.
        Environment.SetEnvironmentVariable("HIGHSCORES_FILE", Folder);
        string screen = Do("key P", "click PPauseMenu Quit", "type _scoreInput Bob", "click PPostRound Submit");
        Assert.Contains("Failed to post highscore!", screen);
        Assert.Contains("_scoreInput (input): Bob", screen);
        Assert.DoesNotContain("[PRateUs]", screen);
    }

    [Fact]
    public void TheScoreCountUpCutShortStillEndsExact()
    {
        StartRound();
        ScoreManager.I.Cnt = 123.45f;
        Do("key P", "click PPauseMenu Quit");
        Assert.NotEqual("123.45", Text("_postGameLabel"));
        // Disabling PPostRound partway through the count-up still leaves the exact score on the
        // label.
        PPostRound.I.enabled = false;
        Assert.Equal("123.45", Text("_postGameLabel"));
    }
}
