/*
 * Covers a two-screen stage. On screen one, three pieces are put in order by dragging one onto
 * another, and Start then either advances or ends in game over. Screen two counts down a timer and
 * needs fifteen taps on the collision target. ToScreenTwo makes the one swap that turns the
 * starting order into the winning one, then waits for the screen change.
 */
using Player;
using Xunit;

public class MissileTests : GameTest
{
    /// <summary>
    /// Order means local x, compared from left to right.
    /// </summary>
    static float X(string name) => Session.Find(name).transform.localPosition.x;

    void ToScreenTwo()
    {
        Drag("trump", "superman");
        Tap("StartButton");
        Wait(1.1f);
    }

    [Fact]
    public void SwapIntoOrderFireThenFifteenTapsOnScreenTwoClearTheStage()
    {
        Start("StageSelect");
        Tap("MissileButton");
        Wait(1);
        Assert.Equal("ミサイル", TextOf("StageStartTitle"));
        // The pieces start with trump left of superman. One drag swaps them into superman, trump,
        // untimissile.
        Assert.True(X("trump") < X("superman"));
        Drag("trump", "superman");
        Assert.True(X("superman") < X("trump") && X("trump") < X("untimissile"));
        Tap("StartButton");
        Assert.True(Shown("NextStage"));
        Assert.False(Shown("GameOver"));
        Wait(1.1f);
        Assert.False(Shown("Stage1"));
        Assert.False(Shown("NextStage"));
        Assert.True(Shown("Stage2"));
        Wait(2);
        // Two seconds into screen two the timer reads 57.
        Assert.Equal("57", TextOf("TimeText"));
        // Fourteen taps do not clear the stage and the fifteenth does.
        for (int i = 0; i < 14; i++) Tap("CollisionTap");
        Assert.False(Shown("Clear"));
        Tap("CollisionTap");
        Assert.True(Shown("Clear"));
        Wait(1.6f);
        Assert.True(Shown("Result"));
        Assert.True(Shown("TweetButton"));
        Assert.False(Shown("Lose"));
        Tap("ReviewPanelClose");
        // Even 59 s after the win, the run's timer does not turn the result into a loss.
        Wait(59);
        Assert.True(Shown("TweetButton"));
        Assert.False(Shown("Lose"));
    }

    [Fact]
    public void ScreenTwoIsLostWhenTheTimeRunsOutAndRetryPlaysAgain()
    {
        Start("Missile");
        ToScreenTwo();
        Wait(30);
        Tap("CollisionTap"); // a tap keeps the idle sleep panel away
        // 59.4 s in total runs the timer down to 0. The Lose screen follows within another 1.1 s.
        Wait(29.4f);
        Assert.Equal("0", TextOf("TimeText"));
        Assert.False(Shown("Result"));
        Wait(1.1f);
        Assert.True(Shown("Lose"));
        Tap("RetryButton");
        Wait(3);
        // After a retry the time scale is back at 1 and screen two starts its countdown again.
        Assert.Equal(1, UnityEngine.Time.timeScale);
        ToScreenTwo();
        Wait(2);
        Assert.Equal("57", TextOf("TimeText"));
    }

    /// <summary>Trump left of superman, or the missile left of trump, is game over.</summary>
    [Theory]
    [InlineData("")]
    [InlineData("superman trump untimissile trump")]
    public void AnyOtherOrderThanSupermanTrumpMissileIsGameOver(string drags)
    {
        Start("Missile");
        string[] d = drags.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Drags are read in pairs of source and target. "" keeps the starting order. The second
        // row swaps superman and trump into place and then swaps the missile with trump, putting
        // the missile left of trump.
        for (int i = 0; i < d.Length; i += 2) Drag(d[i], d[i + 1]);
        Tap("StartButton");
        Assert.False(Shown("NextStage"));
        Assert.True(Shown("GameOver"));
        Wait(1.6f);
        Assert.True(Shown("Lose"));
        Assert.False(Shown("Stage2"));
    }
}
