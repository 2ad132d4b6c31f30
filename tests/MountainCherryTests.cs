/*
 * Covers a car escape stage with two variants, each with its own clear flag. Play goes from stage
 * select with any extra prefs, skips the opening and closes both tutorial panels. Tapping a door
 * sets the car texture and opens a confirm popup, except the trunk in the second variant.
 * Confirming picks a finish by seat, and in the second variant also by which fox heads were placed
 * on lawyer and player. PickHeads collects both heads without placing them. Choose confirms a door
 * and waits out the finish.
 */
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MountainCherryTests : GameTest
{
    /// <summary>The stage from stage select, opening skipped, tutorial closed.</summary>
    void Play(string button, params string[] prefs)
    {
        // "clearcount=10" is always first. The first-visit facts do not call Play, so they see the
        // opening and tutorial.
        Prefs(new[] { "clearcount=10" }.Concat(prefs).ToArray());
        Start("StageSelect");
        Tap(button);
        Wait(1);
        Tap("TapSkipOpening");
        Tap("TapObject1");
        Tap("TapObject2");
    }

    void PickHeads()
    {
        // Each head takes two taps, the discoverer and then the head object, followed by closing
        // the popup. The second head uses the "2" names and the same close button.
        Tap("GetFoxDiscocer");
        Tap("GetFoxheadobject");
        Tap("GetTibettoClose");
        Tap("GetFoxDiscocer2");
        Tap("GetFoxheadobject2");
        Tap("GetTibettoClose");
    }

    void Choose(string door)
    {
        Tap(door);
        Tap("SelectPopupOK");
        // 2.6 s is the same wait after which the losing seats show Lose.
        Wait(2.6f);
    }

    [Fact]
    public void FirstVisitPlaysTheOpeningThenTheTutorialStepsAndCloses()
    {
        Start("StageSelect");
        Tap("MountainCherryButton");
        Wait(1);
        Assert.Equal("不倫現場から脱出せよ！", TextOf("StageTitle"));
        Assert.Equal("DOTABATA", Session.Bgm());
        Assert.True(Shown("Opening"));
        Assert.False(Shown("Tutorial"));
        // At 1 s the opening is still running with OLChara's animator disabled. At 2 s the opening
        // is gone and the first tutorial panel shows behind a half-faded black panel. By 4 s that
        // panel is hidden.
        Wait(1);
        Assert.False(Session.Find("OLChara").GetComponent<Animator>().enabled);
        Wait(1);
        Assert.False(Shown("Opening"));
        Assert.True(Shown("TutorialPanel1"));
        Assert.InRange(Session.Find("BlackFadePanel").GetComponent<Image>().color.a, 0.01f, 0.99f);
        Wait(2);
        Assert.False(Shown("BlackFadePanel"));
        Tap("TapObject1");
        Assert.False(Shown("TutorialPanel1"));
        Assert.True(Shown("TutorialPanel2"));
        Tap("TapObject2");
        // A short wait after the second panel lets the tutorial close.
        Wait(0.1f);
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void TapSkipsTheOpeningAndARetrySkipsOpeningAndTutorial()
    {
        Start("StageSelect");
        Tap("MountainCherryButton");
        Wait(1);
        Tap("TapSkipOpening");
        Wait(0.1f);
        Assert.False(Shown("Opening"));
        Assert.True(Shown("Tutorial"));
        // A retry reloads the same scene without the opening or tutorial, and the black fade still
        // ends within 2 s.
        Tap("MenuPanelOpen");
        Tap("RetryButton");
        Wait(1);
        Assert.Equal("MountainCherry", Scene);
        Assert.False(Shown("Opening"));
        Assert.False(Shown("Tutorial"));
        Wait(2);
        Assert.False(Shown("BlackFadePanel"));
    }

    [Fact]
    public void DoorsOpenTheConfirmPopupAndTheTrunkWins()
    {
        Play("MountainCherryButton");
        Tap("FrontDoor");
        Assert.Equal("car_front", TextureOf("Car"));
        Assert.Equal("助手席", TextOf("SelectConfirmTitle"));
        Assert.Equal("あえて堂々としてみる？", TextOf("SelectConfirmDescription"));
        // Cancel only hides the popup, so another door can be tried.
        Tap("SelectPopupCancel");
        Assert.False(Shown("SelectConfirmPopup"));
        Tap("BackDoor");
        Assert.Equal("car_back", TextureOf("Car"));
        Assert.Equal("後ろなら大丈夫かも", TextOf("SelectConfirmDescription"));
        Tap("SelectPopupCancel");
        Tap("TrunkDoor");
        Assert.Equal("トランク", TextOf("SelectConfirmTitle"));
        // In the first variant the trunk wins: finishcar2 and the clear animator state at once,
        // confetti and the victory sound by 0.6 s, and the win background 2 s later.
        Tap("SelectPopupOK");
        Assert.False(Shown("SelectConfirmPopup"));
        Assert.Equal("finishcar2", TextureOf("FinishCar"));
        Assert.Equal("MountainCherry2Clear", Session.Find("Stage2Finish").GetComponent<Animator>().currentState);
        Wait(0.6f);
        Assert.True(Shown("Kamihubuki"));
        Assert.Contains("SE: VICTORY", Output);
        Wait(2);
        Assert.Equal("win_yamasio", TextureOf("FinishBackground"));
        Assert.Equal(1, Pref("yamasio_clear"));
        Assert.Equal(-1, Pref("yamasio2_clear"));
    }

    [Theory]
    [InlineData("FrontDoor", "finishcar0", "scoop0")]
    [InlineData("BackDoor", "finishcar1", "scoop1")]
    public void ASeatLosesWithItsResultTextures(string door, string car, string photo)
    {
        Play("MountainCherryButton");
        Tap(door);
        // The front seat finishes with finishcar0 and scoop0, and the back seat with finishcar1
        // and scoop1. Both reach the game-over state.
        Tap("SelectPopupOK");
        Assert.Equal(car, TextureOf("FinishCar"));
        Assert.Equal(photo, TextureOf("ScoopPhoto"));
        Assert.Equal("MountainCherry2GameOver", Session.Find("Stage2Finish").GetComponent<Animator>().currentState);
        Wait(2.6f);
        Assert.True(Shown("Lose"));
        Assert.False(Shown("Kamihubuki"));
        Assert.Equal(-1, Pref("yamasio_clear"));
    }

    [Fact]
    public void FoxHeadsAreFoundPickedAndPutOnBothThenASeatWins()
    {
        Play("MountainCherryButton2");
        Assert.False(Shown("foxhead"));
        Tap("GetFoxDiscocer");
        // The first tap disables only the discoverer's Image. Tapping the head then hides the
        // discoverer and shows the head in the inventory along with its popup.
        Assert.False(Session.Find("GetFoxDiscocer").GetComponent<Image>().enabled);
        Tap("GetFoxheadobject");
        Assert.False(Shown("GetFoxDiscocer"));
        Assert.True(Shown("foxhead"));
        Assert.True(Shown("TibettoGetPopup"));
        Tap("GetTibettoClose");
        Assert.False(Shown("TibettoGetPopup"));
        Tap("GetFoxDiscocer2");
        Tap("GetFoxheadobject2");
        Assert.True(Shown("foxhead2"));
        Tap("GetTibettoClose");
        // A head dropped on its target shows a FoxHead under that target and hides the inventory
        // head.
        Drag("foxhead", "lawyer");
        Assert.True(Shown("lawyer/FoxHead"));
        Assert.False(Shown("foxhead"));
        Drag("foxhead2", "player");
        Assert.True(Shown("player/FoxHead"));
        // With both heads placed, even the front seat wins the second variant.
        Choose("FrontDoor");
        Assert.Equal("win_yamasio2", TextureOf("FinishBackground"));
        Assert.Equal(1, Pref("yamasio2_clear"));
        Assert.Equal(-1, Pref("yamasio_clear"));
    }

    [Fact]
    public void TrunkTrapTumblesBothAndLoses()
    {
        Play("MountainCherryButton2");
        // In the second variant the trunk skips the popup and springs the fox trap. At 1.3 s both
        // figures lie at 90 degrees on z with the kick sound, and Lose follows a second later.
        Tap("TrunkDoor");
        Assert.False(Shown("SelectConfirmPopup"));
        Assert.Equal("car_trunk", TextureOf("Car"));
        Assert.Equal("trapfox", Session.Find("TrapFox").GetComponent<Animator>().currentState);
        Wait(1.3f);
        Assert.Equal(90, Session.Find("lawyer").transform.localEulerAngles.z, 1);
        Assert.Equal(90, Session.Find("player").transform.localEulerAngles.z, 1);
        Assert.Contains("SE: KICK", Output);
        Wait(1);
        Assert.True(Shown("Lose"));
        Assert.Equal(-1, Pref("yamasio2_clear"));
    }

    [Theory]
    [InlineData("lawyer", "FrontDoor", "finishcar1", "scoop3", "newspaper0")]
    [InlineData("player", "FrontDoor", "finishcar2", "scoop4", null)]
    [InlineData("", "FrontDoor", "finishcar0", "scoop5", null)]
    [InlineData("lawyer player", "BackDoor", "finishcar6", null, null)]
    [InlineData("lawyer", "BackDoor", "finishcar5", "scoop0", "newspaper0")]
    [InlineData("player", "BackDoor", "finishcar4", "scoop2", "newspaper1")]
    [InlineData("", "BackDoor", "finishcar3", "scoop1", null)]
    public void FinishImagePatternCheckPicksTheResultByHeadsAndSeat(string heads, string door, string car, string photo, string paper)
    {
        Play("MountainCherryButton2");
        PickHeads();
        // Placement goes by substring, so "" places neither head.
        if (heads.Contains("lawyer")) Drag("foxhead", "lawyer");
        if (heads.Contains("player")) Drag("foxhead2", "player");
        Choose(door);
        Assert.Equal(car, TextureOf("FinishCar"));
        Assert.Equal(photo, TextureOf("ScoopPhoto"));
        Assert.Equal(paper, TextureOf("ScoopNewsPaper"));
        Assert.Equal(heads == "lawyer player" ? 1 : -1, Pref("yamasio2_clear"));
        Assert.Equal(heads != "lawyer player", Shown("Lose"));
    }

    [Fact]
    public void EachFoxHeadFitsOnlyItsOwnTarget()
    {
        Play("MountainCherryButton2");
        PickHeads();
        // Heads dropped on the wrong targets stay in the inventory, and no FoxHead shows on either
        // figure.
        Drag("foxhead", "player");
        Drag("foxhead2", "lawyer");
        Assert.True(Shown("foxhead"));
        Assert.True(Shown("foxhead2"));
        Assert.False(Shown("lawyer/FoxHead"));
        Assert.False(Shown("player/FoxHead"));
        Drag("foxhead2", "player");
        Assert.True(Shown("player/FoxHead"));
        // Once a head is placed, the player's collider is off and the lawyer's head stays in the
        // inventory.
        Assert.False(Session.Find("player").GetComponent<BoxCollider2D>().enabled);
        Assert.True(Shown("foxhead"));
    }
}
