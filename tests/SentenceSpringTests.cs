/*
 * Plays the SentenceSpring chat stage. Each of four left-hand lines waits for a reply picked from
 * the answer panel, and the reply shows in the matching right bubble. The run wins only when every
 * pick matches the expected answer index. The first test walks the winning picks and checks the
 * bubble and panel states. The theory feeds losing sequences and expects the lose image, then the
 * Lose result.
 */
using Player;
using UnityEngine;
using Xunit;

public class SentenceSpringTests : GameTest
{
    [Fact]
    public void FourLinesGetRepliesAndTheRightOnesWin()
    {
        Start("StageSelect");
        Tap("LineSNSButton");
        Wait(2);
        Assert.Equal("センテンススプリング", TextOf("StageStartTitle"));
        string[] lines = { "今何してるの？", "そっか！俺もだよ！", "いいと思う！", "お互い同じだよ！" };
        string[] replies = { "だれかといるよ！", "いいよね？だめかな？", "すばやい返事ありがとう！", "昨日から眠気が…" };
        int[] answers = { 0, 2, 1, 1 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(lines[i], TextOf($"LeftBubble{i + 1}/Text"));
            Assert.Equal("", TextOf($"RightBubble{i + 1}/Text"));
            Assert.Equal(new Vector3(0, -600, 0), Session.Find("AnswerPanel").transform.localPosition);
            Assert.Equal(replies[i], TextOf($"Answer{answers[i]}/Text"));
            Tap("Answer" + answers[i]);
            Assert.Equal(replies[i], TextOf($"RightBubble{i + 1}/Text"));
            Wait(0.4f);
            Assert.False(Shown("AnswerPanel"));
            // The next left bubble is still empty 0.4 s after a reply and fills during the
            // following 1.3 s wait.
            if (i < 3) Assert.Equal("", TextOf($"LeftBubble{i + 2}/Text"));
            Wait(1.3f);
        }
        Assert.True(Shown("ResultPanel/WinImage"));
        Assert.Equal(Vector3.one, Session.Find("WinImage").transform.localScale);
        Tap("ResultEndEvent");
        Wait(0.6f);
        Assert.True(Shown("Result"));
        Assert.False(Shown("Lose"));
    }

    /// <summary>
    /// Each string holds one answer digit per line, tapped 1.5 s apart. Each differs from the
    /// winning 0211 in exactly one place, and there is one case for each of the four lines.
    /// </summary>
    [Theory]
    [InlineData("1211")]
    [InlineData("0011")]
    [InlineData("0231")]
    [InlineData("0210")]
    public void AnyOtherReplyLoses(string answers)
    {
        Start("SentenceSpring");
        foreach (char answer in answers)
        {
            Wait(1.5f);
            Tap("Answer" + answer);
        }
        Wait(0.4f);
        Assert.True(Shown("ResultPanel/LoseImage"));
        Assert.False(Shown("WinImage"));
        Tap("ResultEndEvent");
        Wait(0.6f);
        Assert.True(Shown("Lose"));
    }
}
