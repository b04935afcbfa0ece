using System.Linq;
using UnityEngine;

/// <summary>Test helpers: load a scene through the host's code, find its scripts, play a ball.</summary>
static class Play
{
    public static T Find<T>() => World.objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    public static T[] All<T>() => World.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>A fresh match in RandomRuns with the ball's mode forced (-1 rolls it).</summary>
    public static GameController Match(int mode = -1, int seed = 1)
    {
        GameController.Reset();
        GameController.SetWinningPointsCount(100);
        Random.InitState(seed);
        Scenes.Start("RandomRuns");
        return Bowled(mode);
    }

    /// <summary>The next ball in the same match, after a reload.</summary>
    public static GameController Next(int mode = -1)
    {
        World.Load(World.sceneName);
        return Bowled(mode);
    }

    static GameController Bowled(int mode)
    {
        Find<GameController>().forceGameMode = mode;
        Scenes.Run(0.1f);
        return Find<GameController>();
    }

    public static int Batting => GameController.IsReversed() ? 0 : 1;
    /// <summary>The direction from the bowler's end to the batsman's.</summary>
    public static float Toward => GameController.IsReversed() ? -1 : 1;
    public static string Result => Find<ResultText>().textMesh.text;
    public static KeyCode Key(Player player) => player.playerNum == 0 ? KeyCode.X : KeyCode.RightArrow;

    public static string[] Played => World.objects.Where(g => g.name == "One shot audio")
        .Select(g => g.GetComponent<AudioSource>().clip.name).ToArray();

    public static void Hit(Component a, Component b, float speed) =>
        World.Collide(a.gameObject, b.gameObject, new Vector3(speed, 0, 0), a.transform.position);

    public static Transform Ground => World.objects.First(g => g.CompareTag("Ground")).transform;

    /// <summary>Bowls the ball, hits it with the bat, then bounces it on the ground.</summary>
    public static Ball Struck(GameController game, int bounces, float speed = 20)
    {
        game.ball.ReleaseBall(0);
        Hit(game.ball, game.batsman.armCricketHolder.GetComponentInChildren<Bat>(), speed);
        for (int i = 0; i < bounces; i++) Hit(game.ball, Ground, 5);
        return game.ball;
    }

    /// <summary>Moves the ball to (x, y), still rising, and runs a frame, so it is judged there.</summary>
    public static void MoveTo(Ball ball, float x, float y)
    {
        ball.transform.position = new Vector3(x, y, 0);
        ball.gameObject.AddComponent<Mover>().step = new Vector3(0, 0.001f, 0);
        Scenes.Run(1 / 60f);
    }
}

/// <summary>Moves its object by step each physics step, as the engine's bodies would move.</summary>
class Mover : MonoBehaviour
{
    public Vector3 step;
    void FixedUpdate() => transform.position += step;
}
