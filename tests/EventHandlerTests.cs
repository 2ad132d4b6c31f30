/*
 * Walks one session through the four scene buttons, checking the active scene after each tap and
 * the ad lines printed on the way to game over and on a retry from the top.
 */
using Xunit;

public class EventHandlerTests : GameTest
{
    [Fact]
    public void ButtonsMoveBetweenTheScenesThroughTheirAds()
    {
        Start("TopScene");
        Tap("StartButtonEvent");
        Assert.Equal("GameScene", Scene);
        Tap("GameOverButtonEvent");
        Assert.Equal("GameOverScene", Scene);
        Assert.Contains("[ad] interstitial plays", Output);
        Tap("TopBackButtonEvent");
        Assert.Equal("TopScene", Scene);
        Tap("GameRetryButtonEvent");
        Assert.Contains("[ad] rewarded video plays to the end", Output);
        Assert.Equal("GameScene", Scene);
        // Output still holds every earlier line, so an ad check here could not tell whether this
        // retry played one; only the scene is checked.
        Tap("GameRetryButtonEvent");
        Assert.Equal("GameScene", Scene);
        Tap("TopBackButtonEvent");
        Assert.Equal("TopScene", Scene);
    }
}
