/*
 * Xunit tests drive the game's Unity scenes through the Scenes, World and Play helpers, which
 * start or load scenes, advance time and find objects. One test follows the single Sound object
 * across scene loads and checks its music clip, pitch and low-pass filter. Others check effect
 * throttling, music fading, screen feedback (result text, score shake, background colour, dust,
 * camera), title wobble and character materials. Most tests begin with Scenes.Start or Play.Match,
 * so each sets up its own scene state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void OneSoundAcrossScenesFollowsTimeAndPicksTheMusic()
    {
        Scenes.Start("Join");
        Scenes.Run(0.1f);
        Sound sound = Sound.GetInstance();
        Assert.Equal("ambience0", sound.music.clip.name);
        AudioLowPassFilter lowPass = sound.GetComponent<AudioLowPassFilter>();
        Assert.False(lowPass.enabled);
        // Reset comes before the next load, so game mode 6 is applied to a freshly loaded run.
        GameController.Reset();
        World.Load("RandomRuns");
        Play.Find<GameController>().forceGameMode = 6;
        Scenes.Run(0.1f);
        Assert.Same(sound, Sound.GetInstance());
        Assert.Single(Play.All<Sound>());
        // Game mode 6 slows the music to two thirds pitch and turns on a 500 Hz low-pass filter on
        // the same Sound object.
        Assert.Equal(2 / 3f, sound.music.pitch, 3);
        Assert.True(lowPass.enabled);
        Assert.Equal(500, lowPass.cutoffFrequency, 1);
        // After three more Play.Next steps the music switches from ambience to rain.
        Play.Next(3);
        Assert.Equal("rain0", sound.music.clip.name);
        World.Load("Buckingham");
        Scenes.Run(0.1f);
        Assert.Equal("end level0", sound.music.clip.name);
        World.Load("Join");
        Scenes.Run(0.1f);
        Assert.Equal("ambience0", sound.music.clip.name);
    }

    [Fact]
    public void OneEffectAFrameUnlessForcedAndOneShotsGoAfterTheirClip()
    {
        Play.Match(14);
        Sound sound = Sound.GetInstance();
        SoundHolder holder = Play.Find<SoundHolder>();
        sound.PlaySoundEffect(holder.clapping[0], 1);
        sound.PlaySoundEffect(holder.clapping[1], 1);
        sound.PlayEffortSound(holder);
        // Only the first effect in a frame plays. The second clapping clip and the effort sound
        // are both dropped.
        Assert.Equal(new[] { "clapping0" }, Play.Played);
        // The forced variant plays even after an effect has already played this frame.
        sound.PlaySoundEffectForced(new[] { holder.clapping[2] }, 1);
        Assert.Equal(new[] { "clapping0", "clapping2" }, Play.Played);
        Scenes.Run(0.2f);
        // Played is empty once time passes, so it holds only recent plays.
        Assert.Empty(Play.Played);
        // A null holder plays nothing and does not use up the frame's single effect.
        sound.PlayEffortSound(null);
        sound.PlayEffortSound(holder);
        Assert.Equal(new[] { "effort0" }, Play.Played);
    }

    [Fact]
    public void MusicCanBeFadedAndReplaced()
    {
        Play.Match(14);
        Sound sound = Sound.GetInstance();
        Scenes.Run(1 / 60f);
        Sound.FadeMusic();
        Scenes.Run(0.1f);
        // After the fade starts, volume is 1.15 at 0.1 s and 0.85 at 0.4 s. That is a drop of 0.3
        // over 0.3 s, about 1 per second.
        Assert.Equal(1.15f, sound.music.volume, 2);
        Scenes.Run(0.3f);
        Assert.Equal(0.85f, sound.music.volume, 2);
        AudioClip song = AudioClip.Create("song", 100, 1, 100, false);
        Sound.PlayMusic(song);
        Scenes.Run(1 / 60f);
        Assert.Same(song, sound.music.clip);
        // PlayMusic also stores the song as the ambience clip.
        Assert.Same(song, sound.ambienceClip);
    }

    [Fact]
    public void ScreenFeedbackMovesShakesAndColours()
    {
        GameController game = Play.Match(14);
        ResultText.ShowResult("6");
        Scenes.Run(0.5f);
        // Within half a second the result text moves to x = 4.
        Assert.Equal(4, Play.Find<ResultText>().transform.position.x, 1);

        Vector3 scoreRest = game.rightSideText.transform.position;
        game.rightShakeScore.ShakeScore(1);
        Scenes.Run(0.1f);
        Assert.NotEqual(scoreRest, game.rightSideText.transform.position);
        Scenes.Run(0.5f);
        // The shake is temporary. After 0.6 s in total the score text is back at its resting
        // position.
        Assert.Equal(scoreRest, game.rightSideText.transform.position);

        Camera background = GameObject.Find("Background Camera").GetComponent<Camera>();
        Color start = background.backgroundColor;
        GameController.SetBackgroundRed();
        Assert.NotEqual(start, background.backgroundColor);
        BackgroundCamera.Reset();
        // BackgroundCamera.Reset restores the colour that SetBackgroundRed changed.
        Assert.Equal(start, background.backgroundColor);

        ParticleEmitter dust = Play.Find<DustEffects>().GetComponent<ParticleEmitter>();
        DustEffects.CreateDust(Vector3.zero, 0.05f, 5, 1, Vector3.up);
        // A count of 5 passed to CreateDust gives exactly 5 particles.
        Assert.Equal(5, dust.particleCount);

        GameObject second = new GameObject("Second Camera");
        second.AddComponent<Camera>().orthographicSize = 7;
        second.AddComponent<MainCamera>();
        Scenes.Run(1 / 60f);
        // Adding a MainCamera component lets the new camera's orthographic size of 7 reach
        // Camera.main.
        Assert.Equal(7, Camera.main.orthographicSize);
    }

    [Fact]
    public void TheTitleWobbles()
    {
        Scenes.Start("Join");
        Transform title = Play.Find<WobbleText>().transform;
        Scenes.Run(0.05f);
        float first = title.localScale.x;
        Scenes.Run(0.05f);
        Assert.NotEqual(first, title.localScale.x);
        // Scale changes between frames but stays within 0.8 to 1.2.
        Assert.InRange(title.localScale.x, 0.8f, 1.2f);
    }

    [Fact]
    public void CharactersWearTheirTeamSkinAndColours()
    {
        Scenes.Start("Join");
        Scenes.Run(0.1f);
        JoinController join = Play.Find<JoinController>();
        Assert.Equal("team 1", join.player1.uniformRenderers[0].sharedMaterial.name);
        Assert.Equal("team 2", join.player2.uniformRenderers[0].sharedMaterial.name);

        GameController game = Play.Match(14);
        string skin = game.batsman.GetComponent<HumanSkin>().skinRenderers[0].sharedMaterial.name;
        Assert.StartsWith("skin ", skin);
        Play.Next(14);
        // The batsman's skin material is kept after Play.Next.
        Assert.Equal(skin, Play.Find<GameController>().batsman.GetComponent<HumanSkin>().skinRenderers[0].sharedMaterial.name);

        Scenes.Start("Buckingham");
        Scenes.Run(0.1f);
        CharacterColours colours = Play.Find<KnightController>().captainRight.GetComponent<CharacterColours>();
        Knight knight = colours.GetComponent<Knight>();
        Assert.Same(colours.clothes1Materials[1], colours.GetComponent<Renderer>().sharedMaterial);
        Assert.Contains(knight.head.GetComponent<Renderer>().sharedMaterial, colours.skinMaterials);
        int hair = System.Array.IndexOf(colours.hair1Materials, knight.head.GetChild(0).GetComponent<Renderer>().sharedMaterial);
        // Leg 2 uses the hair2 material at the same index as the head child's hair1 material.
        Assert.Same(colours.hair2Materials[hair], knight.leg2.GetComponent<Renderer>().sharedMaterial);
        // Leg 1 uses clothes2 index 1, matching the body's clothes1 index 1.
        Assert.Same(colours.clothes2Materials[1], knight.leg1.GetComponent<Renderer>().sharedMaterial);
    }
}
