/*
 * Checks the Join scene: each player holds their own key, X or RightArrow, and only both holding
 * starts the scroller and loads a fresh RandomRuns match. The assembly attribute turns off
 * parallel test runs, as every test shares the static World and GameController state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoinTests
{
    [Fact]
    public void BothPlayersHoldingScrollsAndLoadsTheMatchReset()
    {
        Play.Match();
        GameController.ScorePointsLeft(3);
        Scenes.Start("Join");
        Scenes.Run(2, KeyCode.X, KeyCode.RightArrow);
        Assert.True(Play.Find<JoinController>().scroller.scrolling);
        Scenes.Run(2);
        // Points scored in an earlier match must not carry over: the new match shows 6 balls and 0
        // to 0.
        Assert.Equal("RandomRuns | BALLS: 6 | 0 | 0", Scenes.Describe());
    }

    [Fact]
    public void OnePlayerAloneNeverLoadsAndItsBarEmptiesOnRelease()
    {
        Scenes.Start("Join");
        JoinController join = Play.Find<JoinController>();
        Scenes.Run(5, KeyCode.X);
        Assert.Equal("Join", World.sceneName);
        Assert.True(join.pitch1.gameObject.activeSelf);
        Assert.False(join.pitch2.gameObject.activeSelf);
        // After 1.1 s without the key, the first player's pitch object is hidden again.
        Scenes.Run(1.1f);
        Assert.False(join.pitch1.gameObject.activeSelf);
    }

    [Fact]
    public void TextsTakeTurnsEveryTwoSecondsAndEscapeQuits()
    {
        Scenes.Start("Join");
        Scenes.Run(0.1f);
        // The texts change every 2 s and return to the first after three turns.
        Assert.Equal("Join | CRICKET", Scenes.Describe());
        Scenes.Run(2);
        Assert.Equal("Join | HOLD YOUR KEY TO JOIN", Scenes.Describe());
        Scenes.Run(2);
        Assert.Equal("Join | BOTH HOLD TO PLAY", Scenes.Describe());
        Scenes.Run(2);
        Assert.Equal("Join | CRICKET", Scenes.Describe());
        Assert.False(World.quitRequested);
        Scenes.Run(0.1f, KeyCode.Escape);
        Assert.True(World.quitRequested);
    }
}
