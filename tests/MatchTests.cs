/*
 * Plays RandomRuns balls and checks outs, stump sounds, scoring at the stumps, the six-ball over,
 * winning, rain scoring and the replay keys. Tip tilts a stumps object 20 degrees and runs one
 * frame, which the match treats as the stumps falling. Most tests force mode 14; modes 3 and 4 put
 * stumps at both ends, sides -1 and 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    static void Tip(Stumps stumps)
    {
        stumps.transform.eulerAngles = new Vector3(0, 0, 20);
        Scenes.Run(1 / 60f);
    }

    [Fact]
    public void TippedStumpsAreOutAndSwapTheSides()
    {
        GameController game = Play.Match(14);
        bool reversed = GameController.IsReversed();
        Tip(game.stumps);
        Assert.Equal("OUT", Play.Result);
        Assert.True(GameController.IsBowledOrCaughtOutAlready());
        Scenes.Run(1.5f);
        // Within 1.5 s of an out the sides swap and the counter reads BALLS: 6.
        Assert.NotEqual(reversed, GameController.IsReversed());
        Assert.Equal("BALLS: 6", Play.Find<GameController>().ballsLeftText.text);
    }

    [Theory]
    [InlineData("Ball", new[] { "clapping4", "clapping5" })]
    [InlineData("Bat", new[] { "clapping0", "clapping1" })]
    public void FallingStumpsSoundByWhatHitThem(string hitBy, string[] clips)
    {
        GameController game = Play.Match(14);
        Scenes.Run(0.2f);
        if (hitBy == "Ball")
        {
            game.ball.ReleaseBall(0);
            // Ball or bat touches the stumps a frame before they tip, and the last clip played
            // must come from that hitter's pair.
            Play.Hit(game.ball, game.stumps, 5);
        }
        else Play.Hit(game.batsman.GetComponentInChildren<Bat>(), game.stumps, 5);
        Scenes.Run(1 / 60f);
        Tip(game.stumps);
        Assert.Contains(Play.Played.Last(), clips);
    }

    [Theory]
    [InlineData(4, -1)]
    [InlineData(4, 1)]
    [InlineData(3, 1)]
    public void TwoBatsmanStumpsScoreForTheOtherSideAndAreOutOnlyAtTheBattingEnd(int mode, int side)
    {
        Play.Match(mode);
        // Stumps at side -1 score for index 1 and side 1 for index 0; mode 3 gives 2 or 4, mode 4
        // gives 4. It is out only for side -1 when reversed or side 1 when not.
        Tip(Play.All<Stumps>().Single(s => s.side == side));
        Assert.Contains(GameController.GetPoints(side < 0 ? 1 : 0), mode == 3 ? new[] { 2, 4 } : new[] { 4 });
        Assert.Equal(0, GameController.GetPoints(side < 0 ? 0 : 1));
        Assert.Equal(side < 0 == GameController.IsReversed(), GameController.IsBowledOrCaughtOutAlready());
    }

    [Fact]
    public void BallsCountDownFlashOnTheSixthAndSwapTheSidesButWidesDoNot()
    {
        Play.Match(14);
        bool reversed = GameController.IsReversed();
        // A wide then the ball's end leaves the counter at 6.
        GameController.Wide();
        GameController.BallOutOfBounds();
        Scenes.Run(1);
        Assert.Equal("BALLS: 6", Play.Find<GameController>().ballsLeftText.text);
        // Each ball's end counts down at once; on the last ball the text flashes off white, and
        // only after it, 1.1 s later, the sides swap.
        for (int left = 5; left >= 0; left--)
        {
            GameController.BallOutOfBounds();
            TextMesh text = Play.Find<GameController>().ballsLeftText;
            Assert.Equal("BALLS:" + left, text.text);
            Scenes.Run(0.1f);
            Assert.Equal(left == 0, text.color != Color.white);
            Scenes.Run(1.1f);
            Assert.Equal(left > 0 ? reversed : !reversed, GameController.IsReversed());
        }
        Assert.Equal("BALLS: 6", Play.Find<GameController>().ballsLeftText.text);
    }

    [Theory]
    [InlineData(true, "Buckingham")]
    [InlineData(false, "RandomRuns")]
    public void ReachingTheTargetWithTheBattingSideAheadWins(bool battingAhead, string scene)
    {
        Play.Match(14);
        GameController.SetWinningPointsCount(4);
        // With target 4, four points for the batting side end the match at Buckingham; four for
        // the other side, picked by IsReversed, only load the next ball.
        if (battingAhead) GameController.ScorePoints(4);
        else if (GameController.IsReversed()) GameController.ScorePointsRight(4);
        else GameController.ScorePointsLeft(4);
        GameController.BallOutOfBounds();
        Scenes.Run(1);
        GameController.SetWinningPointsCount(100);
        Assert.Equal(scene, World.sceneName);
        Scenes.Run(1);
    }

    [Fact]
    public void SurvivingTheRainScoresTwoOrFour()
    {
        Play.Match(3);
        // Nothing is scored in the first 15 s of rain; by 15.5 s, 2 or 4 points are, and the
        // result shows that number.
        Scenes.Run(15);
        Assert.Equal(0, GameController.GetPoints(Play.Batting));
        Scenes.Run(0.5f);
        Assert.Contains(GameController.GetPoints(Play.Batting), new[] { 2, 4 });
        Assert.Equal(GameController.GetPoints(Play.Batting).ToString(), Play.Result);
    }

    [Fact]
    public void ReturnReplaysTheBallAndEscapeGoesToJoin()
    {
        Play.Match(14);
        GameController.BallOutOfBounds();
        Scenes.Run(1);
        GameController game = Play.Find<GameController>();
        // Return reloads with a new GameController and 5 balls left; Escape then goes to Join.
        Scenes.Run(2 / 60f, KeyCode.Return);
        Assert.NotSame(game, Play.Find<GameController>());
        Assert.Equal("BALLS: 5", Play.Find<GameController>().ballsLeftText.text);
        Scenes.Run(1 / 60f, KeyCode.Escape);
        Assert.Equal("Join", World.sceneName);
    }
}
