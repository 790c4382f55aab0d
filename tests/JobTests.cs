// One test for each job the scripts offer: the Filled scene of example/ played frame by frame.
using UnityEngine;
using Xunit;

// The stand-in keeps one live scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// The same 1/50 s frame as example/Program.cs.
    /// </summary>
    internal const float frame = .02f;

    internal static string Warnings(Action play)
    {
        var screen = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { play(); } finally { Console.SetOut(screen); }
        return log.ToString();
    }

    [Fact]
    public void TheSavedCharacterStandsOnItsPlayersHead()
    {
        PlayerPrefs.SetString("Character P2", "Gato");
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var head = scene.huds[1].head.transform;
        Assert.Equal(1, head.childCount);
        Assert.Equal("Gato(Clone)", head.GetChild(0).gameObject.name);
    }

    [Fact]
    public void EachSoundPlaysAndStopsOnItsOwnSource()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var (song, water) = (scene.audio.sounds[0].source, scene.audio.sounds[1]);
        Assert.NotSame(song, water.source);
        // The water's source must carry its Sound's clip, volume, pitch and loop, compared as one
        // tuple.
        Assert.Equal((water.clip, .8f, 1.2f, false), (water.source.clip, water.source.volume, water.source.pitch, water.source.loop));
        scene.audio.Play("Agua");
        Assert.True(water.source.isPlaying && !song.isPlaying);
        scene.audio.Stop("Agua");
        Assert.False(water.source.isPlaying);
    }

    [Fact]
    public void ChangeVolumeSetsTheMusicAndLeavesTheEffects()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        scene.audio.ChangeVolume(.2f);
        Assert.Equal(.2f, scene.audio.sounds[0].source.volume);
        Assert.Equal(.8f, scene.audio.sounds[1].source.volume);
    }

    [Fact]
    public void EightDEffectSweepsTheSongFromSideToSide()
    {
        PlayerPrefs.SetInt("8D Effect", 1);
        var scene = new FilledScene(2, 1);
        var pans = new List<float>();
        for (int i = 0; i < 3; i++)
        {
            // Three frames of 1.5 s each, read after 1.5, 3 and 4.5 s of play.
            Engine.Frame(1.5f);
            pans.Add(scene.audio.sounds[0].source.panStereo);
        }
        Assert.Equal(new[] { .5f, 1f, .5f }, pans);
        PlayerPrefs.SetInt("8D Effect", 0);
        // With the effect off, one frame brings the song back to the centre.
        Engine.Frame(frame);
        Assert.Equal(0f, scene.audio.sounds[0].source.panStereo);
    }

    [Fact]
    public void TheAxesTurnThePlayerAndMoveItAlongItsForward()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var movement = scene.players[0].GetComponent<CharacterMovement>();
        Engine.SetAxis(movement.AxisHorizontal, 1f);
        Engine.SetAxis(movement.AxisVertical, .5f);
        // One .75 s frame. A velocity along x alone means the stub's forward, (sin yaw, 0, cos
        // yaw), has turned off the z axis.
        Engine.Frame(.75f);
        var velocity = scene.players[0].GetComponent<Rigidbody>().velocity;
        Assert.Equal(4.5f, velocity.x, 3);
        Assert.Equal(0f, velocity.z, 3);
    }

    [Fact]
    public void TouchingAnEmptyTubStartsAFillThere()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var tub = scene.tubs[0];
        Engine.Touch(scene.players[0], tub);
        Engine.Frame(frame);
        Assert.True(scene.huds[0].panel.activeSelf);
        // The tub's first child is the water object built by FilledScene.Tub.
        Assert.True(tub.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(tub.GetComponent<ParticleSystem>().isEmitting);
    }

    [Fact]
    public void FullBarsCountRankThePlayersAndNameTheWinner()
    {
        var scene = new FilledScene(2, 2);
        Engine.Frame(frame);
        var (player, hud) = (scene.players[1], scene.huds[1]);
        for (int fill = 1; fill <= 2; fill++)
        {
            Engine.Touch(player, scene.tubs[fill - 1]);
            Engine.Frame(frame);
            Assert.True(player.GetComponent<Rigidbody>().isKinematic);
            // A marker between 80 and 720 makes HoldKey hold an axis value from 0.1 to 0.9.
            Assert.InRange(hud.marker.rectTransform.anchoredPosition.x, 80f, 720f);
            Assert.Contains(scene.HoldKey(1), new[] { "ADELANTE", "ATRÁS", "IZQUIERDA", "DERECHA" });
            // 160 frames of .02 s give the held key 3.2 s to fill the bar.
            for (int i = 0; i < 160; i++)
            {
                Engine.Frame(frame);
            }
            Assert.Equal($"Rellenados: {fill}/2", hud.count.text);
            // Player 2 is the only player filling, so ranking by count puts it first.
            Assert.Same(player, scene.manager.players[0].gameObject);
        }
        // One more frame after the last fill is needed before done is expected.
        Engine.Frame(frame);
        Assert.True(scene.manager.done);
        Assert.Same(player, scene.manager.winner);
        Assert.Equal("Player 2", scene.manager.nameWinner);
    }

    [Fact]
    public void LoadLevelShowsItsProgressOnceUpTo100()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        LevelLoader.instance.LoadLevel(1);
        Assert.True(scene.loader.loadingScreen.activeSelf);
        var shown = new List<string>();
        for (int i = 0; i < 11; i++)
        {
            Engine.Frame(frame);
            // LoadLevel is asked again every frame, yet the percentages must keep rising, so a
            // second call may not restart the load.
            LevelLoader.instance.LoadLevel(2);
            shown.Add(scene.loader.progressText.text);
        }
        // The stub's progress starts at 0 and rises by 0.1 a frame to 0.9. The texts match that
        // progress divided by 0.9 and cut to a whole number, so 0.5 gives 55%. They run one frame
        // behind because Update runs before the load steps.
        Assert.Equal(new[] { "0%", "11%", "22%", "33%", "44%", "55%", "66%", "77%", "88%", "100%", "100%" }, shown);
        Assert.Equal(1f, scene.loader.slider.value);
    }
}
