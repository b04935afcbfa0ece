/*
 * Tests the cricket match's handling of a delivery. Each test starts a match with Play.Match, or
 * the next ball with Play.Next. It then strikes or releases the ball, and moves the ball or hands
 * it collisions through World. Finally it checks three things: Play.Result, the batting side's
 * points and the static state that GameController reports. That state persists between calls, so
 * every test starts from Play.Match before it asserts anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BallTests
{
    /// <summary>
    /// Each row gives the bounces before the ball leaves, then the exit point: x is scaled by
    /// Play.Toward and y is the height. Last come the expected text and runs. A hit out with no
    /// bounce scores 6, one bounce 4, and two bounces DOUBLE for 2. The exit point can change this:
    /// two bounces out at y 2.5 give SINGLE for 1, and a one-bounce exit at x 0, y 6 still gives 4.
    /// </summary>
    [Theory]
    [InlineData(0, 9.5f, 2.5f, "6", 6)]
    [InlineData(1, 9.5f, 0f, "4", 4)]
    [InlineData(2, 9.5f, 0f, "DOUBLE", 2)]
    [InlineData(4, -9.5f, 0f, "SINGLE", 1)]
    [InlineData(2, 9.5f, 2.5f, "SINGLE", 1)]
    [InlineData(1, 0f, 6f, "4", 4)]
    public void AHitBallLeavingTheScreenScoresByItsBounces(int bounces, float x, float y, string text, int runs)
    {
        GameController game = Play.Match(14);
        Play.MoveTo(Play.Struck(game, bounces), x * Play.Toward, y);
        Assert.Equal(text, Play.Result);
        Assert.Equal(runs, GameController.GetPoints(Play.Batting));
        Assert.True(GameController.BallIsAlreadyOutOfBounds());
    }

    /// <summary>
    /// A bowled ball that is never hit counts as a wide when it goes out backward (x -9.5), high
    /// past the batsman (y 2.5) or straight up (y 9). A wide adds one point. A plain exit at (9.5,
    /// 0) adds none.
    /// </summary>
    [Theory]
    [InlineData(-9.5f, 0f, true)]
    [InlineData(9.5f, 2.5f, true)]
    [InlineData(0f, 9f, true)]
    [InlineData(9.5f, 0f, false)]
    public void AnUnplayedBallOutTheWrongWayOrPastTheBatsmanIsAWideThatDoesNotCount(float x, float y, bool wide)
    {
        GameController game = Play.Match(14);
        game.ball.ReleaseBall(0);
        Play.MoveTo(game.ball, x * Play.Toward, y);
        Assert.Equal(wide, Play.Result == "WIDE");
        Assert.Equal(wide ? 1 : 0, GameController.GetPoints(Play.Batting));
        Assert.True(GameController.BallIsAlreadyOutOfBounds());
        // After one more second the next ball is ready. The counter stays at 6 when the wide did
        // not use up a ball and drops to 5 when the ball counted.
        Scenes.Run(1);
        Assert.Equal(wide ? "BALLS: 6" : "BALLS: 5", Play.Find<GameController>().ballsLeftText.text);
    }

    [Fact]
    public void AThirdBounceBeforeTheBatIsAWide()
    {
        GameController game = Play.Match(14);
        game.ball.ReleaseBall(0);
        // Two bounces are allowed; the third, with no bat touch between, turns the ball into a
        // wide.
        Play.Hit(game.ball, Play.Ground, 5);
        Play.Hit(game.ball, Play.Ground, 5);
        Assert.False(GameController.IsAlreadyWide());
        Play.Hit(game.ball, Play.Ground, 5);
        Assert.Equal("WIDE", Play.Result);
        Assert.Equal(1, GameController.GetPoints(Play.Batting));

        // Rolling: the engine sends a stay each physics step (0.005 s), several per frame.
        game = Play.Next(14);
        game.ball.ReleaseBall(0);
        // Each stay goes straight through World.Collide with zero relative velocity and contact
        // point, so no frame runs between them.
        void Roll(int steps) { for (int i = 0; i < steps; i++) World.Collide(game.ball.gameObject, Play.Ground.gameObject, Vector3.zero, Vector3.zero, true); }
        Roll(30);
        Assert.False(GameController.IsAlreadyWide());
        // Thirty stays do not make a wide, but ninety in all do. At the 0.005 s step that is 0.15
        // s and 0.45 s of rolling.
        Roll(60);
        Assert.Equal("WIDE", Play.Result);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void ACatchOnTheFullIsOutAndAfterABounceJustEndsTheBall(int bounces, bool caughtOut)
    {
        GameController game = Play.Match(14);
        Ball ball = Play.Struck(game, bounces);
        Play.MoveTo(ball, 0, 3.5f);
        Assert.Equal(caughtOut, GameController.IsBowledOrCaughtOutAlready());
        Assert.Equal(caughtOut, Play.Result == "OUT");
        Assert.True(caughtOut || GameController.BallIsAlreadyOutOfBounds());
        // A catch ends with the ball under the Catcher and the Ball script disabled, whether or
        // not it bounced first.
        Assert.NotNull(ball.transform.parent.GetComponent<Catcher>());
        Assert.False(ball.enabled);
    }

    [Fact]
    public void ASlowBallOnTheGroundEndsAfterFourTenthsOfASecond()
    {
        Ball ball = Play.Struck(Play.Match(14), 1);
        Scenes.Run(1 / 60f);
        // After one short frame the ball is set on the ground at y -1. At 0.3 s it is still live
        // and by 0.5 s it is over, which brackets the 0.4 s limit.
        ball.transform.position = new Vector3(0, -1, 0);
        Scenes.Run(0.3f);
        Assert.False(GameController.BallIsAlreadyOutOfBounds());
        Scenes.Run(0.2f);
        Assert.True(GameController.BallIsAlreadyOutOfBounds());

        GameController game = Play.Match(14);
        game.ball.ReleaseBall(0);
        game.ball.transform.position = new Vector3(0, -0.8f, 0);
        Scenes.Run(1 / 60f);
        // The second case holds a released ball low and hits it with the batsman's bat at speed 5,
        // with the same timing.
        Play.Hit(game.ball, game.batsman.armCricketHolder.GetComponentInChildren<Bat>(), 5);
        Scenes.Run(0.3f);
        Assert.False(GameController.BallIsAlreadyOutOfBounds());
        Scenes.Run(0.2f);
        Assert.True(GameController.BallIsAlreadyOutOfBounds());
    }

    [Fact]
    public void ATrailedBallSkidsOnItsFirstBounceOnly()
    {
        GameController game = Play.Match(14);
        game.ball.SetTrailOn();
        game.ball.ReleaseBall(0);
        Rigidbody body = game.ball.GetComponent<Rigidbody>();
        body.velocity = new Vector3(10, -6, 0);
        Play.Hit(game.ball, Play.Ground, 5);
        // The first bounce of a trailed ball doubles x from 10 to 20 and leaves y at -1.98.
        // Rounding to two places keeps the float comparison exact.
        Assert.Equal((20f, -1.98f), (body.velocity.x, (float)System.Math.Round(body.velocity.y, 2)));
        Play.Hit(game.ball, Play.Ground, 5);
        // A second bounce keeps x at 20, so only the first bounce skids.
        Assert.Equal(20f, body.velocity.x);
    }

    [Fact]
    public void ABatHitCancelsTheWideRaisesDustAndShakesTheCamera()
    {
        GameController game = Play.Match(14);
        // The wide is set before the strike, so the bat hit at speed 30 must clear it.
        GameController.Wide();
        Vector3 rest = Camera.main.transform.position;
        Ball ball = Play.Struck(game, 0, 30);
        Assert.False(GameController.IsAlreadyWide());
        Assert.Equal(LayerMask.NameToLayer("BallHit"), ball.gameObject.layer);
        // The dust effect emits six particles for this hit.
        Assert.Equal(6, Play.Find<DustEffects>().GetComponent<ParticleEmitter>().particleCount);
        Scenes.Run(0.1f);
        // The camera is off its rest position 0.1 s after the hit and back on it two seconds
        // later.
        Assert.NotEqual(rest, Camera.main.transform.position);
        Scenes.Run(2);
        Assert.Equal(rest, Camera.main.transform.position);
        Assert.False(GameController.BallIsAlreadyOutOfBounds());
    }

    [Theory]
    [InlineData(30, 3)]
    [InlineData(20, 2)]
    [InlineData(10, 1)]
    [InlineData(5, 0)]
    public void TheBatHitSoundFollowsTheSpeed(float speed, int clip)
    {
        Play.Struck(Play.Match(14), 0, speed);
        // Speeds 30, 20, 10 and 5 pick bat hit clips 3, 2, 1 and 0. Single also checks that
        // exactly one sound played.
        Assert.Equal("bat hit" + clip, Play.Played.Single());
    }
}
