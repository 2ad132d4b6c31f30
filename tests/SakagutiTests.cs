/*
 * Covers a fighting stage whose HP gauges and special gauge are read from transform x scale, where
 * 1 is full. ToTutorial reaches the two-page tutorial, and ToFight closes it to start the
 * 60-second fight. FightToFinisher attacks every 0.7 s for up to 60 rounds, until the ready sign
 * appears. Some facts call Enemy and Fighter directly to set gauges or force an attack or guard.
 */
using Player;
using UnityEngine;
using Xunit;

public class SakagutiTests : GameTest
{
    static EnemyGrapllingControl Enemy => Session.Find("Enemy").GetComponent<EnemyGrapllingControl>();
    static PlayerGrapllingControl Fighter => Session.Find("Player").GetComponent<PlayerGrapllingControl>();
    static float Gauge(string name) => Session.Find(name).transform.localScale.x;

    /// <summary>From stage select to the tutorial; the enemy idles until it closes.</summary>
    void ToTutorial()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap("SakagutiButton");
        Wait(2.5f);
    }

    void ToFight()
    {
        ToTutorial();
        Tap("tutorialPanel");
        Tap("tutorialPanel2");
    }

    /// <summary>Attacks whenever the player stands until the finisher's ready sign shows.</summary>
    void FightToFinisher()
    {
        ToFight();
        // 60 rounds of 0.7 s add up to 42 s, which stays inside the 60 s timer.
        for (int i = 0; i < 60 && !Shown("SkillOK"); i++)
        {
            Tap("AttackButton");
            Wait(0.7f);
        }
        Assert.True(Shown("SkillOK"));
    }

    [Fact]
    public void OpeningShowsTheTwoPageTutorialThenTheFightAndTimerStart()
    {
        ToTutorial();
        Assert.Equal("恐喝女を黙らせろ！", TextOf("StageTitle"));
        Assert.Equal("BATTLE_VOICE", Session.Bgm());
        Assert.False(Shown("Opening"));
        Assert.True(Shown("Tutorial1"));
        Wait(2);
        // The timer holds at 60 while the tutorial is open and reads 59 half a second after it
        // closes. Ten seconds later the enemy has punched and the player's HP is below full.
        Assert.Equal("60", TextOf("TimeLimitText"));
        Tap("tutorialPanel");
        Assert.True(Shown("Tutorial2"));
        Tap("tutorialPanel2");
        Assert.False(Shown("Tutorial"));
        Wait(0.5f);
        Assert.Equal("59", TextOf("TimeLimitText"));
        Wait(10);
        Assert.Contains("SE: PUNCH", Output);
        Assert.True(Gauge("PlayerHp") < 1);
    }

    [Fact]
    public void FinisherOnAWeakEnemyAtFullGaugeShowsTheWinPanelWhoseClipWins()
    {
        FightToFinisher();
        Assert.Equal(1, Gauge("PlayerSpecial"));
        Assert.True(Gauge("EnemyHp") < 0.1f);
        Tap("FinishAttackButton");
        Assert.True(Shown("WinPanel"));
        string time = TextOf("TimeLimitText");
        Wait(0.6f);
        // Split gives three pieces, so the knock-down sound has played twice by 0.6 s.
        Assert.Equal(3, Output.Split("SE: KNOCK_DOWN").Length);
        // The timer freezes once the win panel shows. Time stops about 2.1 s in, and the win
        // background appears by 2.7 s.
        Assert.Equal(time, TextOf("TimeLimitText"));
        Wait(1.5f);
        Assert.Equal(0, Time.timeScale);
        Wait(0.6f);
        Assert.Equal("win_sakaguti", TextureOf("FinishBackground"));
        Assert.Equal(1, Pref("sakaguti_clear"));
    }

    [Fact]
    public void MashingTheReadySignElevenTimesShowsTheWinPanelAndTheResultTapWinsForGood()
    {
        FightToFinisher();
        // Ten taps on the ready sign are not enough and the eleventh shows the win panel. After
        // the result tap, 45 s more brings no loss, so the timer no longer ends the run.
        for (int i = 0; i < 10; i++) Tap("SkillOK");
        Assert.False(Shown("WinPanel"));
        Tap("SkillOK");
        Assert.True(Shown("WinPanel"));
        Tap("StageResultTap");
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.Equal(1, Pref("sakaguti_clear"));
        Wait(45);
        Assert.False(Shown("LosePanel"));
        Assert.True(Shown("TweetButton"));
    }

    [Theory]
    [InlineData("early")]
    [InlineData("knockout")]
    [InlineData("timeout")]
    public void EarlyFinisherKnockoutOrTimeOutShowTheLosePanelWhoseClipLoses(string how)
    {
        ToFight();
        // For "early" the finisher is tapped at once. For "knockout" the player does nothing. For
        // "timeout" Guard is tapped every eighth step and 0.1 s passes on the other steps. The
        // loop runs at most 700 steps.
        if (how == "early") Tap("FinishAttackButton");
        for (int i = 0; i < 700 && !Shown("LosePanel"); i++)
        {
            if (how == "timeout" && i % 8 == 0) Tap("GuardButton");
            else Wait(0.1f);
        }
        Assert.True(Shown("LosePanel"));
        // Player HP reaches 0 only in the knockout row, and the timer reads "0" only in the
        // timeout row.
        Assert.Equal(how == "knockout", Gauge("PlayerHp") == 0);
        Assert.Equal(how == "timeout", TextOf("TimeLimitText") == "0");
        string time = TextOf("TimeLimitText");
        // The timer stays frozen while the lose clip plays. Time stops by 2.1 s and Lose shows 0.6
        // s later.
        Wait(2.1f);
        Assert.Equal(time, TextOf("TimeLimitText"));
        Assert.Equal(0, Time.timeScale);
        Wait(0.6f);
        Assert.True(Shown("Lose"));
        Assert.Equal(-1, Pref("sakaguti_clear"));
    }

    [Theory]
    [InlineData(true, false, "EnemyHp", 0.95f, 0.08f)]
    [InlineData(true, true, "EnemyHp", 0.99f, 0f)]
    [InlineData(false, false, "PlayerHp", 0.85f, 0f)]
    [InlineData(false, true, "PlayerHp", 0.99f, 0f)]
    public void HitsDealFiveOrFifteenAGuardTakesOneAndOnlyCleanPlayerHitsFillTheGauge(bool playerAttacks, bool guarded, string hp, float left, float special)
    {
        ToTutorial();
        if (playerAttacks)
        {
            if (guarded) Enemy.Guard();
            Tap("AttackButton");
        }
        else
        {
            if (guarded) Tap("GuardButton");
            Enemy.Attack();
        }
        Assert.Equal(left, Gauge(hp), 3);
        Assert.Equal(special, Gauge("PlayerSpecial"), 3);
    }

    [Theory]
    [InlineData(100, 90, false)]
    [InlineData(90, 91, true)]
    public void ReadySignNeedsAFullGaugeAndTheFinisherWinsFromNinetyPercentOnAnEnemyUnderTen(int special, int damage, bool wins)
    {
        ToFight();
        Fighter.ChangeSpecial(special);
        Enemy.Damage(damage);
        Wait(0.1f);
        // The ready sign stays hidden in both rows. In the first row, 90 damage with a full gauge
        // does not win. In the second row, 91 damage with a 90 gauge does win, so the finisher's
        // outcome does not depend on the ready sign.
        Assert.False(Shown("SkillOK"));
        Tap("FinishAttackButton");
        Assert.Equal(wins, Shown("WinPanel"));
        Assert.Equal(!wins, Shown("LosePanel"));
    }
}
