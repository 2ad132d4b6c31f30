/*
 * Exercises the Stalker stage. Taps on the forward event step the scroll view, and the stalker
 * walks right toward the girl. An item dragged onto the pedestal holds him in place for ten
 * seconds while he turns his head. The crossing signal then lets the girl escape for a win. Left
 * alone, he reaches her and the stage is lost.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StalkerTests : GameTest
{
    static Transform Stalker => Session.Find("Stalker").transform;

    [Fact]
    public void PedestalHoldsTheStalkerUntilTheSignalLetsTheGirlCross()
    {
        Start("StageSelect");
        Tap("StalkerButton");
        Wait(0.3f);
        Assert.Equal("ストーカー", TextOf("StageStartTitle"));
        var scroll = Session.Find("ScrollView").GetComponent<ScrollRect>();
        // Each GameForwardEvent tap moves the scroll to the next of 0.3, 0.6, 0.9 and 1, compared
        // to three decimals.
        foreach (float x in new[] { 0.3f, 0.6f, 0.9f, 1f })
        {
            Tap("GameForwardEvent");
            Assert.Equal(x, scroll.horizontalNormalizedPosition, 3);
        }

        float start = Stalker.position.x;
        Wait(0.5f);
        Assert.True(Stalker.position.x > start);
        Drag("Item1", "Pedestal");
        Assert.Equal("item1", TextureOf("PedestalItem"));
        float stopped = Stalker.position.x;
        Wait(1);
        Assert.Equal(stopped, Stalker.position.x);
        Assert.NotEqual(Quaternion.identity, Stalker.rotation);
        // While held, he turns, but his yaw stays within ±95° of forward. DeltaAngle maps the
        // Euler angle into -180..180 before the range check, sampled every 0.5 s for 4 s.
        for (int i = 0; i < 8; i++)
        {
            Wait(0.5f);
            Assert.InRange(Mathf.DeltaAngle(0, Stalker.rotation.eulerAngles.y), -95f, 95f);
        }
        Assert.False(Shown("RoadCrossEvent"));
        // The crossing event is not up after these 4 s; it appears within another 1.5 s.
        Wait(1.5f);
        Tap("RoadCrossEvent");
        Assert.Equal(270, Session.Find("Girl").transform.position.y);
        Wait(1.1f);
        Assert.True(Shown("ResultPanel/WinImage"));
        Assert.False(Shown("Stalker"));
        Wait(1.6f);
        Assert.True(Shown("Result"));
        Assert.False(Shown("Lose"));
    }

    [Fact]
    public void StalkerReachingTheGirlLoses()
    {
        Start("Stalker");
        // Untouched, he reaches the girl between 5.5 and 6.1 s. Both then hide and the lose image
        // shows.
        Wait(5.5f);
        Assert.True(Shown("Girl"));
        Wait(0.6f);
        Assert.False(Shown("Girl"));
        Assert.False(Shown("Stalker"));
        Assert.True(Shown("ResultPanel/LoseImage"));
        Wait(1.6f);
        Assert.True(Shown("Lose"));
    }

    [Fact]
    public void PedestalTakesOneItemForTenSeconds()
    {
        Start("Stalker");
        Drag("Item1", "Pedestal");
        // A second drag while one item sits on the pedestal is refused. The first item holds him
        // for at least 9.4 s and is gone by 10 s, when he walks again and the pedestal takes
        // item2.
        Drag("Item2", "Pedestal");
        Assert.Equal("item1", TextureOf("PedestalItem"));
        float stopped = Stalker.position.x;
        Wait(9.4f);
        Assert.Equal("item1", TextureOf("PedestalItem"));
        Assert.Equal(stopped, Stalker.position.x);
        Wait(0.6f);
        Assert.Null(TextureOf("PedestalItem"));
        Assert.True(Stalker.position.x > stopped);
        Drag("Item2", "Pedestal");
        Assert.Equal("item2", TextureOf("PedestalItem"));
    }
}
