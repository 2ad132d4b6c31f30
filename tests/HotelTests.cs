/*
 * Drives the Hotel stage with taps and waits, reading each object's Animator state and the
 * runner's world x to check the outcome. The fact follows one winning run from stage select with
 * its timings, and the theory plays the hazard taps in several orders to decide between a jump and
 * a fall.
 */
using Player;
using UnityEngine;
using Xunit;

public class HotelTests : GameTest
{
    /// <summary>
    /// Session.Find gives null for an object that is not shown, so calling this on a hidden object
    /// throws instead of failing an assertion.
    /// </summary>
    static string State(string name) => Session.Find(name).GetComponent<Animator>().currentState;
    static float RunnerX => Session.Find("TargetPerson").transform.position.x;

    [Fact]
    public void CatGarbageBananaAndClimberThenTheRunnerJumpsAtTheEdgeAndWins()
    {
        Start("StageSelect");
        Tap("HotelButton");
        Wait(1);
        Assert.Equal("ホテル", TextOf("StageStartTitle"));
        Tap("CatButtonAction");
        Assert.Equal("CatFall", State("Cat"));
        Tap("GarbageAction");
        Tap("BananaPeelAction");
        Assert.Equal("BananaPeelFall", State("BananaPeel"));
        Tap("ClimbingPersonAction");
        Assert.Equal("ClimbDown", State("ClimbingPerson"));
        Wait(1.1f);
        Assert.Equal("GarbageFall", State("GarbageContainer"));
        Assert.Equal("LayDown", State("ClimbingPerson"));

        Tap("StartButtonAction");
        Assert.False(Shown("StartButtonAction"));
        Wait(1);
        // One second into the run the runner is at x 480; it ends near 490 after a jump and near
        // 590 after a fall.
        Assert.InRange(RunnerX, 479, 481);
        Assert.Null(State("TargetPerson"));
        Wait(1.1f);
        Assert.Equal("TargetPersonJump", State("TargetPerson"));
        Wait(1.9f);
        // The Result panel is still hidden 4.0 s after the start tap (1 + 1.1 + 1.9) and shown by
        // 4.7 s, the same point the theory checks.
        Assert.False(Shown("Result"));
        Wait(0.7f);
        Assert.True(Shown("Result"));
        Assert.True(Shown("TweetButton"));
        Assert.False(Shown("Lose"));
        Assert.InRange(RunnerX, 489, 491);
    }

    /// <summary>The cat before the garbage, the banana before the climber's fall ends ("wait" lets it end).</summary>
    [Theory]
    [InlineData("GarbageAction ClimbingPersonAction BananaPeelAction CatButtonAction GarbageAction", true)]
    [InlineData("GarbageAction CatButtonAction BananaPeelAction ClimbingPersonAction", false)]
    [InlineData("CatButtonAction GarbageAction ClimbingPersonAction wait BananaPeelAction", false)]
    [InlineData("CatButtonAction GarbageAction", false)]
    [InlineData("BananaPeelAction ClimbingPersonAction", false)]
    public void BothConditionsInTheirOrderDecideTheJump(string steps, bool win)
    {
        Start("Hotel");
        // Steps are split on single spaces; the word wait becomes a 1.1 s wait and any other word
        // a tap, which fails the test if the session reports an error for it.
        foreach (string step in steps.Split(' '))
            if (step == "wait") Wait(1.1f);
            else Tap(step);
        Tap("StartButtonAction");
        Wait(2.1f);
        Assert.Equal(win ? "TargetPersonJump" : "TargetPersonFall", State("TargetPerson"));
        Wait(1);
        Assert.InRange(RunnerX, win ? 489 : 589, win ? 491 : 591);
        Wait(1.6f);
        Assert.True(Shown("Result"));
        Assert.Equal(!win, Shown("Lose"));
    }
}
