/*
 * Plays the Toyotagiin stage. An opening of typed text, a red telop and a tutorial come first. Car
 * actions then put items into inventory slots, and holders take items from slots and give them
 * back. The start button plays an ending animation chosen by what was prepared. ToPlay, Take,
 * MixTea and PlayLullaby chain the taps needed to reach each state, and Item reads the texture
 * name shown in a slot or holder. A win sets toyoda_clear to 1 and the win background; the other
 * endings tested set it to -1.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToyotagiinTests : GameTest
{
    const string OpeningText = "議員「この役立たずが！」\n秘書「…もう限界だ。今日こそ眠らせてやる」";

    /// <summary>
    /// Reaches play with every stage open. The first BlackPanel tap completes the typed opening and
    /// the second closes it. The telop tap and 1.1 s wait bring up the tutorial, which PanelClose
    /// dismisses.
    /// </summary>
    void ToPlay()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap("ToyotagiinButton");
        Wait(1);
        Tap("BlackPanel");
        Tap("BlackPanel");
        Tap("RedTelop");
        Wait(1.1f);
        Tap("PanelClose");
    }

    void Take(string action)
    {
        // Closes the popup that the collecting action opens, so that later taps reach the scene.
        Tap(action);
        Tap("CommonPopupClose");
    }

    /// <summary>The tea into holder 2 (its towel-fox goes to slot 2), then the pill onto it.</summary>
    void MixTea()
    {
        Take("WaterAction");
        // The empty-handed tap gives Holder2's item to the next free slot, slot 2 here since the
        // tea holds slot 1, which leaves Holder2 free for the tea.
        Tap("Holder2");
        Drag("Slot1", "Holder2");
        Tap("DrawerOpenAction");
        Take("PillGetAction");
        // The pill lands in slot 1 again because the tea left it free. Dropping it on the tea in
        // Holder2 mixes it in.
        Drag("Slot1", "Holder2");
    }

    /// <summary>The towel from slot 1 rubs the dirt twice; the lullaby found is played.</summary>
    void PlayLullaby()
    {
        Take("TaoruGetAction");
        Drag("Slot1", "yogore");
        Drag("Slot1", "yogore");
        Take("SleepMusicGetAndFinish");
        Tap("MusicOnAction");
        Tap("SleepMusicSoundPanel");
    }

    /// <summary>
    /// Null when the image has no texture, which is how empty slots and holders read.
    /// </summary>
    static string Item(string name) => Session.Find(name).GetComponent<RawImage>().texture?.name;

    [Fact]
    public void FirstVisitTypesTheOpeningShowsTheTelopAndTutorialAndARetrySkipsThem()
    {
        Prefs("clearcount=10");
        Start("StageSelect");
        Tap("ToyotagiinButton");
        Wait(1);
        Assert.Equal("パワハラ議員を眠らせろ！", TextOf("StageTitle"));
        Assert.Equal("HANNINNHA", Session.Bgm());
        Assert.Contains("SE: KEY_BOARD", Output);
        // Mid-typing, the shown text is a proper prefix of the full opening. The first tap
        // completes it, and the second closes it and brings the telop.
        Assert.StartsWith(TextOf("OpeningText"), OpeningText);
        Assert.NotEqual(OpeningText, TextOf("OpeningText"));
        Tap("BlackPanel");
        Assert.Equal(OpeningText, TextOf("OpeningText"));
        Assert.False(Shown("RedTelop"));
        Tap("BlackPanel");
        Assert.False(Shown("OpeningText"));
        Assert.True(Shown("RedTelop"));
        Tap("RedTelop");
        // The tutorial comes between 0.9 and 1.1 s after the telop tap, once the opening has
        // hidden.
        Wait(0.9f);
        Assert.False(Shown("Tutorial"));
        Wait(0.2f);
        Assert.False(Shown("Opening"));
        Assert.True(Shown("Tutorial"));
        Tap("PanelClose");
        Wait(0.1f);
        Assert.False(Shown("Tutorial"));

        Tap("MenuPanelOpen");
        // A retry reloads the stage with neither the opening nor the tutorial.
        Tap("RetryButton");
        Wait(1);
        Assert.Equal("Toyotagiin", Scene);
        Assert.False(Shown("Opening"));
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void CarActionsFillSlotsOpenPopupsAndTheTowelUncoversTheLullaby()
    {
        ToPlay();
        Tap("ArrowRight");
        // The arrows jump the car scroll to its ends: 1 on the right and 0 on the left.
        Assert.Equal(1, Session.Find("Car").GetComponent<ScrollRect>().horizontalNormalizedPosition);
        Tap("ArrowLeft");
        Assert.Equal(0, Session.Find("Car").GetComponent<ScrollRect>().horizontalNormalizedPosition);

        Tap("DrawerOpenAction");
        Assert.Equal("drawer_open", TextureOf("Drawer"));
        Tap("PillGetAction");
        Assert.True(Shown("YokunemuruPopup"));
        Tap("CommonPopupClose");
        Assert.False(Shown("YokunemuruPopup"));
        // The pill takes slot 1 and the drawer label switches to Close. The tea then takes slot 2,
        // and its action hides.
        Assert.Equal("kusuri", Item("Slot1"));
        Assert.Equal("Close", TextOf("DrawerText"));
        Tap("DrawerOpenAction");
        Assert.Equal("drawer_close", TextureOf("Drawer"));
        Take("WaterAction");
        Assert.Equal("otya", Item("Slot2"));
        Assert.False(Shown("WaterAction"));

        Tap("KeyOpenAction");
        Assert.True(Shown("Messages/OpenDoorMessage(Clone)"));
        // The key action alternates between the open-door and close-door messages, and both are
        // gone within 2.1 s.
        Tap("KeyOpenAction");
        Assert.True(Shown("Messages/CloseDoorMessage(Clone)"));
        Wait(2.1f);
        Assert.False(Shown("OpenDoorMessage(Clone)"));
        Assert.False(Shown("CloseDoorMessage(Clone)"));

        Tap("rockGetAction");
        Tap("rockGetAndFinish");
        Assert.True(Shown("RockPopup"));
        Tap("CommonPopupClose");
        Assert.False(Shown("rockGetAndFinish"));

        Take("TaoruGetAction");
        Assert.Equal("taoru", Item("Slot3"));
        // The towel in slot 3 needs two rubs, since the dirt is still shown after one.
        Drag("Slot3", "yogore");
        Assert.True(Shown("yogore"));
        Drag("Slot3", "yogore");
        Assert.False(Shown("yogore"));
        Tap("SleepMusicGetAndFinish");
        Assert.True(Shown("KomoriutaPopup"));
        Tap("CommonPopupClose");

        Tap("MusicOnAction");
        Wait(0.4f);
        Assert.Equal(Vector3.one, Session.Find("MusicPanel").transform.localScale);
        // Once the rock has been taken, its sound panel is unlocked. Each sound panel sets its own
        // BGM track.
        Assert.False(Shown("RockSoundPanel/Lock"));
        Tap("RockSoundPanel");
        Assert.Equal("DOTABATA", Session.Bgm());
        Tap("MusicOnAction");
        Tap("SleepMusicSoundPanel");
        Assert.Equal("BOTIBOTI", Session.Bgm());
    }

    [Fact]
    public void SlotsDropIntoEmptyHoldersThePillMixesIntoTheTeaAndHoldersGiveItemsBack()
    {
        ToPlay();
        Take("WaterAction");
        Tap("Holder2");
        // Holder2 starts with the fox item, which goes to slot 2 and leaves the holder empty.
        // Tapping it in the slot turns it into a plain towel and opens its popup.
        Assert.Null(Item("Holder2"));
        Assert.Equal("chibettotaoru", Item("Slot2"));
        Tap("Slot2");
        Assert.True(Shown("TibesunaTaoruGetPopup"));
        Tap("CommonPopupClose");
        Assert.Equal("taoru", Item("Slot2"));

        // A drop on an occupied holder is refused: slot 1 keeps the tea and Holder3 keeps its own
        // item.
        Drag("Slot1", "Holder3");
        Assert.Equal("otya", Item("Slot1"));
        Assert.Equal("chibetto", Item("Holder3"));
        Drag("Slot1", "Holder2");
        Assert.Equal("otya", Item("Holder2"));
        Assert.Null(Item("Slot1"));

        Tap("DrawerOpenAction");
        Take("PillGetAction");
        // The pill is refused by the empty Holder1 but mixes into the tea in Holder2. It then
        // shows under the Mixed child along with a speech bubble.
        Drag("Slot1", "Holder1");
        Assert.Equal("kusuri", Item("Slot1"));
        Assert.Null(Item("Holder1"));
        Drag("Slot1", "Holder2");
        Assert.Null(Item("Slot1"));
        Assert.Equal("kusuri", Item("Holder2/Mixed"));
        Assert.True(Shown("KusuriMazetaHukidasi"));

        // Tapping a filled holder gives its item back to the first free slot, slot 1 here.
        Tap("Holder3");
        Assert.Equal("chibetto", Item("Slot1"));
        Assert.Null(Item("Holder3"));
    }

    [Fact]
    public void TheTowelThatWasAFoxOpensOnlyTheTowelPopup()
    {
        ToPlay();
        Tap("Holder2");
        Tap("Slot1");
        Tap("CommonPopupClose");
        Assert.Equal("taoru", Item("Slot1"));
        Tap("Slot1");
        Assert.True(Shown("TaoruPopup"));
        Assert.False(Shown("TibesunaTaoruGetPopup"));
        Tap("CommonPopupClose");
        Assert.False(Shown("TaoruPopup"));
    }

    /// <summary>
    /// A win needs the mixed tea, the lullaby and the item taken out of Holder3. Tea alone gives
    /// OtyaOnly, the lullaby alone gives UtaOnly, and neither gives None. Tea and lullaby with
    /// Holder3 left full also end in None.
    /// </summary>
    [Theory]
    [InlineData(true, true, true, "toyotagiinWinAnimation")]
    [InlineData(true, false, true, "OtyaOnlyLoseAnimation")]
    [InlineData(false, true, true, "UtaOnlyLoseAnimation")]
    [InlineData(false, false, true, "NoneLoseAnimation")]
    [InlineData(true, true, false, "NoneLoseAnimation")]
    public void StartWinsWithMixedTeaLullabyAndNoStuffedFoxElseTheEndingShowsWhatWasMissing(bool tea, bool lullaby, bool foxOut, string ending)
    {
        ToPlay();
        if (tea) MixTea();
        if (lullaby) PlayLullaby();
        if (foxOut) Tap("Holder3");
        Tap("StartButtonAction");
        Animator car = Session.Find("FinishAnimation").GetComponent<Animator>();
        // The car starts in its entry state and switches to the ending by 2.1 s. The finish
        // collision follows within another 2.1 s, and the result 0.6 s after that.
        Assert.Equal("carInAnimation", car.currentState);
        Wait(2.1f);
        Assert.Equal(ending, car.currentState);
        Wait(2.1f);
        Assert.True(Shown("FinishCollision"));
        Wait(0.6f);
        bool win = ending == "toyotagiinWinAnimation";
        Assert.Equal(win ? "win_toyoda" : "lose", TextureOf("FinishBackground"));
        Assert.Equal(win ? 1 : -1, Pref("toyoda_clear"));
    }
}
