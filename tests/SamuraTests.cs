/*
 * Drives the Samura stage through timed waits and taps. Panels slide in from the right, and each
 * tap on TapCheck knocks the nearest one away. The tests then check the clear, game-over and
 * result screens. Each wait length is set so that its assertion lands just before or just after
 * one of the stage's own timings.
 */
using Player;
using UnityEngine;
using Xunit;

public class SamuraTests : GameTest
{
    const string Panel = "SlideCollisionPanel(Clone)";

    [Fact]
    public void TappedPanelsSpinAwayAndTwentySecondsClear()
    {
        Start("StageSelect");
        Tap("SamuraButton");
        Wait(0.3f);
        Assert.Equal("さむらー", TextOf("StageStartTitle"));
        Wait(4.4f);
        Assert.False(Shown(Panel));
        Wait(0.6f);
        GameObject panel = Session.Find(Panel);
        while (panel.transform.localPosition.x > -550) Wait(0.1f);
        float x = panel.transform.localPosition.x;
        Tap("TapCheck");
        Assert.False(panel.GetComponent<BoxCollider2D>().enabled);
        Wait(0.1f);
        Assert.NotEqual(Quaternion.identity, panel.transform.rotation);
        Assert.True(panel.transform.localPosition.x > x);

        // Keep tapping as the panels come, to twenty seconds of play.
        for (int i = 0; i < 110; i++)
        {
            Tap("TapCheck");
            Wait(0.1f);
        }
        // Unity's overloaded == reports a destroyed GameObject as null, so this checks that the
        // first panel was destroyed after spinning away.
        Assert.True(panel == null);
        Assert.False(Shown("GameOverPanel"));
        Assert.True(Shown("ClearPanel"));
        Assert.False(Shown("SlidePanels"));
        Tap("ClearFinish");
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.False(Shown("Lose"));
    }

    [Fact]
    public void PanelReachingTheLeftEdgeLoses()
    {
        Start("Samura");
        Wait(7.9f);
        Assert.False(Shown("GameOverPanel"));
        Wait(0.2f);
        Assert.True(Shown("GameOverPanel"));
        Tap("GameOverFinish");
        Wait(0.6f);
        Assert.True(Shown("Lose"));
    }

    [Fact]
    public void SetSpeedHalvesThePanelsSpeed()
    {
        Start("Samura");
        Tap("SetSpeed");
        Wait(5);
        float x = Session.Find(Panel).transform.localPosition.x;
        Wait(1);
        // With the speed halved, the panel moves 250 units in one second. The last argument is a
        // decimal precision of 0, so both x values are compared after rounding to whole units.
        Assert.Equal(x - 250, Session.Find(Panel).transform.localPosition.x, 0);
    }
}
