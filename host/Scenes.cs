// The engine's part for the game: creates the three scenes the scripts name (Join, RandomRuns,
// Buckingham) from code, with the real scripts of src/ and placeholder art, and runs frames.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

public static class Scenes
{
    /// <summary>Sets the project's settings, registers the scenes in build order and loads the first.</summary>
    public static void Start(string scene = "Join")
    {
        Time.fixedDeltaTime = 0.005f;
        LayerMask.layerNames[8] = "Arms";
        LayerMask.layerNames[9] = "Ball";
        LayerMask.layerNames[10] = "BallFree";
        LayerMask.layerNames[11] = "BallHit";
        Screen.width = 1280;
        Screen.height = 720;
        World.Clear();
        World.AddScene("Join", Join);
        World.AddScene("RandomRuns", RandomRuns);
        World.AddScene("Buckingham", Buckingham);
        World.Load(scene);
    }

    /// <summary>Runs frames at 60 a second of game time with the given keys held.</summary>
    public static void Run(float seconds, params KeyCode[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < System.Math.Round(seconds * 60) && !World.quitRequested; i++) World.Frame(1 / 60f);
    }

    /// <summary>The loaded scene's name and the text of every active TextMesh.</summary>
    public static string Describe() => string.Join(" | ", new[] { World.sceneName }.Concat(
        World.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.text)));

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    static AudioClip[] Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 4410, 1, 44100, false)).ToArray();

    static Material Mat(string name) => new Material { name = name };

    static Renderer Wear(GameObject go, Material material)
    {
        Renderer renderer = go.Add<Renderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }

    static TextMesh Text(string text, float x, float y)
    {
        TextMesh mesh = Make(text, null, x, y).Add<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static Color[] Colors(params float[] shades) => shades.Select(s => new Color(s, s * 0.8f, 1 - s)).ToArray();

    static void Cameras(bool game)
    {
        GameObject main = Make("Main Camera", null, 0, 0, "MainCamera");
        main.transform.position = new Vector3(0, 0, -10);
        main.Add<Camera>();
        main.Add<MainCamera>();
        if (game) main.Add<AmplifyColorEffect>();
        Camera background = Make("Background Camera").Add<Camera>();
        background.backgroundColor = new Color(0.5f, 0.8f, 0.95f);
        background.gameObject.Add<BackgroundCamera>();
        GameObject soundObject = Make("Sound");
        soundObject.Add<AudioLowPassFilter>();
        Sound sound = soundObject.Add<Sound>();
        sound.ambienceClip = Clips("ambience", 1)[0];
        sound.rainClip = Clips("rain", 1)[0];
        sound.endLevelClip = Clips("end level", 1)[0];
    }

    static SoundHolder Sounds()
    {
        SoundHolder holder = Make("Sound Holder").Add<SoundHolder>();
        holder.clapping = Clips("clapping", 6);
        holder.stumpsHit = Clips("stumps hit", 5);
        holder.stumpsFall = Clips("stumps fall", 4);
        holder.disappointed = Clips("disappointed", 1);
        holder.ballThrow = Clips("ball throw", 1);
        holder.effortSounds = Clips("effort", 1);
        return holder;
    }

    static ResultText Result()
    {
        TextMesh mesh = Text("RESULT", 0, 2.5f);
        ResultText result = mesh.gameObject.Add<ResultText>();
        result.textMesh = mesh;
        return result;
    }

    static ScrollBackgroundColors Scroller(TextMesh title)
    {
        ScrollBackgroundColors scroller = Make("Scroller").Add<ScrollBackgroundColors>();
        scroller.titleColors = Colors(1, 0.6f, 0.3f);
        scroller.backgroundColors = Colors(0.2f, 0.5f, 0.8f);
        scroller.titleText = title;
        return scroller;
    }

    static void Join()
    {
        Cameras(false);
        var join = Make("Join Controller").Add<JoinController>();
        join.pitch1 = Make("Pitch 1", null, 0, -2).transform;
        join.pitch2 = Make("Pitch 2", null, 0, -2.5f).transform;
        join.camera = Camera.main;
        join.titleText = Text("CRICKET", 0, 3);
        join.titleText.gameObject.Add<WobbleText>();
        join.joinText = Text("HOLD YOUR KEY TO JOIN", 0, 3);
        join.youWantToText = Text("BOTH HOLD TO PLAY", 0, 3);
        join.scroller = Scroller(join.titleText);
        Material team1 = Mat("team 1"), team2 = Mat("team 2");
        join.player1 = JoinPlayer(0, -3, team1, team2);
        join.player2 = JoinPlayer(1, 3, team1, team2);
    }

    static Player JoinPlayer(int playerNum, float x, Material team1, Material team2)
    {
        GameObject go = Make("Player " + (playerNum + 1), null, x, 0, "Player");
        go.Add<Rigidbody>();
        Player player = go.Add<Player>();
        player.playerNum = playerNum;
        player.uniformRenderers = new[] { Wear(go, Mat("uniform")) };
        UniformDresser dresser = go.Add<UniformDresser>();
        dresser.team1Uniform = team1;
        dresser.team2Uniform = team2;
        return player;
    }

    static void RandomRuns()
    {
        Cameras(true);
        Camera.main.gameObject.Add<InterfaceCameraShake>();
        GameController game = Make("Game Controller").Add<GameController>();
        SoundHolder sounds = Sounds();
        SoundHolderBall ballSounds = Make("Ball Sounds").Add<SoundHolderBall>();
        ballSounds.batHitSounds = Clips("bat hit", 4);
        ballSounds.ballBounce = Clips("bounce", 4);
        ballSounds.bodyHitSounds = Clips("body hit", 4);
        SoundHolderBat batSounds = Make("Bat Sounds").Add<SoundHolderBat>();
        batSounds.batHitSounds = Clips("bat on bat", 2);
        batSounds.bodyHitSounds = Clips("bat on body", 2);
        batSounds.groundHitSounds = Clips("bat on ground", 2);
        batSounds.umbrellaHitSounds = Clips("umbrella", 2);

        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject stumps = Make("Stumps", prefabs.transform, 0, 0, "Stumps");
        game.stumpsPrefab = stumps.Add<Stumps>();
        game.stumpsPrefab.soundHolder = sounds;
        stumps.Add<Rigidbody>();
        stumps.Add<Collider>();
        Ball BallPrefab(string name)
        {
            GameObject go = Make(name, prefabs.transform, 0, 0, "Ball");
            go.Add<Collider>();
            Ball ball = go.Add<Ball>();
            ball.soundHolder = sounds;
            ball.soundHolderBall = ballSounds;
            ball.fireBallTrail = go.Add<TrailRenderer>();
            return ball;
        }
        game.cricketBall = BallPrefab("Cricket Ball");
        game.bowlingBall = BallPrefab("Bowling Ball");
        game.golfBall = BallPrefab("Golf Ball");
        game.beachBall = BallPrefab("Beach Ball");
        Make("Beach Ball Model", game.beachBall.transform);
        game.footBall = BallPrefab("Football");
        game.fireBall = BallPrefab("Fire Ball");

        game.stumptsLeftDummyTransform = Make("Stumps Left", null, -6, -0.5f).transform;
        game.stumptsRightDummyTransform = Make("Stumps Right", null, 6, -0.5f).transform;
        game.team1Uniform = Mat("team 1");
        game.team2Uniform = Mat("team 2");
        game.ballsLeftText = Text("BALLS", 0, 4);
        game.ballsLeftText.gameObject.Add<BallsLeftDisplay>();
        game.leftSideText = Text("0", -6, 4);
        game.leftShakeScore = game.leftSideText.gameObject.Add<ScoreText>();
        game.rightSideText = Text("0", 6, 4);
        game.rightShakeScore = game.rightSideText.gameObject.Add<ScoreText>();
        game.rainEmmitter = Make("Rain").Add<ParticleEmitter>();
        game.rainEmmitter.enabled = false;
        game.timeSlowedTexture = new Texture2D(1, 1) { name = "time slowed" };
        game.rainyTexture = new Texture2D(1, 1) { name = "rainy" };

        game.bowlerLeft = Character<Bowler>("Bowler Left", -4, sounds, null);
        game.batsmanLeft = Character<Batsman>("Batsman Left", -5, sounds, batSounds);
        game.bowlerRight = Character<Bowler>("Bowler Right", 4, sounds, null);
        game.batsmanRight = Character<Batsman>("Batsman Right", 5, sounds, batSounds);

        Result();
        DustEffects dust = Make("Dust").Add<DustEffects>();
        dust.gameObject.Add<ParticleEmitter>();
        dust.color = new Color(0.8f, 0.7f, 0.5f);
        Make("Fielder 1", null, 0, 3.5f).Add<Catcher>();
        Make("Fielder 2", null, -7, 2).Add<Catcher>();
        Make("Ground", null, 0, -1.5f, "Ground").Add<Collider>();
    }

    /// <summary>A ragdoll character: root, arm, head and neck, and a bat or the bowling hand.</summary>
    public static T Character<T>(string name, float x, SoundHolder sounds, SoundHolderBat batSounds, bool sword = false) where T : Player
    {
        GameObject root = Make(name, null, x, 0, typeof(T) == typeof(Bowler) ? "Bowler" : "Batsman");
        root.Add<Rigidbody>();
        Collider rootCollider = root.Add<Collider>();
        CharacterUpright upright = root.Add<CharacterUpright>();
        T player = root.Add<T>();
        player.playerNum = x < 0 ? 0 : 1;
        player.uniformRenderers = new[] { Wear(root, Mat("uniform")) };

        GameObject upperArm = Make("Upper Arm", root.transform, 0, 0.8f);
        ConfigurableJoint upperArmJoint = upperArm.Add<ConfigurableJoint>();
        upperArmJoint.angularXDrive = new JointDrive { positionSpring = 150 };
        GameObject foreArm = Make("Fore Arm", upperArm.transform, 0, 0.5f);
        ConfigurableJoint foreArmJoint = foreArm.Add<ConfigurableJoint>();
        foreArmJoint.angularXDrive = new JointDrive { positionSpring = 240 };
        foreArm.Add<Collider>();
        CharacterMaintainHeight maintainHeight = foreArm.Add<CharacterMaintainHeight>();
        player.arms = new[] { upperArm.Add<Rigidbody>(), foreArm.Add<Rigidbody>() };

        GameObject head = Make("Head", root.transform, 0, 1.4f);
        head.Add<Rigidbody>();
        head.Add<Collider>();
        HumanSkin skin = root.Add<HumanSkin>();
        skin.skinRenderers = new[] { Wear(head, Mat("skin")) };
        skin.skinMaterials = new[] { Mat("skin light"), Mat("skin dark") };
        BatsmanHead batsmanHead = head.Add<BatsmanHead>();
        batsmanHead.helmetObject = Make("Helmet", head.transform, 0, 0.2f);
        batsmanHead.headWithHelmet = Make("Head With Helmet", head.transform);
        batsmanHead.headWithoutHelmet = new[] { Make("Bare Head", head.transform) };
        batsmanHead.hairHolder = Make("Hair", head.transform);
        batsmanHead.uprightForce = upright;
        CharacterHeadAche headAche = head.Add<CharacterHeadAche>();
        headAche.noseBleed = Make("Nose Bleed", head.transform);
        headAche.noseBleed.SetActive(false);
        headAche.soundHolder = sounds;
        GameObject neck = Make("Neck", root.transform, 0, 1.1f);
        neck.Add<Rigidbody>();
        neck.Add<Collider>();
        neck.Add<BodyPart>().disableUpright = upright;

        if (player is Batsman batsman)
        {
            batsman.armRigidbody = player.arms[1];
            batsman.upperArmJoint = upperArmJoint;
            batsman.foreArmJoint = foreArmJoint;
            batsman.foreArmMaintainHeight = maintainHeight;
            GameObject Holder(string holderName)
            {
                GameObject holder = Make(holderName, foreArm.transform);
                GameObject held = Make(sword ? "Sword" : "Bat", holder.transform, 0, 0.5f, sword ? "Untagged" : "Bat");
                held.Add<Rigidbody>();
                held.Add<Collider>();
                if (sword)
                {
                    held.Add<Sword>();
                    return holder;
                }
                held.Add<Bat>().soundHolder = batSounds;
                held.Add<IgnoreCollider>().ignoreCollider = rootCollider;
                held.Add<IgnoreChildColliders>().other = root.transform;
                return holder;
            }
            batsman.armCricketHolder = Holder("Cricket Holder");
            batsman.armGolfHolder = Holder("Golf Holder");
            batsman.armUmbrellaHolder = Holder("Umbrella Holder");
        }
        else if (player is Bowler bowler)
        {
            bowler.armTransform = upperArm.transform;
            bowler.armBody = player.arms[0];
            bowler.upperArmJoint = upperArmJoint;
            bowler.foreArmJoint = foreArmJoint;
            bowler.foreArmMaintainHeight = maintainHeight;
            bowler.ballDummy = Make("Hand", foreArm.transform, 0, 0.5f).transform;
            Wear(bowler.ballDummy.gameObject, Mat("ball"));
            bowler.umbrella = Make("Umbrella", root.transform, 0, 2).transform;
            bowler.umbrella.gameObject.SetActive(false);
            bowler.soundHolder = sounds;
            foreArm.Add<IgnoreChildColliders>().other = root.transform;
        }
        return player;
    }

    static void Buckingham()
    {
        Cameras(true);
        SoundHolder sounds = Sounds();
        KnightController knights = Make("Knight Controller").Add<KnightController>();
        knights.scroller = Scroller(Text("ARISE", 0, 3));
        knights.captainLeft = Captain("Captain Left", -3, 0, sounds);
        knights.captainRight = Captain("Captain Right", 3, 1, sounds);
        Batsman queenRight = Character<Batsman>("Queen Right", 5, sounds, null, true);
        queenRight.playerNum = 0;
        knights.queenRight = queenRight.gameObject;
        Batsman queenLeft = Character<Batsman>("Queen Left", -5, sounds, null, true);
        queenLeft.playerNum = 1;
        knights.queenLeft = queenLeft.gameObject;
        Result();
    }

    static GameObject Captain(string name, float x, int playerIndex, SoundHolder sounds)
    {
        GameObject root = Make(name, null, x, 0, "Player");
        root.Add<Rigidbody>();
        root.Add<Collider>();
        root.Add<CharacterUpright>();
        Material clothes1 = Mat("clothes 1"), clothes2 = Mat("clothes 2"), skin = Mat("skin"), hair1 = Mat("hair 1"), hair2 = Mat("hair 2");
        CharacterColours colours = root.Add<CharacterColours>();
        colours.playerIndex = playerIndex;
        colours.clothes1Materials = new[] { Mat("blue clothes 1"), Mat("orange clothes 1") };
        colours.clothes2Materials = new[] { Mat("blue clothes 2"), Mat("orange clothes 2") };
        colours.skinMaterials = new[] { Mat("skin light"), Mat("skin dark") };
        colours.hair1Materials = new[] { Mat("blond 1"), Mat("dark 1") };
        colours.hair2Materials = new[] { Mat("blond 2"), Mat("dark 2") };
        colours.currentClothes1Material = clothes1;
        colours.currentClothes2Material = clothes2;
        colours.currentSkinMaterial = skin;
        colours.currentHair1Material = hair1;
        colours.currentHair2Material = hair2;
        Knight knight = root.Add<Knight>();
        knight.soundHolder = sounds;
        Transform Limb(string limbName, float lx, float ly, Material material)
        {
            GameObject limb = Make(limbName, root.transform, lx, ly);
            limb.Add<Rigidbody>();
            limb.Add<ConfigurableJoint>();
            limb.Add<Collider>();
            Wear(limb, material);
            return limb.transform;
        }
        Wear(root, clothes1);
        knight.head = Limb("Head", 0, 1.4f, skin);
        Wear(Make("Hair", knight.head), hair1);
        knight.arm1 = Limb("Arm 1", -0.5f, 0.8f, clothes1);
        knight.arm2 = Limb("Arm 2", 0.5f, 0.8f, clothes1);
        knight.leg1 = Limb("Leg 1", -0.2f, -0.8f, clothes2);
        knight.leg2 = Limb("Leg 2", 0.2f, -0.8f, hair2);
        return root;
    }
}
