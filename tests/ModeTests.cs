/*
 * Forces each ball mode through Play.Match and checks its announcement and setup, then checks how
 * the mode is chosen when not forced. Play.Result is read only while the ResultText object is
 * active, so null stands for no announcement. Every mode starts a six-ball match at 0 to 0, with
 * the batting batsman and uniform chosen by IsReversed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    [Theory]
    [InlineData(0, "BOWLING!")]
    [InlineData(2, "GOLF!")]
    [InlineData(3, "RAIN!")]
    [InlineData(4, "BATSMAN!")]
    [InlineData(5, "DRUNK!")]
    [InlineData(6, "SLOW!")]
    [InlineData(7, "GIANT!")]
    [InlineData(8, "FLOATY!")]
    [InlineData(9, "SMALL!")]
    [InlineData(10, "BEACH!")]
    [InlineData(12, "FOOTBALL!")]
    [InlineData(14, null)]
    public void EachModeSetsTheBallUp(int mode, string word)
    {
        GameController game = Play.Match(mode);
        Assert.Equal(word, Play.Find<ResultText>().gameObject.activeSelf ? Play.Result : null);
        Assert.Equal("BALLS: 6", game.ballsLeftText.text);
        Assert.Equal(("0", "0"), (game.leftSideText.text, game.rightSideText.text));
        // When reversed, the left batsman bats and wears team1's uniform; otherwise the right one
        // bats in team2's.
        Assert.Same(GameController.IsReversed() ? game.batsmanLeft : game.batsmanRight, game.batsman);
        Assert.Same(GameController.IsReversed() ? game.team1Uniform : game.team2Uniform, game.batsman.uniformRenderers[0].sharedMaterial);
        // The batsman who is not batting, used by the two-batsman modes.
        Batsman other = game.batsman == game.batsmanLeft ? game.batsmanRight : game.batsmanLeft;
        AmplifyColorEffect overcast = Camera.main.GetComponent<AmplifyColorEffect>();
        switch (mode)
        {
            case 0:
                Assert.StartsWith("Bowling Ball", game.ball.name);
                // Bowling mode gives the bowler a negative arm speed.
                Assert.True(game.bowler.armRotateSpeed < 0);
                break;
            case 2:
                Assert.True(game.batsman.armGolfHolder.activeSelf && !game.batsman.armCricketHolder.activeSelf);
                break;
            case 3:
                Assert.False(game.bowler.gameObject.activeSelf);
                // Rain and batsman modes hide the bowler, activate the other batsman and place
                // stumps at sides -1 and 1; rain also hands both batsmen umbrellas and turns on
                // the rainy grading and emitter.
                Assert.True(other.gameObject.activeSelf && other.armUmbrellaHolder.activeSelf && game.batsman.armUmbrellaHolder.activeSelf);
                Assert.Equal(new[] { -1, 1 }, Play.All<Stumps>().Select(s => s.side).OrderBy(s => s));
                Assert.True(overcast.enabled && overcast.LutBlendTexture == game.rainyTexture && game.rainEmmitter.enabled);
                Assert.True(GameController.IsRaining());
                break;
            case 4:
                Assert.False(game.bowler.gameObject.activeSelf);
                Assert.True(other.gameObject.activeSelf && other.armCricketHolder.activeSelf);
                Assert.Equal(new[] { -1, 1 }, Play.All<Stumps>().Select(s => s.side).OrderBy(s => s));
                break;
            case 5:
                Assert.Equal(7.5f, game.batsman.upperArmJoint.angularXDrive.positionSpring, 3);
                Assert.Equal(6f, game.batsman.GetComponent<CharacterUpright>().uprightForce, 3);
                break;
            case 6:
                // Slow mode halves the time scale and blends in the slowed texture.
                Assert.Equal(0.5f, Time.timeScale);
                Assert.True(overcast.enabled && overcast.LutBlendTexture == game.timeSlowedTexture);
                break;
            case 7:
                Assert.Equal(1.5f, game.batsman.transform.localScale.x, 3);
                Assert.Equal(1.24f, game.batsman.armCricketHolder.transform.localScale.y, 3);
                break;
            case 8:
                Assert.Equal(-10f, Physics.gravity.y);
                Assert.Equal(2f, game.batsman.foreArmMaintainHeight.pullUpForce, 3);
                break;
            case 9:
                CharacterUpright upright = game.batsman.GetComponent<CharacterUpright>();
                Assert.Equal(0.5f, game.batsman.transform.localScale.x, 3);
                // Small mode shrinks the batsman to half size and makes its upright helper push
                // whatever its direction.
                Assert.Equal((120f, 36f, false), (upright.uprightForce, upright.uprightOffset, upright.onlyApplyWhenGoingUpOrFacingUp));
                break;
            case 10:
                Assert.StartsWith("Beach Ball", game.ball.name);
                Assert.Equal(600, game.bowler.spinAmount);
                break;
            case 12:
                Assert.StartsWith("Football", game.ball.name);
                break;
            default:
                // Among the tested modes only 14 reaches the default: a cricket ball with no
                // announcement.
                Assert.StartsWith("Cricket Ball", game.ball.name);
                Assert.True(game.batsman.armCricketHolder.activeSelf);
                break;
        }
    }

    [Fact]
    public void TheFirstBallOfAMatchIsNormalFootballOrSlow()
    {
        // With mode -1 the match rolls its own mode; over thirty seeds the first ball is only
        // plain, FOOTBALL! or SLOW!.
        for (int seed = 1; seed <= 30; seed++)
        {
            Play.Match(-1, seed);
            string word = Play.Find<ResultText>().gameObject.activeSelf ? Play.Result : null;
            Assert.Contains(word, new[] { null, "FOOTBALL!", "SLOW!" });
        }
    }

    [Theory]
    [InlineData(3, false, "RAIN!")]
    [InlineData(0, true, "BOWLING!")]
    [InlineData(2, true, "GOLF!")]
    public void ThePreviousBallCanDecideTheNext(int mode, bool out_, string word)
    {
        // A rain ball ending out of bounds is followed by rain again, and a catch in bowling or
        // golf mode by the same mode.
        Play.Match(mode);
        if (out_) GameController.CaughtOut();
        else GameController.BallOutOfBounds();
        Scenes.Run(2);
        Assert.Equal(word, Play.Result);
    }

    [Fact]
    public void AWideOnABeachBallBringsAnotherBeachBall()
    {
        Play.Match(10);
        // A wide on a beach ball brings another beach ball and uses no ball from the over.
        GameController.Wide();
        Scenes.Run(1);
        Assert.Equal("BEACH!", Play.Result);
        Assert.Equal("BALLS: 6", Play.Find<GameController>().ballsLeftText.text);
    }
}
