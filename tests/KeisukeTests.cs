/*
 * Covers a stage where each guest has a button. Tapping a guest opens a popup with a line of text.
 * The left popup button closes it and leaves the guest open. The right button turns the guest down
 * and disables their button. TurnDown takes a space-separated list of guest letters and repeats
 * tap-and-right for each one. Start wins only when a, c, e, g and j are the ones turned down.
 */
using Player;
using UnityEngine.UI;
using Xunit;

public class KeisukeTests : GameTest
{
    /// <summary>
    /// A guest counts as open while their button is still interactable.
    /// </summary>
    static bool Open(string guest) => Session.Find(guest + "San").GetComponent<Button>().interactable;

    void TurnDown(string guests)
    {
        foreach (string g in guests.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            Tap(g + "San");
            Tap("PopupRightButtonAction");
            // The 0.4 s wait lets the popup close before the next guest is tapped.
            Wait(0.4f);
        }
    }

    [Fact]
    public void AGuestsLineOpensTurningDownDisablesThemAndTheRightFiveWin()
    {
        Start("StageSelect");
        Tap("KeisukeButton");
        Wait(1);
        Assert.Equal("小出恵介", TextOf("StageStartTitle"));
        Tap("cSan");
        Assert.True(Shown("PopupPanel"));
        Assert.StartsWith("あん？あんたいい男じゃないか。", TextOf("QAText"));
        Tap("PopupLeftButtonAction");
        Wait(0.4f);
        Assert.False(Shown("PopupPanel"));
        Assert.True(Open("c"));
        Tap("kSan");
        Assert.StartsWith("ねぇねぇ！おにごっこしようよ！", TextOf("QAText"));
        Tap("PopupLeftButtonAction");
        Wait(0.4f);

        TurnDown("a c e g j");
        Assert.False(Shown("PopupPanel"));
        Assert.False(Open("a") || Open("c") || Open("e") || Open("g") || Open("j"));
        Assert.True(Open("b") && Open("d") && Open("f") && Open("h") && Open("i") && Open("k"));
        Tap("StartButtonAction");
        Assert.True(Shown("ResultPanel/WinImage"));
        Assert.False(Shown("LoseImage"));
        // The result screen appears between 0.9 and 1.6 s after the win image.
        Wait(0.9f);
        Assert.False(Shown("Result"));
        Wait(0.7f);
        Assert.True(Shown("Result"));
        Assert.True(Shown("TweetButton"));
    }

    /// <summary>One of the five left open, or one of the four to keep turned down, loses.</summary>
    [Theory]
    [InlineData("a c e g")]
    [InlineData("a c e g j b")]
    public void AnyOfTheFiveLeftOpenOrOfTheFourTurnedDownLoses(string turnedDown)
    {
        // Loads the stage scene directly. "a c e g" leaves j open, and "a c e g j b" also turns
        // down b, so both rows lose.
        Start("Keisuke");
        TurnDown(turnedDown);
        Tap("StartButtonAction");
        Assert.False(Shown("ResultPanel/WinImage"));
        Assert.True(Shown("ResultPanel/LoseImage"));
        Wait(1.6f);
        Assert.True(Shown("Lose"));
    }
}
