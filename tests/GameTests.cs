/*
 * Plays the scene built by PlayScene through Host and checks the game from outside. Each test
 * loads a fresh scene, usually starts play with Host.StartGame and steps frames. It then asserts
 * on positions, sprite names, zantingControl's static fields, played sounds and PlayerPrefs. The
 * scene and those statics are shared, so Host.Load resets them and the assembly runs one test at a
 * time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static float X(string path) => Host.Find(path).transform.localPosition.x;

    [Fact]
    public void ScoreShowsInFiveDigitSprites()
    {
        Host.Load();
        string Digits() => string.Concat(new[] { "wan5", "qian4", "bai3", "shi2", "ge1" }.Select(d => Host.Get<UISprite>("uiplay/fenshu/" + d).spriteName));
        // score is a static field; one frame later fenshu2 shows it digit by digit, so 12345 reads
        // 1, 2, 3, 4, 5.
        zantingControl.score = 50;
        Host.Run(Host.Frame);
        Assert.Equal("00050", Digits());
        zantingControl.score = 12345;
        Host.Run(Host.Frame);
        Assert.Equal("12345", Digits());
    }

    [Fact]
    public void PauseButtonCountsDownStartsPausesAndEscapeQuits()
    {
        Host.Load();
        // With the collider on the player's plane disabled, spawned planes cannot end the game
        // during the test.
        Host.Find("uiplay/player/player").GetComponent<BoxCollider>().enabled = false;
        Host.Click("uiplay/zanting");
        var countdown = Host.Get<UISprite>("uiplay/daojishi");
        Assert.Equal("33", countdown.spriteName);
        // The click shows "33"; each further second shows the next sprite, and the game is still
        // paused after "go".
        foreach (var sprite in new[] { "22", "11", "go" })
        {
            Host.Run(1);
            Assert.Equal(sprite, countdown.spriteName);
        }
        Assert.Equal(zantingControl.gameState.zanting, zantingControl.gamestate);
        // About four seconds after the click the state turns to kaishi, within the 4.05 s that
        // Host.StartGame allows.
        Host.Run(1.05f);
        Assert.Equal(zantingControl.gameState.kaishi, zantingControl.gamestate);
        Assert.Equal("zanting", Host.Get<UISprite>("uiplay/zanting").spriteName);
        // Find gives null for muban while the game is playing and finds it again once the game is
        // paused.
        Assert.Null(Host.Find("uiplay/muban"));
        Assert.Equal(new[] { "Sounds/倒计时", "Sounds/倒计时", "Sounds/倒计时", "Sounds/go" }, AudioSource.played);
        Host.Run(2);
        Assert.Contains(Host.Children("uiplay/enemy"), go => go.GetComponent<enemyMove>() != null);
        Host.Click("uiplay/zanting");
        Assert.Equal(zantingControl.gameState.zanting, zantingControl.gamestate);
        Assert.Equal("kaishi", Host.Get<UISprite>("uiplay/zanting").spriteName);
        Assert.NotNull(Host.Find("uiplay/muban"));
        Input.Press(KeyCode.Escape);
        Host.Run(Host.Frame);
        Assert.True(Application.quit);
    }

    [Fact]
    public void GameClockRunsOnlyWhilePlayingAndLiftsThePlayersPlane()
    {
        Host.Load();
        Host.Run(1);
        // No game time passes before the first click.
        Assert.Equal(0, zantingControl.gameTime);
        Host.StartGame();
        var plane = Host.Find("uiplay/player/player").transform;
        Host.Run(1);
        Assert.InRange(zantingControl.gameTime, 0.9f, 1.2f);
        Assert.InRange(plane.localPosition.y, 0, 10);
        // The test expects the plane's local y between 0 and 10 after the first second, and
        // between 10 and 150 after a second with the clock past 31 s.
        zantingControl.gameTime = 31;
        Host.Run(1);
        Assert.InRange(plane.localPosition.y, 10, 150);
        Host.Click("uiplay/zanting");
        var time = zantingControl.gameTime;
        Host.Run(1);
        Assert.Equal(time, zantingControl.gameTime);
    }

    [Fact]
    public void PlanesAndSideTextsComeDownAndLeave()
    {
        Host.Load();
        Host.StartGame();
        Host.Run(1.1f);
        // Single asserts that exactly one plane exists 1.1 s after the start.
        var plane = Host.Children("uiplay/enemy").Single(go => go.GetComponent<enemyMove>() != null);
        var y = plane.transform.localPosition.y;
        Host.Run(0.5f);
        Assert.True(plane.transform.localPosition.y < y);
        // Within 4.5 s more the plane is gone and a falling text has appeared under "enemy".
        Host.Run(4.5f);
        Assert.DoesNotContain(plane, Host.Children("uiplay/enemy"));
        Assert.Contains(Host.Children("uiplay/enemy"), go => go.GetComponent<shuzhiMove>() != null && go.GetComponent<UILabel>() != null);
    }

    [Fact]
    public void TapJumpsOnOneHalfChangesSideOnTheOtherAndNotInTheTopQuarter()
    {
        Host.Load();
        Host.StartGame();
        Host.Run(1);
        // A tap at 80% of the screen height does nothing: the character stays at -60.
        Host.Tap(200, Screen.height * 0.8f);
        Host.Run(0.5f);
        Assert.Equal(-60, X("uiplay/monster"));
        // A tap at x 200 jumps toward targetl at -140, passing -90 within four frames, and lands
        // back on positionl; a tap at x 800 then moves the character to positionr at 60.
        Host.Tap(200, 300);
        Host.Run(4 * Host.Frame);
        Assert.True(X("uiplay/monster") < -90);
        Assert.Equal("jump", Host.Get<UISpriteAnimation>("uiplay/monster").namePrefix);
        Assert.Equal("Sounds/跳", AudioSource.played.Last());
        Host.Run(1.5f);
        Assert.InRange(X("uiplay/monster"), -61, -59);
        Assert.Equal("player", Host.Get<UISpriteAnimation>("uiplay/monster").namePrefix);
        Host.Tap(800, 300);
        Host.Run(0.5f);
        Assert.InRange(X("uiplay/monster"), 59, 61);
    }

    [Fact]
    public void CrossingAPlaneScores50OnlyHalfASecondAfterTheLastBonus()
    {
        Host.Load();
        Host.StartGame();
        Host.Run(1);
        Host.Plane(-60, 100);
        // Waits up to 60 frames for the plane placed above the character to score.
        for (int i = 0; i < 60 && zantingControl.score == 0; i++) Host.Run(Host.Frame);
        Assert.Equal(50, zantingControl.score);
        Assert.NotNull(Host.Find("uiplay/monster/forJump/r50"));
        Assert.Contains("Sounds/加分", AudioSource.played);
        // A second plane at the character's x scores nothing within the next 0.35 s, and r50 is
        // hidden again by then.
        Host.Plane(X("uiplay/monster"), 0);
        Host.Run(0.35f);
        Assert.Null(Host.Find("uiplay/monster/forJump/r50"));
        Assert.Equal(50, zantingControl.score);
    }

    [Fact]
    public void APlaneMeetingThePlayersPlaneEndsTheGameWithWinOnlyOnANewBest()
    {
        // A score of 150 beats a best of 100 but not one of 200; in both cases the saved best
        // afterwards is the larger of the two.
        foreach (var (best, win) in new[] { (100, true), (200, false) })
        {
            Host.Load();
            PlayerPrefs.SetInt("best", best);
            Host.StartGame(safe: false);
            Host.Run(1);
            zantingControl.score = 150;
            // A plane at scale 1.5 and x -18 ends the game within 0.3 s, since the player's
            // collider is left on.
            var plane = Host.Plane(-18, 60, 1.5f);
            Host.Run(0.3f);
            Assert.Equal(zantingControl.gameState.jieshu, zantingControl.gamestate);
            Assert.Equal("enemy2_1", plane.GetComponent<UISprite>().spriteName);
            Assert.Contains("Sounds/游戏结束背景音", AudioSource.played);
            Assert.True(Host.Find("uiplay/zanting").transform.localScale.x < 0.01f);
            Host.Run(1);
            // One second later the end panel has moved to its parent's centre.
            Assert.Equal(Vector3.zero, Host.Find("uiend").transform.localPosition);
            Assert.Equal(win, Host.Find("uiend/win") != null);
            Assert.Equal(Math.Max(best, 150), PlayerPrefs.GetInt("best"));
        }
    }

    [Fact]
    public void BackgroundNumbersComeBackAwayFromTheMidlineAndSkySoundFollowsTheSetting()
    {
        Host.Load();
        Host.StartGame();
        var xiao1 = Host.Find("uiplay/bg/xiao1").transform;
        // xiao1 is put 301 pixels below the bottom edge, and frames run until it reappears 500
        // pixels above the top edge.
        xiao1.localPosition = new Vector3(0, -Screen.height / 2 - 301, 0);
        for (int i = 0; i < 600 && xiao1.localPosition.y < 0; i++) Host.Run(Host.Frame);
        Assert.Equal(Screen.height / 2 + 500, xiao1.localPosition.y);
        Assert.True(Math.Abs(xiao1.localPosition.x) > 100);
        // By then falling copies exist under bgSuiji, and the highest of them must still be moving
        // down.
        Host.Run(6.5f);
        var copy = Host.Children("uiplay/bg/bgSuiji").Where(go => go.GetComponent<shuzhiMove>() != null).Select(go => go.transform).OrderBy(t => t.localPosition.y).Last();
        var y = copy.localPosition.y;
        Host.Run(0.2f);
        Assert.True(copy.localPosition.y < y);
        var sky = Host.Get<AudioSource>("uiplay/tiankong");
        // The sky source's enabled flag follows zantingControl.sounds one frame later.
        zantingControl.sounds = false;
        Host.Run(Host.Frame);
        Assert.False(sky.enabled);
        zantingControl.sounds = true;
        Host.Run(Host.Frame);
        Assert.True(sky.enabled);
    }
}
