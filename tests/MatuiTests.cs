/*
 * Follows the dust-searching stage from stage select through the opening, description and
 * tutorial, and then plays it to a win. Dust objects are tapped away. The dust box moves. A
 * medicine find pauses time until its callback, and a drag discovery follows. Clearing more dust
 * finally reveals the woman, and tapping her wins. The later facts begin with MatuiToPlay and
 * check the time limit, the fox trap and a retry.
 */
using Player;
using UnityEngine;
using Xunit;

public class MatuiTests : GameTest
{
    [Fact]
    public void FirstVisitPlaysTheOpeningThenSixKillsAndTheStashBringTheWomanAndAWin()
    {
        Start("StageSelect");
        Tap("MatuiButton");
        Wait(1);
        Assert.Equal("不倫の証拠を探しだせ！", TextOf("StageTitle"));
        Assert.Equal("HONWAKAPAPPA", Session.Bgm());
        Assert.True(Shown("Opening"));
        Wait(2.5f);
        Assert.False(Shown("Opening"));
        Tap("CloseDescription");
        Assert.True(Shown("Tutorial"));
        Tap("TutorialPanel");
        Wait(2.1f);
        Tap("Hokori(Clone)");
        Tap("Hokori(Clone)");
        Tap("Hokori(Clone)");
        // Three taps leave a dust object shown and the fourth tap removes it.
        Assert.True(Shown("Hokori(Clone)"));
        Tap("Hokori(Clone)");
        Assert.False(Shown("Hokori(Clone)"));

        Tap("DustBoxButton");
        // After one tap the dust box sits at x -200.
        Assert.Equal(-200, Session.Find("DustBoxButton").transform.localPosition.x);
        Tap("KusuriDiscover");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("QuestionMark"));
        Tap("KusuriDiscoverCallBack");
        Assert.Equal(1, Time.timeScale);
        Tap("DiscoverDrag");
        Assert.True(Shown("DragDiscoverPanel"));
        // The woman is still hidden after 8.5 s. Twenty more dust taps bring up WomanDiscover.
        Wait(8.5f);
        Assert.False(Shown("Woman"));
        for (int i = 0; i < 20; i++) Tap("Hokori(Clone)");
        Wait(0.1f);
        Assert.True(Shown("WomanDiscover"));
        Tap("WomanDiscover");
        Wait(2.1f);
        Assert.True(Shown("ClearAnimation/Hokoris"));
        Wait(2.1f);
        // The clear animation runs and then time stops at scale 0 before the result shows. The win
        // leaves clearcount at 3.
        Assert.Equal(0, Time.timeScale);
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.Equal(1, Pref("matui_clear"));
        Assert.Equal(3, Pref("clearcount"));
    }

    [Fact]
    public void ThirtySecondsOfPlayEndInALoss()
    {
        MatuiToPlay();
        // Play is still running at 29.5 s. By 30.7 s the Lose screen shows and the flag stays -1.
        Wait(29.5f);
        Assert.False(Shown("Result"));
        Wait(1.2f);
        Assert.True(Shown("Lose"));
        Assert.Equal(-1, Pref("matui_clear"));
    }

    [Fact]
    public void FoxTrapKnocksMatuiDownAndLoses()
    {
        MatuiToPlay();
        Tap("foxtrapButton");
        Assert.Equal("foxattacktrap", Session.Find("Fox").GetComponent<Animator>().currentState);
        Wait(1.1f);
        // About 1.1 s after the trap is tapped, Matui's tween starts to knock him down.
        Assert.True(Session.Find("Matui").GetComponent<uTools.TweenPosition>().enabled);
        Wait(1.5f);
        Assert.True(Shown("Lose"));
    }

    [Fact]
    public void RetrySkipsOpeningDescriptionAndTutorial()
    {
        MatuiToPlay();
        Tap("MenuPanelOpen");
        Tap("RetryButton");
        Wait(1);
        // A retry reloads the same scene with the opening, description and tutorial all hidden and
        // _startGameMain already set.
        Assert.Equal("Matui", Scene);
        Assert.False(Shown("Opening"));
        Assert.False(Shown("Description"));
        Assert.False(Shown("Tutorial"));
        Assert.True(MatuiSceneManager.Instance._startGameMain);
    }
}
