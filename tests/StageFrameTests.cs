/*
 * Checks the frame shared by the stages, using the Matui stage. It covers the start overlay and
 * the header menu with its pause, sound and stage-select buttons. It also covers the idle sleep
 * panel and the hint menu, whose locked hints open only after a reward video. Each unlocked hint
 * raises a grade saved under the stage's own key. The finish screens are checked for a win and for
 * a loss. Saved values are set before a run with Prefs and read back with Pref, and ad and share
 * activity is checked through the text in Output.
 */
using System;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageFrameTests : GameTest
{
    [Fact]
    public void StartOverlayHidesWhenItsAnimationAndTitleTweenEnd()
    {
        // The start overlay is still up at 1.6 s and gone by 2.0 s.
        Start("Matui");
        Assert.True(Shown("StageStart"));
        Wait(1.6f);
        Assert.True(Shown("StageStart"));
        Wait(0.4f);
        Assert.False(Shown("StageStart"));
    }

    [Fact]
    public void HeaderMenuPausesSoundSwitchesAndIdleOpensSleepPanel()
    {
        Start("StageSelect");
        Tap("MatuiButton");
        // Sixty seconds without input is the edge: the sleep panel is not up at 60 s but is by
        // 60.5 s.
        Wait(60);
        Assert.False(Shown("SleepPanel"));
        Wait(0.5f);
        Assert.True(Shown("SleepPanel"));
        // The sleep panel pauses play by setting timeScale to 0. Closing it restores 1 and plays
        // an interstitial.
        Assert.Equal(0, Time.timeScale);
        Tap("CloseSleepPanel");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[ad] interstitial plays", Output);

        // Dismisses the description and tutorial overlays left from entering the stage, so the
        // header buttons can take taps.
        Tap("CloseDescription");
        Tap("TutorialPanel");
        Tap("MenuPanelOpen");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("MenuPanelOpen/Pressed"));
        Tap("MenuPanelClose");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("MenuPanel"));
        Tap("SoundButton");
        Assert.True(Shown("SoundButton/OffMark"));
        // With sound off no BGM plays, and switching it back on resumes the stage's own track
        // rather than the stage-select one.
        Assert.Null(Session.Bgm());
        Tap("SoundButton");
        Assert.Equal("HONWAKAPAPPA", Session.Bgm());

        Tap("MenuPanelOpen");
        Tap("StageSelectButton");
        Wait(1);
        Assert.Equal("StageSelect", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LockedHintPlaysTheVideoThenShowsAndSavesUnderTheStageKey()
    {
        // Yasumura already has grade 1 while Matui has none. This shows that the hint unlocked
        // here is saved under matui and leaves yasumura unchanged.
        Prefs("yasumura=1");
        MatuiToPlay();
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Assert.True(Shown("Hint1"));
        Assert.False(Shown("Hint2"));
        Assert.False(Shown("Hint3"));
        Tap("Hint1");
        // A locked hint opens only once the reward video has played to the end. The hint text then
        // shows with time paused.
        Assert.Contains("AdStir video plays to the end", Output);
        Assert.StartsWith("ヒント１\n夫は番犬代わりに", TextOf("HintText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Pref("matui"));
        Assert.Equal(1, Pref("yasumura"));
        Tap("HintClose");
        Assert.Equal(1, Time.timeScale);

        // Counts the video messages so far, so the next check can prove that reopening the already
        // unlocked Hint1 plays no video.
        int videos = Output.Split("video plays").Length;
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Assert.True(Shown("Hint2"));
        Assert.False(Shown("Hint3"));
        Tap("Hint1");
        Assert.Equal(videos, Output.Split("video plays").Length);
        Assert.True(Shown("HintPanel"));
        Tap("HintClose");
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Tap("Hint2");
        Assert.StartsWith("ヒント２\nいつも見つかりたくないものは", TextOf("HintText"));
        // Unlocking Hint2 raises the saved grade from 1 to 2, and each unlock offers one more hint
        // in the menu.
        Assert.Equal(2, Pref("matui"));
        Tap("HintClose");
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Tap("HintConfirmCancel");
        Assert.False(Shown("HintConfirmPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WithoutAReadyVideoOnlyUnlockedHintsStayUsable()
    {
        Prefs("matui=1");
        // The environment switch leaves no video available. The finally block resets it so that
        // later tests get videos again.
        Environment.SetEnvironmentVariable("ADSTIR_NO_FILL", "1");
        try
        {
            MatuiToPlay();
            Tap("MenuPanelOpen");
            Tap("HintSelectPanelOpen");
            Assert.True(Shown("HintPrepareCheck"));
            Assert.Contains("Hint1  [tap]", Session.Show());
            // With no video ready, locked hints are greyed to half intensity and refuse taps,
            // while the already unlocked Hint1 still opens.
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Session.Find("Hint2").GetComponent<Image>().color);
            Assert.Equal("Hint2 cannot be tapped now", Session.Tap("Hint2"));
            Tap("Hint1");
            Assert.True(Shown("HintPanel"));
        }
        finally { Environment.SetEnvironmentVariable("ADSTIR_NO_FILL", null); }
    }

    [Fact]
    public void WinPausesShowsReviewThenResultSavesTheFlagAndTweets()
    {
        MatuiToPlay();
        // Makes 24 taps on the dust clones, then the discover taps; 4.1 s later the stage has
        // finished, with play paused and the bottom banner hidden.
        Wait(10.5f);
        for (int i = 0; i < 24; i++) Tap("Hokori(Clone)");
        Tap("KusuriDiscover");
        Tap("KusuriDiscoverCallBack");
        Tap("WomanDiscover");
        Wait(4.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("StageFinish/Panels"));
        Assert.Contains("banner (Bottom) hidden", Output);
        // The review panel comes first. Its link opens the store page, and 0.6 s later the result
        // shows with time running again.
        Tap("ReviewOpenURL");
        Assert.Contains("[open url] https://play.google.com/store/apps/details?id=", Output);
        Wait(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("win_matui", TextureOf("FinishBackground"));
        Assert.False(Shown("ReviewPanel"));
        Assert.False(Shown("Lose"));
        Assert.Equal(1, Pref("matui_clear"));
        // The win sets matui_clear to 1 and raises clearcount, which reads 3 here.
        Assert.Equal(3, Pref("clearcount"));
        Tap("TweetButton");
        Wait(0.1f);
        // The share line carries text with a hashtag, the store address and the path of a saved
        // screenshot.
        Assert.Matches(@"\[share\] text: \S+ #\S+  \| url: https://play\.google\.com/store/apps/details\?id=\S+ \| image: \S+/screenshot\.png", Output);
        Tap("HintButton");
        Assert.True(Shown("HintSelectPanel"));
        Tap("HintConfirmCancel");
        Tap("RetryButton");
        Wait(1);
        Assert.Equal("Matui", Scene);
        Assert.Contains("banner (Bottom) shown", Output);
    }

    [Fact]
    public void LossShowsTheLoseBackgroundWithoutTweetAndReturnsToStageSelect()
    {
        MatuiToPlay();
        // Waiting 31 s without any finds ends the stage in a loss.
        Wait(31);
        Assert.Equal("lose", TextureOf("FinishBackground"));
        Assert.True(Shown("Lose"));
        Assert.False(Shown("TweetButton"));
        Assert.Equal(-1, Pref("clearcount"));
        Tap("StageSelectButton");
        Wait(1);
        Assert.Equal("StageSelect", Scene);
    }

    /// <summary>
    /// clearcount stays at 10 once it is there. It also does not rise for a stage whose clear flag
    /// is already set, so 5 stays 5.
    /// </summary>
    [Theory]
    [InlineData(new[] { "clearcount=10" }, 10)]
    [InlineData(new[] { "clearcount=5", "matui_clear=1" }, 5)]
    public void ClearCountRisesOncePerStageAndStopsAtTen(string[] saved, int expected)
    {
        Prefs(saved);
        WinMatui();
        Assert.Equal(expected, Pref("clearcount"));
        Assert.Equal(1, Pref("matui_clear"));
    }
}
