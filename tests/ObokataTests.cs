/*
 * Covers a tube-mixing stage. After the introduction, the item select panel lists tubes. Tapping a
 * tube opens a confirmation. Yes disables that tube's button and No leaves it enabled. Mixing
 * shows a win or lose image about two seconds later. Tapping the result panel hides it, and the
 * result screen follows 0.6 s after.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObokataTests : GameTest
{
    static Vector3 ScaleOf(string name) => Session.Find(name).transform.localScale;

    [Fact]
    public void ChosenTubesAreMixedAndTheResultTapFinishes()
    {
        Start("StageSelect");
        Tap("ObokataButton");
        Wait(1);
        Assert.Equal("小保方", TextOf("StageStartTitle"));
        Tap("IntroductionStartButtonEvent");
        Assert.False(Shown("IntroductionPanel"));
        Tap("ItemSelectPanelOpenButtonEvent");
        Wait(0.4f);
        Assert.Equal(Vector3.one, ScaleOf("ItemSelectPanel"));

        Tap("Tube0");
        Wait(0.4f);
        Assert.Equal(Vector3.one, ScaleOf("ConfirmationHolder"));
        Tap("NoButton");
        Wait(0.4f);
        Assert.Equal(Vector3.zero, ScaleOf("ConfirmationHolder"));
        // After No, Tube0 stays interactable so it can be chosen again.
        Assert.True(Session.Find("Tube0").GetComponent<Button>().interactable);
        Tap("Tube0");
        Tap("YesButton");
        Assert.False(Session.Find("Tube0").GetComponent<Button>().interactable);
        Tap("ItemSelectBackButtonEvent");
        Wait(0.4f);
        Assert.False(Shown("ItemSelectPanel"));

        Tap("MixupButtonEvent");
        Wait(1.9f);
        // The win image is not shown at 1.9 s and is shown by 2.1 s.
        Assert.False(Shown("WinImage"));
        Wait(0.2f);
        Assert.True(Shown("ResultPanel/WinImage"));
        Tap("ResultPanel");
        Assert.False(Shown("WinImage"));
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.False(Shown("Lose"));
    }

    /// <summary>More than four tubes, tube one among them, or none at all lose.</summary>
    [Theory]
    [InlineData("02345")]
    [InlineData("01")]
    [InlineData("")]
    public void FiveTubesTubeOneOrNoTubeLose(string tubes)
    {
        Start("Obokata");
        Tap("IntroductionStartButtonEvent");
        Tap("ItemSelectPanelOpenButtonEvent");
        // Each character is appended to "Tube". "02345" picks five tubes, "01" includes tube one,
        // and "" picks none, so every row loses. No waits are needed between these taps.
        foreach (char tube in tubes)
        {
            Tap("Tube" + tube);
            Tap("YesButton");
        }
        Tap("MixupButtonEvent");
        Wait(2.1f);
        Assert.False(Shown("ResultPanel/WinImage"));
        Assert.True(Shown("ResultPanel/LoseImage"));
        Tap("ResultPanel");
        Wait(0.6f);
        Assert.True(Shown("Lose"));
    }
}
