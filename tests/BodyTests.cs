/*
 * Drives matches and the Buckingham ceremony through the Play and Scenes helpers to check how
 * bodies react to hits: headshots, nose bleeds, helmet loss, the upright helper, fast-ball pushes,
 * height keeping and knighting. Each test starts from Play.Match or GameController.Reset, then
 * injects collisions with Play.Hit, which sends the first object into the second at the given
 * speed along x from the first object's position. Scenes.Run advances simulated time, so the run
 * lengths around assertions pin timing thresholds. Ceremony is shared by the knighting tests and
 * returns the captain and sword the scene made active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BodyTests
{
    [Fact]
    public void ABallToTheHeadIsAHeadshotAndABatOnlyBleedsTheNose()
    {
        GameController game = Play.Match(14);
        // ReleaseBall(0) puts the ball in play before the collision is injected.
        game.ball.ReleaseBall(0);
        CharacterHeadAche head = game.batsman.GetComponentInChildren<CharacterHeadAche>();
        Play.Hit(game.ball, head, 10);
        // A ball into the batsman's head at speed 10 announces HEADSHOT, scores 5 for the batting
        // side, tints the background camera, ends the ball and starts the nose bleed.
        Assert.Equal("HEADSHOT", Play.Result);
        Assert.Equal(5, GameController.GetPoints(Play.Batting));
        Assert.Equal(new Color(0.8f, 0.14f, 0.1f), GameObject.Find("Background Camera").GetComponent<Camera>().backgroundColor);
        Assert.True(GameController.BallIsAlreadyOutOfBounds() && head.noseBleed.activeSelf);

        CharacterHeadAche bowlerHead = game.bowler.GetComponentInChildren<CharacterHeadAche>();
        // The bat, not the ball, now hits the bowler's head: the nose still bleeds but the score
        // stays at 5, so only a ball scores a headshot.
        Play.Hit(game.batsman.GetComponentInChildren<Bat>(), bowlerHead, 12);
        Assert.True(bowlerHead.noseBleed.activeSelf);
        Assert.Equal(5, GameController.GetPoints(Play.Batting));
    }

    [Fact]
    public void AHardHitKnocksTheHelmetOffOnceAndRestsTheUprightHelper()
    {
        Batsman batsman = Play.Match(14).batsman;
        // With tryStayUpright off and a 30 degree tilt, the helper under test is the one the
        // helmet hit pauses.
        batsman.tryStayUpright = false;
        batsman.transform.eulerAngles = new Vector3(0, 0, 30);
        BatsmanHead head = batsman.GetComponentInChildren<BatsmanHead>();
        // Speed 7 from the ground leaves the helmet on and speed 9 knocks it off, so the threshold
        // lies between them.
        Play.Hit(Play.Ground, head, 7);
        Assert.False(head.knockedOffHelmet);
        Play.Hit(Play.Ground, head, 9);
        Assert.True(head.knockedOffHelmet);
        // The knocked-off helmet is detached with its own Rigidbody, and the head model is swapped
        // for the helmetless one.
        Assert.Null(head.helmetObject.transform.parent);
        Assert.NotNull(head.helmetObject.GetComponent<Rigidbody>());
        Assert.True(!head.headWithHelmet.activeSelf && head.headWithoutHelmet[0].activeSelf);
        // With spin zeroed, the helper stays idle for 2.3 s after the hit and is pushing again 0.1
        // s later.
        batsman.rigidbody.angularVelocity = Vector3.zero;
        Scenes.Run(2.3f);
        Assert.Equal(0, batsman.rigidbody.angularVelocity.z);
        Scenes.Run(0.1f);
        Assert.NotEqual(0, batsman.rigidbody.angularVelocity.z);
        // A second hard hit, with the helmet already gone, does not pause the helper again.
        Play.Hit(Play.Ground, head, 9);
        batsman.rigidbody.angularVelocity = Vector3.zero;
        Scenes.Run(0.1f);
        Assert.NotEqual(0, batsman.rigidbody.angularVelocity.z);
    }

    [Theory]
    [InlineData(14, false)]
    [InlineData(9, true)]
    public void AFallingUpsideDownBodyIsPushedUprightOnlyWhenTheHelperAlwaysApplies(int mode, bool pushed)
    {
        Batsman batsman = Play.Match(mode).batsman;
        batsman.tryStayUpright = false;
        // At 120 degrees and moving down, the body neither faces up nor goes up; mode 14 leaves it
        // alone while mode 9, whose onlyApplyWhenGoingUpOrFacingUp is false, pushes it.
        batsman.transform.eulerAngles = new Vector3(0, 0, 120);
        batsman.rigidbody.velocity = new Vector3(0, -1, 0);
        batsman.rigidbody.angularVelocity = Vector3.zero;
        Scenes.Run(0.1f);
        Assert.Equal(pushed, batsman.rigidbody.angularVelocity.z != 0);
    }

    [Theory]
    [InlineData(12, 20)]
    [InlineData(9, 0)]
    public void OnlyAFastBallPushesABodyPart(float speed, float push)
    {
        GameController game = Play.Match(14);
        game.ball.ReleaseBall(0);
        // One physics step of the Mover shifts the ball along x before the hit.
        game.ball.gameObject.AddComponent<Mover>().step = new Vector3(0.05f, 0, 0);
        Scenes.Run(1 / 60f);
        BodyPart neck = game.batsman.GetComponentInChildren<BodyPart>();
        Play.Hit(game.ball, neck, speed);
        // Speed 12 gives the first BodyPart under the batsman an x velocity of 20 and speed 9
        // none, so the cutoff lies between them.
        Assert.Equal(push, neck.GetComponent<Rigidbody>().velocity.x, 3);
    }

    [Fact]
    public void KeepingHeightPullsAPartUpOnlyBelowItsDesiredHeight()
    {
        Batsman batsman = Play.Match(14).batsman;
        Rigidbody foreArm = batsman.armRigidbody;
        Scenes.Run(0.1f);
        Assert.Equal(0, foreArm.velocity.y);
        // At rest the forearm has no upward velocity; a desired height one unit above it makes it
        // rise.
        batsman.foreArmMaintainHeight.desiredHeight = foreArm.transform.position.y + 1;
        Scenes.Run(0.1f);
        Assert.True(foreArm.velocity.y > 0);
    }

    /// <summary>
    /// Asserts exactly one captain is active and the active queen stands on the side opposite it,
    /// then returns that captain's Knight and the Sword under that queen.
    /// </summary>
    static (Knight knight, Sword sword) Ceremony()
    {
        KnightController knights = Play.Find<KnightController>();
        bool rightWins = knights.captainRight.activeSelf;
        Assert.NotEqual(rightWins, knights.captainLeft.activeSelf);
        Assert.Equal(rightWins, knights.queenLeft.activeSelf);
        Assert.NotEqual(rightWins, knights.queenRight.activeSelf);
        GameObject queen = rightWins ? knights.queenLeft : knights.queenRight;
        return ((rightWins ? knights.captainRight : knights.captainLeft).GetComponent<Knight>(), queen.GetComponentInChildren<Sword>());
    }

    [Fact]
    public void ASwordHitKnightsTheWinnersCaptainThenJoinLoads()
    {
        Play.Match(14);
        // A target of 1, one point and the ball's end send the match to Buckingham within a
        // second.
        GameController.SetWinningPointsCount(1);
        GameController.ScorePoints(1);
        GameController.BallOutOfBounds();
        Scenes.Run(1);
        GameController.SetWinningPointsCount(100);
        Assert.Equal("Buckingham", World.sceneName);
        (Knight knight, Sword sword) = Ceremony();
        // The knighted captain belongs to the batting side: Captain Right when Play.Batting is 1.
        Assert.Equal(Play.Batting == 1 ? "Captain Right" : "Captain Left", knight.name);
        Play.Hit(sword, knight.head, 30);
        Assert.Equal("KNIGHTED!", Play.Result);
        Assert.True(knight.isAKnight);
        Assert.False(knight.GetComponent<CharacterUpright>().enabled);
        // Knighting turns off the upright helper, zeroes every joint's angular X spring and, at
        // force 30, leaves all five limb references null.
        Assert.All(knight.GetComponentsInChildren<ConfigurableJoint>(), j => Assert.Equal(0, j.angularXDrive.positionSpring));
        Assert.Equal(new Transform[5], new[] { knight.head, knight.arm1, knight.arm2, knight.leg1, knight.leg2 });
        // The scene changes to Join between 5.9 and 6.1 s after the hit.
        Scenes.Run(5.9f);
        Assert.Equal("Buckingham", World.sceneName);
        Scenes.Run(0.2f);
        Assert.Equal("Join", World.sceneName);
    }

    [Theory]
    [InlineData(5, 5)]
    [InlineData(12, 4)]
    [InlineData(30, 0)]
    public void TheHitsForceDecidesHowManyLimbsComeOff(float force, int left)
    {
        GameController.Reset();
        Scenes.Start("Buckingham");
        Scenes.Run(0.1f);
        (Knight knight, Sword sword) = Ceremony();
        Play.Hit(sword, knight.head, force);
        // Force 5 keeps all five limbs, 12 removes one and 30 removes all; the knight is knighted
        // in each case.
        Assert.Equal(left, new[] { knight.head, knight.arm1, knight.arm2, knight.leg1, knight.leg2 }.Count(t => t != null));
        Assert.True(knight.isAKnight);
    }

    [Fact]
    public void ATieIsBrokenEitherWayAndReturnOrEscapeLeaveTheCeremony()
    {
        var winners = new System.Collections.Generic.HashSet<string>();
        // With no match played the scores tie, and over eight seeds both captains must win, so the
        // seed breaks the tie.
        for (int seed = 1; seed <= 8; seed++)
        {
            GameController.Reset();
            Random.InitState(seed);
            Scenes.Start("Buckingham");
            Scenes.Run(0.1f);
            winners.Add(Ceremony().knight.name);
        }
        Assert.Equal(2, winners.Count);
        // After Return and one more frame the scene is Buckingham again; Escape loads Join.
        Scenes.Run(1 / 60f, KeyCode.Return);
        Scenes.Run(1 / 60f);
        Assert.Equal("Buckingham", World.sceneName);
        Scenes.Run(1 / 60f, KeyCode.Escape);
        Assert.Equal("Join", World.sceneName);
    }
}
