// The engine's part for the game: creates the three scenes the scripts name (Join, RandomRuns,
// Buckingham) from code, with the real scripts of src/ and placeholder art, and runs frames.
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene is built from code rather than a scene file. Start registers the three builder
/// methods by name, and Load runs the first one. Run holds keys for a span of frames. Describe
/// reads back the visible text. Builders read Camera.main, so Cameras must run before that read.
/// </summary>
public static class Scenes
{
    /// <summary>Sets the project's settings, registers the scenes in build order and loads the first.</summary>
    public static void Start(string scene = "Join")
    {
        // A fixed step of 0.005 s means 200 physics steps per second of game time.
        Time.fixedDeltaTime = 0.005f;
        // Unity keeps layers 0 to 7 for its built-in layers, so these names go into the first user
        // slots, 8 to 11.
        LayerMask.layerNames[8] = "Arms";
        LayerMask.layerNames[9] = "Ball";
        LayerMask.layerNames[10] = "BallFree";
        LayerMask.layerNames[11] = "BallHit";
        Screen.width = 1280;
        Screen.height = 720;
        World.Clear();
        // Registration order sets the build order: Join, then RandomRuns, then Buckingham. Each
        // scene is passed as the method that builds its objects.
        World.AddScene("Join", Join);
        World.AddScene("RandomRuns", RandomRuns);
        World.AddScene("Buckingham", Buckingham);
        // The name must match one of the three registered above. With no argument, Join loads.
        World.Load(scene);
    }

    /// <summary>Runs frames at 60 a second of game time with the given keys held.</summary>
    public static void Run(float seconds, params KeyCode[] keys)
    {
        // The held set is replaced on every call, not added to. A key held in one Run call is
        // released in the next unless it is listed again, and an empty key list releases
        // everything.
        Input.held.Clear();
        Input.held.UnionWith(keys);
        // The frame count is seconds times 60, rounded. For example, 2 gives 120 frames, 0.01
        // gives Round(0.6) = 1 frame, and 0.008 gives Round(0.48) = 0 frames. The quit flag is
        // checked before each frame, so a quit stops the loop early.
        for (int i = 0; i < System.Math.Round(seconds * 60) && !World.quitRequested; i++) World.Frame(1 / 60f);
    }

    /// <summary>The loaded scene's name and the text of every active TextMesh.</summary>
    public static string Describe() => string.Join(" | ", new[] { World.sceneName }.Concat(
        World.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.text)));

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, or world
    /// coordinates when parent is null. z is always 0.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Each clip has 4410 samples at 44100 Hz, so it is 0.1 s long. Clips are named with their
    /// index, from "clapping0" to "clapping5" for a count of 6.
    /// </summary>
    static AudioClip[] Clips(string name, int count) =>
        Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 4410, 1, 44100, false)).ToArray();

    static Material Mat(string name) => new Material { name = name };

    /// <summary>
    /// The renderer is returned so callers can put it straight into uniformRenderers or
    /// skinRenderers.
    /// </summary>
    static Renderer Wear(GameObject go, Material material)
    {
        Renderer renderer = go.AddComponent<Renderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }

    /// <summary>
    /// The text object is named after its starting text and has no parent.
    /// </summary>
    static TextMesh Text(string text, float x, float y)
    {
        TextMesh mesh = Make(text, null, x, y).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// Each shade s becomes (s, 0.8s, 1 − s). For example, 0.6 gives (0.6, 0.48, 0.4) and 1 gives
    /// (1, 0.8, 0).
    /// </summary>
    static Color[] Colors(params float[] shades) => shades.Select(s => new Color(s, s * 0.8f, 1 - s)).ToArray();

    /// <summary>
    /// The color effect is added only when game is true, which holds for RandomRuns and Buckingham;
    /// Join passes false. The MainCamera tag is what Camera.main looks for.
    /// </summary>
    static void Cameras(bool game)
    {
        GameObject main = Make("Main Camera", null, 0, 0, "MainCamera");
        // There is no parent, so this world position replaces Make's origin. A z of -10 puts the
        // camera in front of the z = 0 plane that everything else sits on.
        main.transform.position = new Vector3(0, 0, -10);
        main.AddComponent<Camera>();
        main.AddComponent<MainCamera>();
        if (game) main.AddComponent<AmplifyColorEffect>();
        Camera background = Make("Background Camera").AddComponent<Camera>();
        background.backgroundColor = new Color(0.5f, 0.8f, 0.95f);
        background.gameObject.AddComponent<BackgroundCamera>();
        // The filter goes on before the Sound script, so both share one object from the start.
        GameObject soundObject = Make("Sound");
        soundObject.AddComponent<AudioLowPassFilter>();
        Sound sound = soundObject.AddComponent<Sound>();
        sound.ambienceClip = Clips("ambience", 1)[0];
        sound.rainClip = Clips("rain", 1)[0];
        sound.endLevelClip = Clips("end level", 1)[0];
    }

    /// <summary>
    /// Clip counts per set are 6, 5, 4, 1, 1 and 1.
    /// </summary>
    static SoundHolder Sounds()
    {
        SoundHolder holder = Make("Sound Holder").AddComponent<SoundHolder>();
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
        // ResultText gets the mesh on its own object, placed at (0, 2.5).
        TextMesh mesh = Text("RESULT", 0, 2.5f);
        ResultText result = mesh.gameObject.AddComponent<ResultText>();
        result.textMesh = mesh;
        return result;
    }

    static ScrollBackgroundColors Scroller(TextMesh title)
    {
        ScrollBackgroundColors scroller = Make("Scroller").AddComponent<ScrollBackgroundColors>();
        // Titles get the shades 1, 0.6 and 0.3, and backgrounds get 0.2, 0.5 and 0.8, each mapped
        // through Colors.
        scroller.titleColors = Colors(1, 0.6f, 0.3f);
        scroller.backgroundColors = Colors(0.2f, 0.5f, 0.8f);
        scroller.titleText = title;
        return scroller;
    }

    static void Join()
    {
        Cameras(false);
        var join = Make("Join Controller").AddComponent<JoinController>();
        join.pitch1 = Make("Pitch 1", null, 0, -2).transform;
        join.pitch2 = Make("Pitch 2", null, 0, -2.5f).transform;
        // Camera.main is read only after Cameras has made the camera tagged MainCamera. Read
        // earlier, no camera would carry that tag.
        join.camera = Camera.main;
        // All three texts sit at (0, 3), on top of each other.
        join.titleText = Text("CRICKET", 0, 3);
        join.titleText.gameObject.AddComponent<WobbleText>();
        join.joinText = Text("HOLD YOUR KEY TO JOIN", 0, 3);
        join.youWantToText = Text("BOTH HOLD TO PLAY", 0, 3);
        join.scroller = Scroller(join.titleText);
        // Both players share these same two material instances.
        Material team1 = Mat("team 1"), team2 = Mat("team 2");
        // The player at x = -3 gets number 0 and the one at x = 3 gets number 1.
        join.player1 = JoinPlayer(0, -3, team1, team2);
        join.player2 = JoinPlayer(1, 3, team1, team2);
    }

    static Player JoinPlayer(int playerNum, float x, Material team1, Material team2)
    {
        // The name counts from 1 while playerNum counts from 0, so player 0 is named "Player 1".
        GameObject go = Make("Player " + (playerNum + 1), null, x, 0, "Player");
        go.AddComponent<Rigidbody>();
        Player player = go.AddComponent<Player>();
        player.playerNum = playerNum;
        player.uniformRenderers = new[] { Wear(go, Mat("uniform")) };
        UniformDresser dresser = go.AddComponent<UniformDresser>();
        dresser.team1Uniform = team1;
        dresser.team2Uniform = team2;
        return player;
    }

    static void RandomRuns()
    {
        Cameras(true);
        // Cameras has already placed this camera at (0, 0, -10). InterfaceCameraShake keeps that
        // local position as its rest point.
        Camera.main.gameObject.AddComponent<InterfaceCameraShake>();
        GameController game = Make("Game Controller").AddComponent<GameController>();
        SoundHolder sounds = Sounds();
        SoundHolderBall ballSounds = Make("Ball Sounds").AddComponent<SoundHolderBall>();
        ballSounds.batHitSounds = Clips("bat hit", 4);
        ballSounds.ballBounce = Clips("bounce", 4);
        ballSounds.bodyHitSounds = Clips("body hit", 4);
        SoundHolderBat batSounds = Make("Bat Sounds").AddComponent<SoundHolderBat>();
        batSounds.batHitSounds = Clips("bat on bat", 2);
        batSounds.bodyHitSounds = Clips("bat on body", 2);
        batSounds.groundHitSounds = Clips("bat on ground", 2);
        batSounds.umbrellaHitSounds = Clips("umbrella", 2);

        // Children of the inactive Prefabs object are inactive in the hierarchy. Describe,
        // GameObject.Find and GetComponentsInChildren therefore pass over them. Instantiate copies
        // each child's activeSelf, which stays true, and gives the clone no parent, so a clone
        // comes out active.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        GameObject stumps = Make("Stumps", prefabs.transform, 0, 0, "Stumps");
        game.stumpsPrefab = stumps.AddComponent<Stumps>();
        game.stumpsPrefab.soundHolder = sounds;
        stumps.AddComponent<Rigidbody>();
        stumps.AddComponent<Collider>();
        // Every ball is tagged "Ball" and shares both sound holders. Each one gets a TrailRenderer
        // in fireBallTrail, not only the fire ball.
        Ball BallPrefab(string name)
        {
            GameObject go = Make(name, prefabs.transform, 0, 0, "Ball");
            go.AddComponent<Collider>();
            Ball ball = go.AddComponent<Ball>();
            ball.soundHolder = sounds;
            ball.soundHolderBall = ballSounds;
            ball.fireBallTrail = go.AddComponent<TrailRenderer>();
            return ball;
        }
        game.cricketBall = BallPrefab("Cricket Ball");
        game.bowlingBall = BallPrefab("Bowling Ball");
        game.golfBall = BallPrefab("Golf Ball");
        game.beachBall = BallPrefab("Beach Ball");
        // The beach ball alone gets a child object, so its clones carry that child too.
        Make("Beach Ball Model", game.beachBall.transform);
        game.footBall = BallPrefab("Football");
        game.fireBall = BallPrefab("Fire Ball");

        // The field names are spelled as declared. The left and right markers sit at x = -6 and 6,
        // y = -0.5.
        game.stumptsLeftDummyTransform = Make("Stumps Left", null, -6, -0.5f).transform;
        game.stumptsRightDummyTransform = Make("Stumps Right", null, 6, -0.5f).transform;
        game.team1Uniform = Mat("team 1");
        game.team2Uniform = Mat("team 2");
        game.ballsLeftText = Text("BALLS", 0, 4);
        game.ballsLeftText.gameObject.AddComponent<BallsLeftDisplay>();
        // The score texts start at "0", placed at x = ±6, y = 4.
        game.leftSideText = Text("0", -6, 4);
        game.leftShakeScore = game.leftSideText.gameObject.AddComponent<ScoreText>();
        game.rightSideText = Text("0", 6, 4);
        game.rightShakeScore = game.rightSideText.gameObject.AddComponent<ScoreText>();
        game.rainEmmitter = Make("Rain").AddComponent<ParticleEmitter>();
        game.rainEmmitter.enabled = false;
        game.timeSlowedTexture = new Texture2D(1, 1) { name = "time slowed" };
        game.rainyTexture = new Texture2D(1, 1) { name = "rainy" };

        // Bowlers stand at x = ±4 and batsmen at ±5. Character derives playerNum from the sign of
        // x, so the left pair is 0 and the right pair is 1. Bowlers take null bat sounds because
        // only bats are given them.
        game.bowlerLeft = Character<Bowler>("Bowler Left", -4, sounds, null);
        game.batsmanLeft = Character<Batsman>("Batsman Left", -5, sounds, batSounds);
        game.bowlerRight = Character<Bowler>("Bowler Right", 4, sounds, null);
        game.batsmanRight = Character<Batsman>("Batsman Right", 5, sounds, batSounds);

        Result();
        DustEffects dust = Make("Dust").AddComponent<DustEffects>();
        dust.gameObject.AddComponent<ParticleEmitter>();
        dust.color = new Color(0.8f, 0.7f, 0.5f);
        Make("Fielder 1", null, 0, 3.5f).AddComponent<Catcher>();
        Make("Fielder 2", null, -7, 2).AddComponent<Catcher>();
        // The ground is the only object tagged "Ground", with its collider at y = -1.5.
        Make("Ground", null, 0, -1.5f, "Ground").AddComponent<Collider>();
    }

    /// <summary>A ragdoll character: root, arm, head and neck, and a bat or the bowling hand.</summary>
    static T Character<T>(string name, float x, SoundHolder sounds, SoundHolderBat batSounds, bool sword = false) where T : Player
    {
        // A Bowler gets the tag "Bowler" and any other T gets "Batsman". playerNum is 0 only for
        // negative x, so x = 0 gives 1.
        GameObject root = Make(name, null, x, 0, typeof(T) == typeof(Bowler) ? "Bowler" : "Batsman");
        root.AddComponent<Rigidbody>();
        Collider rootCollider = root.AddComponent<Collider>();
        CharacterUpright upright = root.AddComponent<CharacterUpright>();
        T player = root.AddComponent<T>();
        player.playerNum = x < 0 ? 0 : 1;
        player.uniformRenderers = new[] { Wear(root, Mat("uniform")) };

        // Positions chain through parents: the upper arm is 0.8 above the root and the forearm 0.5
        // above that, so a root at y = 0 puts the forearm at world y 1.3. The drives' springs are
        // 150 and 240.
        GameObject upperArm = Make("Upper Arm", root.transform, 0, 0.8f);
        ConfigurableJoint upperArmJoint = upperArm.AddComponent<ConfigurableJoint>();
        upperArmJoint.angularXDrive = new JointDrive { positionSpring = 150 };
        GameObject foreArm = Make("Fore Arm", upperArm.transform, 0, 0.5f);
        ConfigurableJoint foreArmJoint = foreArm.AddComponent<ConfigurableJoint>();
        foreArmJoint.angularXDrive = new JointDrive { positionSpring = 240 };
        foreArm.AddComponent<Collider>();
        // With CharacterMaintainHeight's defaults, desiredHeight is -0.5. A forearm at y 1.3 gives
        // below = -1.8, so there is no pull until it falls under -0.5. At y = -1 the pull is 10 ×
        // 0.5 = 5 upward.
        CharacterMaintainHeight maintainHeight = foreArm.AddComponent<CharacterMaintainHeight>();
        // Index 0 is the upper arm and index 1 the forearm. Batsman takes arms[1] and Bowler takes
        // arms[0].
        player.arms = new[] { upperArm.AddComponent<Rigidbody>(), foreArm.AddComponent<Rigidbody>() };

        GameObject head = Make("Head", root.transform, 0, 1.4f);
        head.AddComponent<Rigidbody>();
        head.AddComponent<Collider>();
        // HumanSkin sits on the root, but the renderer it gets is the head's.
        HumanSkin skin = root.AddComponent<HumanSkin>();
        skin.skinRenderers = new[] { Wear(head, Mat("skin")) };
        skin.skinMaterials = new[] { Mat("skin light"), Mat("skin dark") };
        // Every character gets BatsmanHead and the helmet objects, bowlers included.
        BatsmanHead batsmanHead = head.AddComponent<BatsmanHead>();
        batsmanHead.helmetObject = Make("Helmet", head.transform, 0, 0.2f);
        batsmanHead.headWithHelmet = Make("Head With Helmet", head.transform);
        batsmanHead.headWithoutHelmet = new[] { Make("Bare Head", head.transform) };
        batsmanHead.hairHolder = Make("Hair", head.transform);
        batsmanHead.uprightForce = upright;
        CharacterHeadAche headAche = head.AddComponent<CharacterHeadAche>();
        headAche.noseBleed = Make("Nose Bleed", head.transform);
        // The nose bleed starts inactive.
        headAche.noseBleed.SetActive(false);
        headAche.soundHolder = sounds;
        GameObject neck = Make("Neck", root.transform, 0, 1.1f);
        neck.AddComponent<Rigidbody>();
        neck.AddComponent<Collider>();
        // The neck's BodyPart holds the same CharacterUpright as the root.
        neck.AddComponent<BodyPart>().disableUpright = upright;

        if (player is Batsman batsman)
        {
            batsman.armRigidbody = player.arms[1];
            batsman.upperArmJoint = upperArmJoint;
            batsman.foreArmJoint = foreArmJoint;
            batsman.foreArmMaintainHeight = maintainHeight;
            // Each of the three holders hangs from the forearm and gets its own bat or sword, 0.5
            // above the holder.
            GameObject Holder(string holderName)
            {
                GameObject holder = Make(holderName, foreArm.transform);
                GameObject held = Make(sword ? "Sword" : "Bat", holder.transform, 0, 0.5f, sword ? "Untagged" : "Bat");
                held.AddComponent<Rigidbody>();
                held.AddComponent<Collider>();
                // The sword path returns before the Bat and collider-ignoring scripts are added. A
                // null batSounds, as Buckingham passes, is therefore never stored.
                if (sword)
                {
                    held.AddComponent<Sword>();
                    return holder;
                }
                held.AddComponent<Bat>().soundHolder = batSounds;
                // The bat gets both the root's collider and the root transform.
                held.AddComponent<IgnoreCollider>().ignoreCollider = rootCollider;
                held.AddComponent<IgnoreChildColliders>().other = root.transform;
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
            // The ball dummy sits at the forearm's end and wears the "ball" material.
            bowler.ballDummy = Make("Hand", foreArm.transform, 0, 0.5f).transform;
            Wear(bowler.ballDummy.gameObject, Mat("ball"));
            // The umbrella sits 2 above the root and starts inactive.
            bowler.umbrella = Make("Umbrella", root.transform, 0, 2).transform;
            bowler.umbrella.gameObject.SetActive(false);
            bowler.soundHolder = sounds;
            foreArm.AddComponent<IgnoreChildColliders>().other = root.transform;
        }
        return player;
    }

    static void Buckingham()
    {
        Cameras(true);
        SoundHolder sounds = Sounds();
        // This scene has no GameController, prefabs or ball objects.
        KnightController knights = Make("Knight Controller").AddComponent<KnightController>();
        knights.scroller = Scroller(Text("ARISE", 0, 3));
        // The left captain gets playerIndex 0 and the right one gets 1.
        knights.captainLeft = Captain("Captain Left", -3, 0, sounds);
        knights.captainRight = Captain("Captain Right", 3, 1, sounds);
        // From its x of 5, Character would give the right queen playerNum 1. These lines set the
        // numbers the other way round, 0 for the right queen and 1 for the left.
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
        // Captains are tagged "Player" and wear clothes1 on the root.
        GameObject root = Make(name, null, x, 0, "Player");
        root.AddComponent<Rigidbody>();
        root.AddComponent<Collider>();
        root.AddComponent<CharacterUpright>();
        Material clothes1 = Mat("clothes 1"), clothes2 = Mat("clothes 2"), skin = Mat("skin"), hair1 = Mat("hair 1"), hair2 = Mat("hair 2");
        CharacterColours colours = root.AddComponent<CharacterColours>();
        colours.playerIndex = playerIndex;
        colours.clothes1Materials = new[] { Mat("blue clothes 1"), Mat("orange clothes 1") };
        colours.clothes2Materials = new[] { Mat("blue clothes 2"), Mat("orange clothes 2") };
        colours.skinMaterials = new[] { Mat("skin light"), Mat("skin dark") };
        colours.hair1Materials = new[] { Mat("blond 1"), Mat("dark 1") };
        colours.hair2Materials = new[] { Mat("blond 2"), Mat("dark 2") };
        // These current materials are instances separate from the ones in the arrays above.
        colours.currentClothes1Material = clothes1;
        colours.currentClothes2Material = clothes2;
        colours.currentSkinMaterial = skin;
        colours.currentHair1Material = hair1;
        colours.currentHair2Material = hair2;
        Knight knight = root.AddComponent<Knight>();
        knight.soundHolder = sounds;
        // Each limb gets a rigidbody, a ConfigurableJoint with no drive set, a collider and a
        // renderer wearing the given material.
        Transform Limb(string limbName, float lx, float ly, Material material)
        {
            GameObject limb = Make(limbName, root.transform, lx, ly);
            limb.AddComponent<Rigidbody>();
            limb.AddComponent<ConfigurableJoint>();
            limb.AddComponent<Collider>();
            Wear(limb, material);
            return limb.transform;
        }
        Wear(root, clothes1);
        knight.head = Limb("Head", 0, 1.4f, skin);
        // The hair is a plain child of the head, with a renderer but no physics parts.
        Wear(Make("Hair", knight.head), hair1);
        knight.arm1 = Limb("Arm 1", -0.5f, 0.8f, clothes1);
        knight.arm2 = Limb("Arm 2", 0.5f, 0.8f, clothes1);
        knight.leg1 = Limb("Leg 1", -0.2f, -0.8f, clothes2);
        knight.leg2 = Limb("Leg 2", 0.2f, -0.8f, hair2);
        return root;
    }
}
