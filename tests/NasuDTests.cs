/*
 * Covers an item stage. Tapping an item in the game view opens a popup, and OK stores the item in
 * the next menu slot and removes it from the view. Start then replays the slots one per tap,
 * showing each item on Rider. Views and popups open at scale one and close at scale zero, which
 * ScaleOf reads.
 */
using Player;
using UnityEngine;
using Xunit;

public class NasuDTests : GameTest
{
    static Vector3 ScaleOf(string name) => Session.Find(name).transform.localScale;

    /// <summary>An item's popup, then OK.</summary>
    void Get(string item)
    {
        Tap(item);
        // Each 0.4 s wait lets the popup finish opening or closing before the next tap.
        Wait(0.4f);
        Tap("OKButton");
        Wait(0.4f);
    }

    [Fact]
    public void PopupItemsFillTheMenuAndAShortReplayLoses()
    {
        Start("StageSelect");
        Tap("NasuDButton");
        Wait(1);
        Assert.Equal("ナスD", TextOf("StageStartTitle"));
        Tap("TopCriminalButtonEvent");
        Wait(0.4f);
        Assert.Equal(Vector3.one, ScaleOf("GameView"));
        Assert.Equal(Vector3.zero, ScaleOf("TopView"));

        Tap("senzai");
        Wait(0.4f);
        Assert.Equal(Vector3.one, ScaleOf("PopupBackground"));
        Assert.Equal("洗剤ゲット", TextOf("PopupTitle"));
        Assert.Equal("洗剤で体を洗って上げれる。汚れが少し落ちる", TextOf("PopupDescription"));
        Assert.Equal("senzai", TextureOf("PopupItemImage"));
        Tap("OKButton");
        Wait(0.4f);
        Assert.Equal(Vector3.zero, ScaleOf("PopupBackground"));
        Assert.Equal("senzai", TextureOf("Slot1"));
        Assert.False(Shown("GameView/senzai"));

        Tap("StartButtonEvent");
        // With a single slot filled, Rider shows it and the slot empties. After 1.1 s the rider is
        // gone and the lose image shows.
        Assert.Equal("senzai", TextureOf("Rider"));
        Assert.False(Shown("Slot1"));
        Wait(1.1f);
        Assert.False(Shown("Rider"));
        Assert.True(Shown("ResultPanel/LoseImage"));
        Assert.False(Shown("StartButtonEvent"));
        Wait(1.6f);
        Assert.True(Shown("Lose"));
    }

    [Fact]
    public void ReplayRidesTheFourSlotsInOrderAndWins()
    {
        Start("NasuD");
        Tap("TopCriminalButtonEvent");
        Get("tawashi");
        Get("hyouhaku");
        Get("senzai");
        Get("witfruit");
        Assert.Equal("witfruit", TextureOf("Slot4"));
        Assert.False(Shown("GameView/witfruit"));

        Tap("StartButtonEvent");
        // The items ride in the order they were picked, one per Start tap, with 1 s between.
        // Replaying all four in order wins.
        foreach (string item in new[] { "tawashi", "hyouhaku", "senzai", "witfruit" })
        {
            Assert.Equal(item, TextureOf("Rider"));
            Tap("StartButtonEvent");
            Wait(1);
        }
        Assert.True(Shown("ResultPanel/WinImage"));
        Assert.False(Shown("ResultPanel/LoseImage"));
        Wait(1.6f);
        Assert.True(Shown("TweetButton"));
        Assert.False(Shown("Lose"));
    }
}
