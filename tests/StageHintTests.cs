/*
 * One theory enters each listed stage from stage select, with every stage open and a hint grade
 * saved. It opens the hint menu, taps the hint offered and checks the hint text and the grade
 * saved afterwards.
 */
using Xunit;

/// <summary>Each stage's hints through the header, saved under the stage's key (ASKA's one job).</summary>
public class StageHintTests : GameTest
{
    [Theory]
    [InlineData("AskaButton", "ASKA", "aska", 2, 3, "ヒント３\n壁を壊すことは")]
    [InlineData("YasumuraButton", "Yasumura", "yasumura", 2, 1, "ヒント１\n五回目を超えると")]
    [InlineData("AkiraButton", "Akira100Percent", "akira", 2, 3, "ヒント3\n彼女を指で")]
    [InlineData("SakagutiButton", "Sakaguti", "sakaguti", 1, 2, "ヒント２\n相手が元気な")]
    [InlineData("ToyotagiinButton", "Toyotagiin", "toyota", 0, 1, "ヒント１\nお茶は気づき")]
    [InlineData("MountainCherryButton", "MountainCherry", "yamasio1", 1, 2, "ヒント２\n後部座席より後ろ")]
    [InlineData("MountainCherryButton2", "MountainCherry2", "yamasio2", 2, 3, "ヒント３\nチベットスナギツネ")]
    [InlineData("InstaInoueButton", "InstaInoue", "inoue1", 0, 1, "ヒント１\n安全第一!!")]
    public void HintsUnlockAndSaveUnderTheStagesKey(string button, string scene, string key, int grade, int offered, string text)
    {
        // A saved grade g usually offers Hint g+1; for example, aska at 2 offers Hint3. Yasumura
        // at 2 offers only Hint1, so the offer does not always follow the grade.
        Prefs("clearcount=10", $"{key}={grade}");
        Start("StageSelect");
        Tap(button);
        Wait(1);
        Assert.Equal(scene, Scene);
        Tap("MenuPanelOpen");
        Tap("HintSelectPanelOpen");
        Assert.True(Shown("Hint" + offered));
        // Hint3 is the last one, so there is no fourth hint to check for.
        if (offered < 3) Assert.False(Shown("Hint" + (offered + 1)));
        Tap("Hint" + offered);
        Assert.StartsWith(text, TextOf("HintText"));
        // Opening a hint at or below the saved grade keeps that grade, and a higher one raises it.
        // So yasumura stays 2 and aska goes from 2 to 3.
        Assert.Equal(System.Math.Max(grade, offered), Pref(key));
    }
}
