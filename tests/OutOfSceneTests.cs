/*
 * Covers SpinCoin, NumberScrollWheel and the 2D bowler, ball and batsman by wiring their fields to
 * hand-made objects and the match scene's sound holders, then driving them with simulated time,
 * keys and injected collisions. The 2D test bowls with X, bats with RightArrow and scores by
 * Ball2D's bounce rules, reading the same result text and points as the 3D game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scripts that no scene of the game uses: their objects are made here as a scene would.</summary>
public class OutOfSceneTests
{
    [Theory]
    [InlineData(-90, "HEADS", "TAILS")]
    [InlineData(90, "TAILS", "HEADS")]
    [InlineData(0, "RESULT", "RESULT")]
    public void ACoinAtRestShowsItsFaceAndLTossesItAgain(float angle, string word, string otherWord)
    {
        Play.Match(14);
        GameObject coin = new GameObject("Coin");
        Rigidbody body = coin.AddComponent<Rigidbody>();
        coin.AddComponent<SpinCoin>();
        Scenes.Run(0.5f);
        // While the coin is still moving after 0.5 s, the result reads RESULT.
        Assert.Equal("RESULT", Play.Result);
        body.angularVelocity = Vector3.zero;
        // With spin zeroed and a set tilt the coin is at rest: -90 degrees about x shows HEADS, 90
        // TAILS and 0 leaves RESULT.
        coin.transform.rotation = Quaternion.Euler(angle, 0, 0);
        Scenes.Run(0.5f);
        Assert.Equal(word, Play.Result);
        // L throws the coin upward faster than 8; resting at the opposite tilt it shows the other
        // face.
        Scenes.Run(1 / 60f, KeyCode.L);
        Assert.True(body.velocity.y > 8);
        body.velocity = body.angularVelocity = Vector3.zero;
        coin.transform.rotation = Quaternion.Euler(-angle, 0, 0);
        Scenes.Run(0.5f);
        Assert.Equal(otherWord, Play.Result);
    }

    [Fact]
    public void ItsPlayersKeyStopsTheWheelOnAHighlightedNumberInRange()
    {
        Scenes.Start("Join");
        NumberScrollWheel wheel = new GameObject("Wheel").AddComponent<NumberScrollWheel>();
        // Only 3 to 6 may be chosen from the ten texts 0 to 9.
        wheel.minNumber = 3;
        wheel.maxNumber = 6;
        wheel.numbers = Enumerable.Range(0, 10).Select(i =>
        {
            var number = new GameObject(i.ToString());
            number.transform.parent = wheel.transform;
            number.AddComponent<TextMesh>().text = i.ToString();
            return number.transform;
        }).ToArray();
        Scenes.Run(0.5f);
        // With playerNum left at its default, RightArrow does not choose and X does.
        Scenes.Run(1 / 60f, KeyCode.RightArrow);
        Assert.False(wheel.HasChosenNumber());
        Scenes.Run(1 / 60f, KeyCode.X);
        Assert.True(wheel.HasChosenNumber());
        Scenes.Run(10);
        Assert.True(wheel.HasStopped());
        // The chosen number is reduced mod 10 to index the texts; exactly one text, the chosen
        // one, has a blue channel under 0.1.
        int chosen = wheel.GetNumberChosen() % 10;
        Assert.InRange(chosen, 3, 6);
        Assert.True(wheel.numbers[chosen].GetComponent<TextMesh>().color.b < 0.1f);
        Assert.Equal(1, wheel.numbers.Count(n => n.GetComponent<TextMesh>().color.b < 0.1f));
    }

    [Fact]
    public void TwoDimensionalPlayBowlsBatsAndScoresByBall2DsRules()
    {
        GameController game = Play.Match(14);
        // The 3D players are hidden so only the 2D objects respond to the keys.
        game.bowler.gameObject.SetActive(false);
        game.batsman.gameObject.SetActive(false);
        SoundHolder sounds = Play.Find<SoundHolder>();
        // Toward flips every x so the test runs whichever end bats.
        float toward = Play.Toward;

        GameObject bowlerObject = new GameObject("Bowler 2D");
        bowlerObject.transform.position = new Vector3(-4 * toward, 0, 0);
        Rigidbody2D bowlerBody = bowlerObject.AddComponent<Rigidbody2D>();
        Bowler2D bowler = bowlerObject.AddComponent<Bowler2D>();
        bowler.playerNum = 0;
        bowler.soundHolder = sounds;
        bowler.armTransform = new GameObject("Arm").transform;
        bowler.armTransform.parent = bowlerObject.transform;
        bowler.ballDummy = new GameObject("Hand").transform;
        bowler.ballDummy.parent = bowler.armTransform;
        Renderer hand = bowler.ballDummy.gameObject.AddComponent<Renderer>();
        // The ball hangs under the hand, so a release leaves it parentless, and the Mover carries
        // it toward the batsman meanwhile.
        GameObject ballObject = new GameObject("Ball 2D") { tag = "Ball" };
        ballObject.transform.parent = bowler.ballDummy;
        Ball2D ball = ballObject.AddComponent<Ball2D>();
        ball.fireBallTrail = ballObject.AddComponent<TrailRenderer>();
        ball.soundHolder = sounds;
        ball.soundHolderBall = Play.Find<SoundHolderBall>();
        bowler.ball = ball;
        Mover mover = ballObject.AddComponent<Mover>();
        mover.step = new Vector3(0.05f * toward, 0, 0);

        GameObject batsmanObject = new GameObject("Batsman 2D");
        batsmanObject.AddComponent<Rigidbody2D>();
        Batsman2D batsman = batsmanObject.AddComponent<Batsman2D>();
        batsman.playerNum = 1;
        batsman.armRigidbody = new GameObject("Arm").AddComponent<Rigidbody2D>();
        GameObject bat = new GameObject("Bat") { tag = "Bat" };

        Scenes.Run(0.1f);
        // The hand's renderer is off before any key is pressed.
        Assert.False(hand.enabled);
        Scenes.Run(1 / 60f, KeyCode.X);
        // X hops the bowler at 10 upward; held 0.2 s it winds the arm, and released it throws the
        // ball toward the batsman.
        Assert.Equal(10f, bowlerBody.velocity.y, 3);
        Scenes.Run(0.2f, KeyCode.X);
        Assert.True(bowler.armTransform.localEulerAngles.z > 0);
        Scenes.Run(1 / 60f);
        Assert.Null(ball.transform.parent);
        Assert.Equal(System.Math.Sign(toward), System.Math.Sign(ball.GetComponent<Rigidbody2D>().velocity.x));
        // The Mover goes so that only the injected collisions move the ball from here.
        Object.Destroy(mover);

        Scenes.Run(1 / 60f, KeyCode.RightArrow);
        // RightArrow hops the 2D batsman and spins its arm.
        Assert.True(batsmanObject.GetComponent<Rigidbody2D>().velocity.y > 0);
        Scenes.Run(0.1f, KeyCode.RightArrow);
        Assert.True(batsman.armRigidbody.angularVelocity > 0);

        // A bat hit at 20 and two ground bounces at 5 precede the rolling.
        World.Collide2D(ballObject, bat, new Vector2(20, 0), Vector3.zero);
        World.Collide2D(ballObject, Play.Ground.gameObject, new Vector2(0, 5), Vector3.zero);
        World.Collide2D(ballObject, Play.Ground.gameObject, new Vector2(0, 5), Vector3.zero);
        // 0.13 s of rolling, a stay each physics step in 2D and 3D: one bounce more.
        for (int i = 0; i < 13; i++)
        {
            World.Collide2D(ballObject, Play.Ground.gameObject, new Vector2(0, 0), Vector3.zero, true);
            World.Collide(ballObject, Play.Ground.gameObject, Vector3.zero, Vector3.zero, true);
        }
        // Placed 9.5 toward the batting end, the ball is judged after one frame as DOUBLE for 2
        // points.
        ball.transform.position = new Vector3(9.5f * toward, 0, 0);
        Scenes.Run(1 / 60f);
        Assert.Equal("DOUBLE", Play.Result);
        Assert.Equal(2, GameController.GetPoints(Play.Batting));
    }
}
