// The rules, branches and error paths the jobs rest on.
using UnityEngine;
using Xunit;
using static JobTests;

public class RuleTests
{
    [Fact]
    public void AnUnknownCharacterLeavesTheHeadEmptyAndWarns()
    {
        // Nadie matches neither character the scene offers, Gato nor Perro.
        PlayerPrefs.SetString("Character P1", "Nadie");
        var scene = new FilledScene(2, 1);
        // The warning comes during the first frame, when the scripts' Awake and Start run.
        Assert.Contains("No character for Player 1!", Warnings(() => Engine.Frame(frame)));
        Assert.Equal(0, scene.huds[0].head.transform.childCount);
    }

    [Fact]
    public void AnUnknownSoundWarnsAndPlaysNothing()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        Assert.Contains("\"Nada\" no existe", Warnings(() => scene.audio.Play("Nada")));
        Assert.DoesNotContain(scene.audio.sounds, sound => sound.source.isPlaying);
    }

    /// <summary>
    /// Builds a bare scene with one player and no manager. The named private mode flags are set to
    /// true and the vertical axis is held at 1, so a player allowed to move gets some z velocity.
    /// </summary>
    private static CharacterMovement Mover(params string[] minigames)
    {
        Engine.NewScene();
        var player = new GameObject("Player");
        player.AddComponent<Rigidbody>();
        var movement = player.AddComponent<CharacterMovement>();
        (movement.AxisHorizontal, movement.AxisVertical) = ("Horizontal", "Vertical");
        foreach (var minigame in minigames)
        {
            Engine.Set(movement, minigame, true);
        }
        Engine.SetAxis("Vertical", 1f);
        return movement;
    }

    private static bool Moves(CharacterMovement movement)
    {
        var body = movement.GetComponent<Rigidbody>();
        // Velocity is cleared first, so a nonzero z can only come from this one frame.
        body.velocity = default;
        Engine.Frame(frame);
        return body.velocity.z != 0f;
    }

    [Fact]
    public void PuzzleStopsOnceEveryPieceIsSolvedOrTheGameIsPaused()
    {
        var movement = Mover("puzzle");
        var solver = movement.gameObject.AddComponent<PuzzleController>();
        // There are two pieces, so a solver count of 2 means every piece is solved.
        Engine.Set(movement, "puzzles", new[] { new GameObject("A").AddComponent<Puzzle>(), new GameObject("B").AddComponent<Puzzle>() });
        // The manager's Start, on the first frame Moves runs, sets start.
        var manager = new GameObject("Manager").AddComponent<GameManagerPuzzle>();
        Assert.True(Moves(movement));
        solver.count = 2;
        Assert.False(Moves(movement));
        // The count is back below two pieces, so only the pause stops the player now.
        solver.count = 1;
        manager.paused = true;
        Assert.False(Moves(movement));
    }

    [Fact]
    public void ShowdownStopsWhenInmuneOutOfCountOrNotStarted()
    {
        var movement = Mover("showdown");
        var fighter = movement.gameObject.AddComponent<ShowdownController>();
        var manager = new GameObject("Manager").AddComponent<GameManagerShowdown>();
        fighter.count = 1;
        Assert.True(Moves(movement));
        fighter.inmune = true;
        Assert.False(Moves(movement));
        (fighter.inmune, fighter.count) = (false, 0);
        Assert.False(Moves(movement));
        (fighter.count, manager.start) = (1, false);
        // Start has already run by now, so the start set to false above stays false for this
        // frame.
        Assert.False(Moves(movement));
    }

    [Fact]
    public void FilledStopsDuringAFill()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var movement = scene.players[0].GetComponent<CharacterMovement>();
        Engine.SetAxis(movement.AxisVertical, 1f);
        // The contact alone, with no frame after it, must stop the next frame's movement.
        Engine.Touch(scene.players[0], scene.tubs[0]);
        Assert.False(Moves(movement));
    }

    [Fact]
    public void WithNoneOrTwoMinigamesItMovesAfterAWarning()
    {
        // First no mode is set, then two at once; each case must warn and still move.
        foreach (var minigames in new[] { new string[0], new[] { "puzzle", "showdown" } })
        {
            var movement = Mover(minigames);
            bool moved = false;
            Assert.Contains("more than one (or none) Mini", Warnings(() => moved = Moves(movement)));
            Assert.True(moved);
        }
    }

    [Fact]
    public void AFilledTubStartsNoFillButInSuddenDeathAndOnlyForPlayers()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        var (tub, second) = (scene.tubs[0], scene.players[1].GetComponent<FilledController>());
        // An object without the Player tag starts no fill, so the water stays hidden.
        Engine.Touch(new GameObject("Ball"), tub);
        Assert.False(tub.transform.GetChild(0).gameObject.activeSelf);
        Engine.Touch(scene.players[0], tub);
        // Player 1 has filled the tub, so player 2's contact must not set nextPhase.
        Engine.Touch(scene.players[1], tub);
        Assert.False(second.nextPhase);
        PlayerPrefs.SetString("Sudden Death", "1");
        // Reset in finally because PlayerPrefs is static and shared by all the tests.
        try { Engine.Touch(scene.players[1], tub); } finally { PlayerPrefs.SetString("Sudden Death", ""); }
        Assert.True(second.nextPhase);
    }

    [Fact]
    public void InputOutsideTheWindowDrainsTheBarAndCountsNothing()
    {
        var scene = new FilledScene(2, 1);
        Engine.Frame(frame);
        Engine.Touch(scene.players[0], scene.tubs[0]);
        Engine.Frame(frame);
        scene.HoldKey(0);
        Engine.Frame(frame);
        Engine.Frame(frame);
        // After two frames with the key held, the key is held .06 off target for a .1 s frame.
        scene.HoldKey(0, .06f);
        Engine.Frame(.1f);
        // The expected value reads as two .02 s frames filling the bar to 2/15, then .1 taken away
        // by the .1 s frame off the window.
        Assert.Equal(2f / 15f - .1f, scene.huds[0].bar.value, 4);
        Assert.Equal(0, scene.players[0].GetComponent<FilledController>().count);
    }

    [Fact]
    public void EachKeyReadsItsOwnAxisAndSign()
    {
        // A maxGoals of 100 keeps this test's up to 100 fills from ending the match.
        var scene = new FilledScene(100, 1);
        var (player, bar) = (scene.players[0], scene.huds[0].bar);
        var movement = player.GetComponent<CharacterMovement>();
        var (horizontal, vertical) = (movement.AxisHorizontal, movement.AxisVertical);
        // Set before the first frame; the loop expects every fill to count after two frames of the
        // right key.
        bar.maxValue = 1f;
        Engine.Frame(frame);
        var keys = new HashSet<string>();
        // Sudden Death lets the one tub be filled again on every pass.
        PlayerPrefs.SetString("Sudden Death", "1");
        try
        {
            for (int fill = 1; fill <= 100 && keys.Count < 4; fill++)
            {
                Engine.SetAxis(horizontal, 0f);
                Engine.SetAxis(vertical, 0f);
                Engine.Touch(player, scene.tubs[0]);
                Engine.Frame(frame);
                keys.Add(scene.HoldKey(0));
                var (x, z) = (Input.GetAxis(horizontal), Input.GetAxis(vertical));
                // First both signs are flipped, then the two axes are swapped; either input must
                // leave the bar empty.
                foreach (var (wrongX, wrongZ) in new[] { (-x, -z), (z, x) })
                {
                    Engine.SetAxis(horizontal, wrongX);
                    Engine.SetAxis(vertical, wrongZ);
                    Engine.Frame(frame);
                    Assert.Equal(0f, bar.value);
                }
                scene.HoldKey(0);
                Engine.Frame(frame);
                Engine.Frame(frame);
                Assert.Equal(fill, player.GetComponent<FilledController>().count);
            }
        }
        finally { PlayerPrefs.SetString("Sudden Death", ""); }
        // The loop stops early once all four keys have been seen.
        Assert.Equal(4, keys.Count);
    }
}
