/*
 * Plays the two-variant car stage through a GameTest session using taps, held buttons and
 * simulated waits, then checks shown objects, texts, textures, sound output, time scale and saved
 * prefs. Drive replays the shared route from stage select to the moment the car is under control.
 * The facts start from the same point and differ only by the stage button and any extra prefs.
 * Each variant saves its own clear flag. The later facts open the hint menu of the second variant
 * to test its one-touch invincibility.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

public class InstaInoueTests : GameTest
{
    /// <summary>The version from stage select through opening, description and tutorial to the drive.</summary>
    void Drive(string button, params string[] prefs)
    {
        // "clearcount=10" is always first and a caller's extra entries, such as "inoue2=2", follow
        // it. The first OpeningFinishTap completes the typed text and the second closes the
        // opening, in the order the first fact checks.
        Prefs(new[] { "clearcount=10" }.Concat(prefs).ToArray());
        Start("StageSelect");
        Tap(button);
        Wait(1);
        Tap("OpeningFinishTap");
        Tap("OpeningFinishTap");
        Tap("CloseDescription");
        Tap("tutorialPanel1");
    }

    /// <summary>
    /// Read again on each access, so every assertion sees the car's current local position.
    /// </summary>
    static Vector3 Car => Session.Find("Car").transform.localPosition;
    /// <summary>
    /// Here a hit means only that the object's BoxCollider2D is switched off. The fox facts use
    /// this as the sign that a fox was knocked away.
    /// </summary>
    static bool Knocked(string name) => !Session.Find(name).GetComponent<BoxCollider2D>().enabled;

    [Fact]
    public void OpeningTypesThenTapsShowAllAndStartAndTheTutorialStartsTheDrive()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap("InstaInoueButton");
        Wait(1);
        Assert.Equal("無事に家に辿り着け！", TextOf("StageTitle"));
        Assert.Equal("HANNINNHA", Session.Bgm());
        Assert.True(Shown("Telop1"));
        // Telop2 stays hidden for the first button and shows only for the second (see the variant
        // 2 fact).
        Assert.False(Shown("Telop2"));
        Assert.Contains("SE: KEY_BOARD", Output);
        // After one second the opening text has begun typing but is not complete. The first tap
        // fills in the whole line and the second tap closes the panel.
        const string full = "今日は早く家に帰りたい…";
        Assert.StartsWith("今日", TextOf("OpeningText"));
        Assert.NotEqual(full, TextOf("OpeningText"));
        Tap("OpeningFinishTap");
        Assert.Equal(full, TextOf("OpeningText"));
        Assert.True(Shown("Opening"));
        Tap("OpeningFinishTap");
        Wait(0.1f);
        Assert.False(Shown("Opening"));
        Wait(2);
        // The counter reads 500m before the tutorial closes. One second after the tutorial tap it
        // reads 489m, so the distance falls without any acceleration.
        Assert.Equal("500m", TextOf("LengthText"));
        Tap("CloseDescription");
        Assert.True(Shown("tutorialPanel1"));
        Tap("tutorialPanel1");
        Wait(1);
        Assert.Equal("489m", TextOf("LengthText"));
        Assert.False(Shown("Tutorial"));
        // No enemy exists right after the tutorial. About 2.1 s later one has spawned 400 to 500
        // units from the centre, and half a second after that its distance from the centre is
        // smaller.
        Assert.False(Shown("Enemy(Clone)"));
        Wait(2.1f);
        float x = Session.Find("Enemy(Clone)").transform.localPosition.x;
        Assert.InRange(System.Math.Abs(x), 400, 500);
        Wait(0.5f);
        Assert.True(System.Math.Abs(Session.Find("Enemy(Clone)").transform.localPosition.x) < System.Math.Abs(x));
    }

    [Fact]
    public void ReachingZeroDrivesOffShowsTheClearAndATapWins()
    {
        Drive("InstaInoueButton");
        // An enemy is on screen after 25 s of acceleration. A further 25.5 s brings the counter to
        // 0m.
        Hold("AccelButton", 25);
        Assert.True(Shown("Enemy(Clone)"));
        Hold("AccelButton", 25.5f);
        Assert.Equal("0m", TextOf("LengthText"));
        Assert.True(Shown("WinPanel"));
        // The car's collider is already off when the win panel shows, so no enemy can end the run
        // during the drive-off. After 1.1 s the car rests at y 1300, checked to one decimal place.
        Assert.False(Session.Find("Car").GetComponent<BoxCollider2D>().enabled);
        Wait(1.1f);
        Assert.Equal(1300, Car.y, 1);
        Assert.True(Shown("Clear"));
        Assert.Contains("SE: VICTORY", Output);
        Tap("FinishAndResult");
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.Equal("win_inoue", TextureOf("FinishBackground"));
        // Only this variant's flag becomes 1. The other flag stays -1, the value every loss also
        // leaves.
        Assert.Equal(1, Pref("inoue_clear"));
        Assert.Equal(-1, Pref("inoue2_clear"));
    }

    [Fact]
    public void AnEnemyTouchingTheCarIsKnockedAwayAndLosesTheRun()
    {
        Drive("InstaInoueButton");
        // With no input the car stays put. The loop polls in 0.1 s steps for up to 30 s until an
        // enemy reaches it.
        for (int i = 0; i < 300 && !Shown("LosePanel"); i++) Wait(0.1f);
        Assert.True(Shown("LosePanel"));
        // At least one enemy has its tween running and its collider off, meaning it is being
        // knocked away after the touch.
        Assert.Contains(Engine.Roots.SelectMany(r => r.GetComponentsInChildren<EnemyObject>()),
            e => e.GetComponent<uTools.TweenPosition>().enabled && !e.GetComponent<BoxCollider2D>().enabled);
        // The lose image follows about 1.6 s after the lose panel, and the Lose screen follows 2.6
        // s after that.
        Assert.False(Shown("LoseImage"));
        Wait(1.6f);
        Assert.True(Shown("LoseImage"));
        Assert.False(Shown("Result"));
        Wait(2.6f);
        Assert.True(Shown("Lose"));
        Assert.Equal(-1, Pref("inoue_clear"));
    }

    [Fact]
    public void Version2FoxGroupComesBelow200mATapKnocksAFoxAndATouchLoses()
    {
        Drive("InstaInoueButton2");
        Assert.True(Shown("Telop2"));
        // After 29.5 s of acceleration the fox group is still hidden. One more second shows it and
        // switches the music, the point the fact's name ties to passing below 200m.
        Hold("AccelButton", 29.5f);
        Assert.False(Shown("FoxGroup"));
        Hold("AccelButton", 1);
        Assert.True(Shown("FoxGroup"));
        Assert.Equal("BATTLE_VOICE", Session.Bgm());
        // Tapping a fox knocks only that fox. Fox2 is left to reach the car within 5 s, is knocked
        // by the touch, and the run is lost.
        Tap("Fox1");
        Assert.True(Knocked("Fox1"));
        Assert.True(Session.Find("Fox1").GetComponent<uTools.TweenPosition>().enabled);
        Assert.False(Knocked("Fox2"));
        Hold("AccelButton", 5);
        Assert.True(Knocked("Fox2"));
        Assert.True(Shown("LosePanel"));
        Wait(4.2f);
        Assert.True(Shown("Lose"));
    }

    [Fact]
    public void Version2WinSavesInoue2Clear()
    {
        Drive("InstaInoueButton2");
        // 33 s of acceleration brings all three foxes in. Once each is tapped away, 18 s more
        // reaches 0m, and the drive-off takes 1.1 s before the result tap.
        Hold("AccelButton", 33);
        Tap("Fox1");
        Tap("Fox2");
        Tap("Fox3");
        Hold("AccelButton", 18);
        Wait(1.1f);
        Tap("FinishAndResult");
        Wait(0.6f);
        Assert.Equal("win_inoue2", TextureOf("FinishBackground"));
        Assert.Equal(1, Pref("inoue2_clear"));
        Assert.Equal(-1, Pref("inoue_clear"));
    }

    [Fact]
    public void SpecialHintPausesWithTheInvincibilityPanelAndTheNextTouchDoesNotLose()
    {
        // With "inoue2=2" the special hint is offered in place of Hint3. Using it shows the
        // video-ad message in Output and raises the pref to 3.
        Drive("InstaInoueButton2", "inoue2=2");
        Hold("AccelButton", 31);
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Assert.True(Shown("HintSpecial"));
        Assert.False(Shown("Hint3"));
        Tap("HintSpecial");
        Assert.Contains("AdStir video plays to the end", Output);
        Assert.True(Shown("MutekiPanel"));
        Assert.False(Shown("HintPanel"));
        // The game stays paused at time scale 0 while the invincibility panel is up and resumes at
        // 1 when it closes.
        Assert.Equal(0, Time.timeScale);
        Tap("MutekiPanelClose");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, Pref("inoue2"));
        // The Fox2 touch still knocks the fox but does not lose. _mutekiMode is off afterwards, so
        // the mode does not outlast that touch.
        Hold("AccelButton", 4);
        Assert.True(Knocked("Fox2"));
        Assert.False(Shown("LosePanel"));
        Assert.False(InstaInoueSceneManager.Instance._mutekiMode);
    }

    [Fact]
    public void TheCarStaysWithinTheRoad()
    {
        Drive("InstaInoueButton");
        Wait(1);
        // The car starts at y -400 and 4 s of acceleration stops it between 490 and 500. One
        // second of steering pins x at -250 on the left and 250 on the right.
        Assert.Equal(-400, Car.y, 1);
        Hold("AccelButton", 4);
        Assert.InRange(Car.y, 490, 500);
        Hold("LeftButton", 1);
        Assert.Equal(-250, Car.x, 1);
        Hold("RightButton", 1);
        Assert.Equal(250, Car.x, 1);
        Assert.False(Shown("LosePanel"));
    }

    [Theory]
    [InlineData(0.1f, false)]
    [InlineData(0.7f, true)]
    public void InvincibilityCoversTouchesForHalfASecond(float gap, bool lost)
    {
        Drive("InstaInoueButton2", "inoue2=2");
        Hold("AccelButton", 31);
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Tap("HintSpecial");
        Tap("MutekiPanelClose");
        // Accelerates in 0.05 s steps, for up to 5 s, until Fox2 has touched the car and used up
        // the invincibility.
        for (int i = 0; i < 100 && !Knocked("Fox2"); i++) Hold("AccelButton", 0.05f);
        // The car then steers into Fox1 after the gap. A 0.1 s gap still falls inside the
        // half-second cover and does not lose. A 0.7 s gap falls outside it and loses.
        Wait(gap);
        Hold("LeftButton", 0.2f);
        Assert.True(Knocked("Fox1"));
        Wait(0.1f);
        Assert.Equal(lost, Shown("LosePanel"));
    }
}
