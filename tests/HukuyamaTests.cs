/*
 * Drives the Hukuyama stage: panel buttons swap which room panel is shown, pick-ups open pop-ups
 * that scale in and, on closing, put an item under Items, and dragging one item onto another
 * combines them. The scene manager's private event bits are read by reflection from its singleton,
 * so the tests can check which events a sequence set.
 */
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

public class HukuyamaTests : GameTest
{
    /// <summary>
    /// Unboxes straight to uint, so renaming the private field or changing its type breaks these
    /// tests with an exception.
    /// </summary>
    static uint Flags => (uint)typeof(HukuyamaSceneManager).GetField("_eventBitFlags", BindingFlags.NonPublic | BindingFlags.Instance)
        .GetValue(HukuyamaSceneManager.Instance);

    /// <summary>
    /// Reads only the x scale.
    /// </summary>
    static float Scale(string name) => Session.Find(name).transform.localScale.x;

    /// <summary>Opens a pick-up's pop-up, checks it scales in, closes it and lets it scale out.</summary>
    void Pick(string name)
    {
        Tap(name + "ObjectOpen");
        // At 0.15 s the pop-up must be part way in, and at 0.45 s exactly 1, so the scale-in has
        // to finish inside that span and land on 1 rather than near it.
        Wait(0.15f);
        Assert.InRange(Scale(name + "Popup"), 0.1f, 0.9f);
        Wait(0.3f);
        Assert.Equal(1, Scale(name + "Popup"));
        Tap(name + "ObjectClose");
        Wait(0.4f);
        Assert.False(Shown(name + "Object"));
    }

    [Fact]
    public void DoorRoomAndEntranceSwitchTheOneVisiblePanel()
    {
        Start("StageSelect");
        Tap("HukuyamaButton");
        Wait(1);
        Assert.Equal("ふくやま", TextOf("StageStartTitle"));
        Assert.True(Shown("DoorPanel"));
        Tap("FromDoorToRoom");
        Assert.False(Shown("DoorPanel"));
        Assert.True(Shown("RoomPanel"));
        Tap("FromRoomToEntrance");
        Assert.False(Shown("RoomPanel"));
        Assert.True(Shown("EntrancePanel"));
        Tap("FromEntranceToRoom");
        Assert.False(Shown("EntrancePanel"));
        Tap("FromRoomToDoor");
        Assert.False(Shown("RoomPanel"));
        Assert.True(Shown("DoorPanel"));
    }

    [Fact]
    public void PopUpsScaleInAndClosingThemGrantsTheItemAndRemovesThePickUp()
    {
        Start("Hukuyama");
        Pick("DoorInput");
        Assert.True(Shown("DoorInputObjectOpen"));
        Tap("FromDoorToRoom");
        // Hammer is picked by hand so the close can be checked midway: 0.15 s after closing, the
        // pop-up is still scaling out but the hammer pick-up is already hidden.
        Tap("HammerObjectOpen");
        Wait(0.4f);
        Tap("HammerObjectClose");
        Wait(0.15f);
        Assert.InRange(Scale("HammerPopup"), 0.1f, 0.9f);
        Assert.False(Shown("hammer"));
        Wait(0.3f);
        Assert.False(Shown("HammerObject"));
        Assert.False(Shown("HammerObjectOpen"));
        Assert.True(Shown("Items/hammer"));
        Pick("Houki");
        Assert.True(Shown("Items/houki"));
        Pick("Password");
        Assert.False(Shown("PasswordObjectOpen"));
        // After DoorInput, Hammer, Houki and Password, the bits are exactly 2 | 32 = 34.
        Assert.Equal((uint)(2 | 32), Flags);
        Tap("FromRoomToEntrance");
        Pick("Gunte");
        Assert.True(Shown("Items/gunte"));

        Tap("FromEntranceToRoom");
        // The Death pop-up scales in like the others; it is never closed here.
        Tap("DeathObjectOpen");
        Wait(0.15f);
        Assert.InRange(Scale("DeathPopup"), 0.1f, 0.9f);
        Wait(0.3f);
        Assert.Equal(1, Scale("DeathPopup"));
    }

    [Fact]
    public void HammerOntoHoukiMakesTheStickAndTheStickOntoTimeCharaStopsTime()
    {
        Start("Hukuyama");
        Tap("FromDoorToRoom");
        Pick("Hammer");
        Pick("Houki");
        // Dropping the hammer on the houki removes both items and adds houki_stick.
        Drag("hammer", "houki");
        Assert.False(Shown("Items/hammer"));
        Assert.False(Shown("Items/houki"));
        Assert.True(Shown("Items/houki_stick"));
        Drag("houki_stick", "timeChara");
        Assert.False(Shown("Items/houki_stick"));
        // Compared exactly, so every other bit must be clear after these picks and drags.
        Assert.Equal((uint)HukuyamaSceneManager.EVENT_BIT.SET_TIME_LIMIT_STOP, Flags);
    }
}
