/*
 * Covers the stage-select scene. It checks which stage buttons open by the saved clear count, the
 * notice for locked stages and the clear marks. It also checks paging of the Contents strip, the
 * sound switch and the idle sleep panel with its ads. The last test checks which scene and static
 * fields each button sets. ContentsX reads the strip's local x, which the arrow buttons shift in
 * steps of 900.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageSelectTests : GameTest
{
    const string Notice = "他ステージをクリアすると\n順番に解放されます";

    static float ContentsX => Session.Find("Contents").transform.localPosition.x;

    [Fact]
    public void FirstThreeStagesOpenAndALockedOneShowsTheNotice()
    {
        Start("StageSelect");
        Tap("YasumuraButton");
        // With no saved clears Yasumura lies beyond the first three stages, so its tap shows the
        // notice instead of loading a scene.
        Assert.Equal(Notice, TextOf("DescriptionText"));
        Tap("DescriptionClose");
        Assert.False(Shown("DescriptionPopup"));
        Assert.False(Shown("ToBeContinuePanel"));
        Tap("MatuiButton");
        Wait(0.3f);
        Assert.Equal("Matui", Scene);
    }

    [Fact]
    public void ClearCountOpensStagesUpToItAndFlagsShowClearMarks()
    {
        // clearcount=4 opens Sakaguti but not MountainCherryButton2 after it, and sakaguti_clear
        // alone makes the clear mark show.
        Prefs("clearcount=4", "sakaguti_clear=1");
        Start("StageSelect");
        Assert.True(Shown("SakagutiButton/ClearMark"));
        Assert.False(Shown("MatuiButton/ClearMark"));
        Assert.Equal(Color.white, Session.Find("SakagutiButton").GetComponent<Image>().color);
        Tap("MountainCherryButton2");
        Assert.True(Shown("DescriptionPopup"));
        Tap("DescriptionClose");
        Tap("SakagutiButton");
        Wait(0.3f);
        Assert.Equal("Sakaguti", Scene);
    }

    [Fact]
    public void TenClearsShowTheToBeContinuedPanel()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Assert.True(Shown("Contents/ToBeContinuePanel"));
        Tap("AskaButton");
        Wait(0.3f);
        Assert.Equal("ASKA", Scene);
    }

    [Fact]
    public void ArrowsPageByNineHundredAndTheLastChosenPageComesBack()
    {
        Start("StageSelect");
        Assert.False(Shown("LeftButton"));
        Tap("RightButton");
        Assert.Equal(-900, ContentsX);
        Assert.True(Shown("LeftButton"));
        Tap("RightButton");
        // After two right taps, a left tap returns the strip from -1800 to -900.
        Tap("LeftButton");
        Assert.Equal(-900, ContentsX);
        // From -900, eight more pages reach -8100, the last page, where the right arrow hides.
        for (int i = 0; i < 8; i++) Tap("RightButton");
        Assert.Equal(-8100, ContentsX);
        Assert.False(Shown("RightButton"));

        // Seven left taps from -8100 land on -1800. That page is restored after the round trip
        // through a stage and the menu.
        for (int i = 0; i < 7; i++) Tap("LeftButton");
        Tap("MatuiButton");
        Wait(1);
        Tap("MenuPanelOpen");
        Tap("StageSelectButton");
        Wait(1);
        Assert.Equal("StageSelect", Scene);
        Assert.Equal(-1800, ContentsX);
    }

    [Fact]
    public void SoundButtonSwitchesSoundOffAndOn()
    {
        Start("StageSelect");
        Tap("SoundButton");
        Assert.True(Shown("SoundButton/OffMark"));
        Assert.False(SoundManager.Instance.GetSoundOnOff());
        Assert.Null(Session.Bgm());
        Tap("SoundButton");
        Assert.False(Shown("SoundButton/OffMark"));
        Assert.Equal("HANNINNHA", Session.Bgm());
    }

    [Fact]
    public void IdleMinuteOpensTheSleepPanelAndClosingItShowsAnInterstitial()
    {
        Start("StageSelect");
        // Opening and closing the recommend panel at 59 s restarts the idle timer. The sleep panel
        // then needs a further full minute, not the 60 s counted from scene start.
        Wait(59);
        Tap("RecommendOpen");
        Assert.True(Shown("RecommendPanel"));
        Tap("RecommendClose");
        Assert.False(Shown("RecommendPanel"));
        Wait(59);
        Assert.False(Shown("SleepPanel"));
        Wait(1.2f);
        Assert.True(Shown("SleepPanel"));
        Assert.Equal(0, Time.timeScale);
        // While the sleep panel is up, the centre rectangle banner is the last output. Closing the
        // panel hides the banner before the interstitial plays.
        Assert.EndsWith("rectangle banner (Center) shown", Output.TrimEnd());
        Tap("CloseSleepPanel");
        Assert.False(Shown("SleepPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("rectangle banner (Center) hidden\n[ad] interstitial plays", Output.Replace("\r", ""));
    }

    [Fact]
    public void EveryButtonMovesToItsSceneWithItsFlags()
    {
        Prefs("clearcount=10");
        string[] scenes =
        {
            "MountainCherry", "InstaInoue", "Matui", "Yasumura", "Sakaguti", "MountainCherry2", "Toyotagiin",
            "Akira100Percent", "InstaInoue", "ASKA", "Hotel", "Narumiya", "Hukuyama", "Keisuke", "Missile",
            "NasuD", "Obokata", "Stalker", "Samura", "SentenceSpring",
        };
        string[] buttons =
        {
            "MountainCherryButton", "InstaInoueButton", "MatuiButton", "YasumuraButton", "SakagutiButton",
            "MountainCherryButton2", "ToyotagiinButton", "AkiraButton", "InstaInoueButton2", "AskaButton",
            "HotelButton", "NarumiyaButton", "HukuyamaButton", "KeisukeButton", "MissileButton", "NasuDButton",
            "ObokataButton", "StalkerButton", "SamuraButton", "LineSNSButton",
        };
        for (int i = 0; i < buttons.Length; i++)
        {
            Start("StageSelect");
            // Sets the skip-opening statics before each tap so that stages load straight to play.
            // ASKA clears its own flag on loading, as checked at index 9.
            MatuiSceneManager._skipOpening = MountainCherrySceneManager._skipOpening = ToyotagiinGameManager._OpeningSkip = ASKAGameManager._openingSkip = true;
            Tap(buttons[i]);
            Wait(0.3f);
            Assert.Equal(scenes[i], Scene);
            // The two MountainCherry buttons share one scene and differ by _stageNo, 1 or 2. The
            // two InstaInoue buttons differ the same way by _sceneVersion.
            if (i == 0 || i == 5) Assert.Equal(i == 0 ? 1 : 2, MountainCherrySceneManager._stageNo);
            if (i == 1 || i == 8) Assert.Equal(i == 1 ? 1 : 2, InstaInoueSceneManager._sceneVersion);
            // The first ten buttons store their own list index in _stageSelectNo.
            if (i < 10) Assert.Equal(i, StageSelectSceneManager._stageSelectNo);
            // At index 2 the Matui opening is checked as shown, even with its skip flag set above.
            if (i == 2) Assert.True(Shown("Opening"));
            if (i == 9) Assert.False(ASKAGameManager._openingSkip);
        }
    }
}
