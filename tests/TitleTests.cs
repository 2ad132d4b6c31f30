/*
 * Checks the title screen: its background scrolls by lowering the RawImage's uvRect y. The start
 * button's fade switches to StageSelect by 0.3 s, changes the track and clears the fade panel
 * within another second.
 */
using Player;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleScrollsThenStartButtonFadesIntoStageSelect()
    {
        Start();
        Assert.Equal("BOTIBOTI", Session.Bgm());
        float before = Session.Find("Background").GetComponent<RawImage>().uvRect.y;
        Wait(1);
        Assert.True(Session.Find("Background").GetComponent<RawImage>().uvRect.y < before);

        Tap("StartButton");
        Assert.True(Shown("FadePanel"));
        Wait(0.3f);
        Assert.Equal("StageSelect", Scene);
        Assert.Equal("HANNINNHA", Session.Bgm());
        Assert.True(Shown("FadePanel"));
        Wait(1);
        Assert.False(Shown("FadePanel"));
    }
}
