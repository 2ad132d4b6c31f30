/*
 * Covers a stage of three tap events and a start button. The win depends on the TV screen having
 * finished scaling away before Start is tapped. After the consent tap the screen's x scale is
 * partway down at 0.5 s, and the screen is hidden by 1.1 s.
 */
using Player;
using UnityEngine;
using Xunit;

public class NarumiyaTests : GameTest
{
    [Fact]
    public void CurtainRemoteAndPlugThenStartShowsTheWinImageAndWins()
    {
        Start("StageSelect");
        Tap("NarumiyaButton");
        Wait(1);
        Assert.Equal("成宮", TextOf("StageStartTitle"));
        Tap("CurtainEvent");
        Assert.True(Shown("Curtain1") && Shown("Curtain2") && Shown("Narumiya"));
        Tap("RemoteEvent");
        Tap("ConsentEvent");
        Wait(0.5f);
        Assert.InRange(Session.Find("TvScreen").transform.localScale.x, 0.1f, 0.9f);
        Wait(0.6f);
        Assert.False(Shown("TvScreen"));
        Assert.False(Shown("ConsentEvent"));

        Tap("StartButtonAction");
        // The result panel appears between 0.4 and 0.6 s after Start.
        Wait(0.4f);
        Assert.False(Shown("ResultPanel"));
        Wait(0.2f);
        Assert.True(Shown("ResultPanel/WinImage"));
        Wait(1.6f);
        Assert.True(Shown("Result"));
        Assert.True(Shown("TweetButton"));
    }

    [Fact]
    public void StartWhileTheScreenStillScalesAwayShowsTheLoseImageAndLoses()
    {
        Start("Narumiya");
        Tap("CurtainEvent");
        Tap("ConsentEvent");
        // Start is tapped at once, without the remote. At 0.6 s the TV is still shown and the lose
        // image is up.
        Tap("StartButtonAction");
        Wait(0.6f);
        Assert.True(Shown("TvScreen"));
        Assert.True(Shown("ResultPanel/LoseImage"));
        Assert.False(Shown("WinImage"));
        Wait(1.6f);
        Assert.True(Shown("Lose"));
    }
}
