/*
 * Checks player controls in RandomRuns: the bowler's hop, wind-up and single throw, the capped
 * held arm speed, the batsman's hop and arm release, and what the bat does to bodies and other
 * bats. Play.Key presses X for player 0 and RightArrow for player 1, and Play.Played lists every
 * one-shot clip so far, so sound checks read the whole list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void BowlingHopsWindsTheArmAndThrowsTheBallOnce()
    {
        // Mode 10 gives the bowler a spin of 600, which the throw's spin check expects.
        GameController game = Play.Match(10);
        Bowler bowler = game.bowler;
        Ball ball = game.ball;
        ball.gameObject.AddComponent<Mover>().step = new Vector3(0.05f * Play.Toward, 0.02f, 0);
        // The key's first frame gives a hop above 9, forearm spring 80 and the height keeper off;
        // holding 0.3 s winds the arm.
        Scenes.Run(1 / 60f, Play.Key(bowler));
        Assert.True(bowler.rigidbody.velocity.y > 9);
        Assert.Equal(80, bowler.foreArmJoint.angularXDrive.positionSpring);
        Assert.False(bowler.foreArmMaintainHeight.enabled);
        Scenes.Run(0.3f, Play.Key(bowler));
        Assert.True(bowler.armBody.angularVelocity.z > 0);
        Scenes.Run(1 / 60f);
        Rigidbody body = ball.GetComponent<Rigidbody>();
        Assert.Null(ball.transform.parent);
        // Released, the ball leaves at (10 times Toward, 4) with spin 600 signed by the bowler's
        // x, moves to the Ball layer, and the height keeper returns.
        Assert.Equal(10 * Play.Toward, body.velocity.x, 3);
        Assert.Equal(4, body.velocity.y, 3);
        Assert.Equal(600 * Mathf.Sign(bowler.transform.position.x), body.angularVelocity.z);
        Assert.Equal(LayerMask.NameToLayer("Ball"), ball.gameObject.layer);
        Assert.True(bowler.foreArmMaintainHeight.enabled);
        // A second press after the throw adds no second throw clip.
        Scenes.Run(1 / 60f, Play.Key(bowler));
        Scenes.Run(1 / 60f);
        Assert.Single(Play.Played, "ball throw0");
    }

    [Fact]
    public void HeldBowlingArmSpeedIsCappedWithItsSign()
    {
        GameController game = Play.Match(0);
        Scenes.Run(1, Play.Key(game.bowler));
        // Mode 0's arm speed is negative; held for a second it reaches maxArmRotateSpeed with that
        // sign kept.
        Assert.Equal(-game.bowler.maxArmRotateSpeed, game.bowler.armRotateSpeed);
    }

    [Fact]
    public void BattingHopsFreesTheArmAndSpringsItBack()
    {
        Batsman batsman = Play.Match(14).batsman;
        Scenes.Run(1 / 60f, Play.Key(batsman));
        // The hop is (-1.5, 10), with both arm springs at 0 and desired height 1.6.
        Assert.Equal((-1.5f, 10f), (batsman.rigidbody.velocity.x, batsman.rigidbody.velocity.y));
        Assert.Equal((0f, 0f), (batsman.foreArmJoint.angularXDrive.positionSpring, batsman.upperArmJoint.angularXDrive.positionSpring));
        Assert.Equal(1.6f, batsman.foreArmMaintainHeight.desiredHeight);
        Scenes.Run(0.2f, Play.Key(batsman));
        Assert.True(batsman.armRigidbody.angularVelocity.z > 0);
        Scenes.Run(1 / 60f);
        // Once released, the springs return to 240 and 150 and the desired height to -0.5.
        Assert.Equal((240f, 150f), (batsman.foreArmJoint.angularXDrive.positionSpring, batsman.upperArmJoint.angularXDrive.positionSpring));
        Assert.Equal(-0.5f, batsman.foreArmMaintainHeight.desiredHeight);
        float x = batsman.rigidbody.velocity.x;
        // Pressing again at once leaves the x velocity unchanged.
        Scenes.Run(1 / 60f, Play.Key(batsman));
        Assert.Equal(x, batsman.rigidbody.velocity.x);
    }

    [Fact]
    public void TheBatKnocksABodyAndSoundsOncePerTenthOfASecond()
    {
        GameController game = Play.Match(14);
        Bat bat = game.batsman.armCricketHolder.GetComponentInChildren<Bat>();
        bat.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Scenes.Run(1 / 60f);
        Play.Hit(bat, game.bowler, 10);
        // A bat hit at 10 gives the bowler an x velocity of 20 and sounds; a repeat in the same
        // instant adds nothing, but after 0.2 s another hit adds 20 more.
        Assert.Equal(20, game.bowler.rigidbody.velocity.x, 3);
        Assert.Contains("bat on body0", Play.Played);
        Play.Hit(bat, game.bowler, 10);
        Assert.Equal(20, game.bowler.rigidbody.velocity.x, 3);
        Scenes.Run(0.2f);
        Play.Hit(bat, game.bowler, 10);
        Assert.Equal(40, game.bowler.rigidbody.velocity.x, 3);
    }

    [Theory]
    [InlineData(14, "bat on bat")]
    [InlineData(3, "umbrella")]
    public void BatOnBatSoundsAreUmbrellasInRain(int mode, string clip)
    {
        GameController game = Play.Match(mode);
        Bat bat = game.batsman.GetComponentInChildren<Bat>();
        Batsman other = game.batsman == game.batsmanLeft ? game.batsmanRight : game.batsmanLeft;
        // Hitting the other batsman's bat at 29 plays one clip, numbered 1: umbrella in rain mode
        // 3, bat on bat otherwise.
        Play.Hit(bat, other.armCricketHolder.transform.GetChild(0), 29);
        Assert.Equal(clip + "1", Play.Played.Single());
    }

    [Fact]
    public void NamedCollidersIgnoreEachOther()
    {
        GameController game = Play.Match(14);
        Bat bat = game.batsman.GetComponentInChildren<Bat>();
        bat.GetComponent<Rigidbody>().velocity = new Vector3(5, 0, 0);
        Scenes.Run(1 / 60f);
        // The bat against its own batsman neither pushes nor sounds.
        Play.Hit(bat, game.batsman, 10);
        Assert.Equal(0, game.batsman.rigidbody.velocity.x, 3);
        Assert.Empty(Play.Played);
        BatsmanHead head = game.bowler.GetComponentInChildren<BatsmanHead>();
        // The bowler's height keeper hitting a head leaves the helmet on, while the ground at the
        // same speed knocks it off.
        Play.Hit(game.bowler.foreArmMaintainHeight, head, 10);
        Assert.False(head.knockedOffHelmet);
        Play.Hit(Play.Ground, head, 10);
        Assert.True(head.knockedOffHelmet);
    }
}
