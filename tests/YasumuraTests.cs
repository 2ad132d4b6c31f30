/*
 * Plays the Yasumura stage, which the Akira button also opens. Each round counts down in CountText
 * while reporters appear on some of four spots. The player taps the buttons of the spots where
 * reporters stand before the round ends. Spots maps each visible reporter's local position to the
 * button for that spot, and WaitUntil steps frame by frame so the tests follow the round timing.
 * After five rounds morning comes with three reporters, and ten covered rounds clear the stage. A
 * wrong or missing spot ends in game over.
 */
using System;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class YasumuraTests : GameTest
{
    static readonly string[] Buttons = { "UpButton", "DownButton", "LeftButton", "RightButton" };

    /// <summary>The buttons of the spots the reporters stand on, as the player sees them.</summary>
    static string[] Spots() => new[] { "EnemyChara", "EnemyChara_2", "EnemyChara_3" }.Select(Session.Find).Where(g => g != null)
        .Select(g => g.transform.localPosition)
        .Select(p => p.y > 0 ? "UpButton" : p.y < -200 ? "DownButton" : p.x < 0 ? "LeftButton" : "RightButton").ToArray();

    /// <summary>
    /// Steps one engine frame at a time until the condition holds or 300 frames pass, so a
    /// condition that never comes cannot hold the test forever.
    /// </summary>
    static void WaitUntil(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Session.Wait(Engine.FrameTime);
    }

    /// <summary>
    /// CountText reads 2 once the reporters are out, and 3 when a round has ended and the next
    /// countdown begins.
    /// </summary>
    static void WaitForReporters() => WaitUntil(() => TextOf("CountText") == "2");
    static void WaitForRoundEnd() => WaitUntil(() => TextOf("CountText") == "3");

    void ToPlay(string button)
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap(button);
        // Waiting 3.2 s lets the opening play out to the tutorial, whose tap starts the first
        // round.
        Wait(3.2f);
        Tap("TutorialPanel");
    }

    void CoverRounds(int rounds)
    {
        for (int i = 0; i < rounds; i++)
        {
            WaitForReporters();
            foreach (string b in Spots()) Tap(b);
            WaitForRoundEnd();
        }
    }

    [Fact]
    public void OpeningTurnsTheMusicATapSpeedsItToTheTutorialWhichStartsTheCount()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap("YasumuraButton");
        Wait(1);
        Assert.Equal("迫りくる記者から脱出せよ！", TextOf("StageTitle"));
        // The BOTIBOTI line comes before the DOTABATA line in the output, so the music changes
        // during the opening.
        Assert.InRange(Output.IndexOf("BGM: BOTIBOTI"), 0, Output.IndexOf("BGM: DOTABATA"));
        Assert.True(Shown("Opening"));
        Tap("FinishTapSpeedInstantly");
        Wait(0.1f);
        Assert.False(Shown("Opening"));
        Assert.True(Shown("Tutorial"));
        Wait(2);
        Assert.Equal("3", TextOf("CountText"));
        Tap("TutorialPanel");
        Assert.False(Shown("Tutorial"));
        Assert.Equal("2", TextOf("CountText"));
        Assert.True(Shown("EnemyChara"));
        Wait(1);
        Assert.Equal("1", TextOf("CountText"));
    }

    [Theory]
    [InlineData("YasumuraButton", "yasumura_clear", "win_yasumura")]
    [InlineData("AkiraButton", "akira_clear", "win_akira")]
    public void TenCoveredRoundsBringTheMorningThreeReportersAndTheClear(string button, string flag, string background)
    {
        ToPlay(button);
        CoverRounds(5);
        Assert.True(Shown("EnemyChara"));
        Assert.False(Shown("EnemyChara_2"));
        Wait(1.1f);
        // After five rounds and 1.1 s more, the morning background is fully opaque and the
        // increase animation is playing.
        Assert.Equal(1, Session.Find("BackGroundMorning").GetComponent<RawImage>().color.a);
        Assert.Equal(new Vector3(1000, -450, 0), Session.Find("EnemyChara").transform.localPosition);
        Assert.Equal("YasumuraIncreaseAnimation", Session.Find("Characters").GetComponent<Animator>().currentState);
        WaitForReporters();
        // From round six on, three reporters stand on three different spots.
        Assert.Equal(3, Spots().Distinct().Count());
        CoverRounds(5);
        Assert.False(Shown("GameOver"));
        Assert.True(Shown("Clear"));
        Tap("ClearClose");
        Wait(0.6f);
        Assert.Equal(1, Pref(flag));
        Assert.Equal(background, TextureOf("FinishBackground"));
    }

    [Fact]
    public void AnotherSpotThanTheReportersEndsTheRoundInGameOverThenTheLoss()
    {
        ToPlay("YasumuraButton");
        WaitForReporters();
        // In an early round one reporter is out, so this taps the first button whose spot has no
        // reporter.
        Tap(Buttons.First(b => b != Spots().Single()));
        WaitForRoundEnd();
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("GameOverImage"));
        Wait(1.1f);
        Assert.True(Shown("GameOverImage"));
        // The game-over image shows 1.1 s after the round ends, with its fade fully transparent.
        // Three seconds later play is paused, and the loss screen follows.
        Assert.Equal(0, Session.Find("GameOverFade").GetComponent<Image>().color.a);
        Wait(3);
        Assert.Equal(0, Time.timeScale);
        Wait(0.6f);
        Assert.True(Shown("Lose"));
        Assert.Equal(-1, Pref("yasumura_clear"));
    }

    [Fact]
    public void WithThreeReportersAFourthPickDropsTheOneOffTheirSpotsAndAMissingSpotFails()
    {
        ToPlay("YasumuraButton");
        CoverRounds(5);
        WaitForReporters();
        string[] taken = Spots();
        // With three reporters, exactly one of the four buttons is free. Tapping it first and then
        // the three taken ones leaves its pick hidden, so a fourth pick drops the one off the
        // reporters' spots.
        string free = Buttons.Except(taken).Single();
        Tap(free);
        foreach (string b in taken) Tap(b);
        // Pick characters in Buttons order: Up, Down, Left, Right.
        string[] pickOf = { "PlayerChara_2", "PlayerChara2_2", "PlayerChara", "PlayerChara2" };
        Assert.False(Shown(pickOf[Array.IndexOf(Buttons, free)]));
        Assert.All(taken, b => Assert.True(Shown(pickOf[Array.IndexOf(Buttons, b)])));
        WaitForRoundEnd();
        Assert.False(Shown("GameOver"));

        WaitForReporters();
        taken = Spots();
        // Covering only two of the three spots ends the round in game over.
        Tap(taken[0]);
        Tap(taken[1]);
        WaitForRoundEnd();
        Assert.True(Shown("GameOver"));
    }
}
