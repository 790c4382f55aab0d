// The Filled scene as the engine loads it: the scripts in src/ with their fields set as the scene
// sets them. The start (Program) plays it, and the tests build their scenes from it.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's fill display. The same objects go to that player's FilledController and
/// AssignCharacter, so HoldKey and the tests can read what those scripts show.
/// </summary>
public record Hud(GameObject head, GameObject panel, Slider bar, Image marker, Text key, Text count);

public class FilledScene
{
    /// <summary>
    /// Index i holds "Player i+1", and huds[i] is the display wired into players[i]. Player fills
    /// both arrays during the constructor.
    /// </summary>
    public readonly GameObject[] players = new GameObject[2];
    public readonly Hud[] huds = new Hud[2];
    public readonly GameObject[] tubs;
    public readonly GameManagerFilled manager;
    public readonly AudioManager audio;
    public readonly LevelLoader loader;

    public FilledScene(int maxGoals, int tubCount)
    {
        Engine.NewScene();
        New<MazeSpawner>("Maze").maxGoals = maxGoals;
        audio = New<AudioManager>("Audio");
        // The tests find these by position: index 0 is the looping song and index 1 is the water
        // effect.
        audio.sounds = new[]
        {
            new Sound { name = "Normal Game Song", clip = new AudioClip(), volume = .5f, pitch = 1f, loop = true },
            new Sound { name = "Agua", clip = new AudioClip(), volume = .8f, pitch = 1.2f },
        };
        loader = New<LevelLoader>("Level Loader");
        loader.loadingScreen = new GameObject("Loading Screen");
        // The loading screen starts hidden, and the loading test expects LoadLevel to show it.
        loader.loadingScreen.SetActive(false);
        loader.slider = New<Slider>("Loading Slider");
        loader.progressText = New<Text>("Loading Text");
        // Both players share one pair of characters. PlayerPrefs "Character P1" and "Character P2"
        // pick between them by name.
        var characters = new[] { Character("Gato"), Character("Perro") };
        for (int i = 0; i < 2; i++)
        {
            players[i] = Player(i, characters);
        }
        manager = New<GameManagerFilled>("Game Manager");
        // The manager is built after the players so that each player already has its
        // FilledController. The array starts as Player 1, Player 2 until SortPlayers reorders it.
        manager.players = players.Select(p => p.GetComponent<FilledController>()).ToArray();
        // Tub numbers start at 1: a tubCount of 3 gives Tub 1, Tub 2 and Tub 3, and 0 gives no
        // tubs.
        tubs = Enumerable.Range(1, tubCount).Select(Tub).ToArray();
    }

    // Reads the key and the marker on the player's panel, as a player reads the screen, and holds
    // that key's axis at the target, moved by offset. Returns the key.
    public string HoldKey(int index, float offset = 0f)
    {
        var movement = players[index].GetComponent<CharacterMovement>();
        // The marker's x divided by 800 is the axis value to hold. A marker at 400 gives 0.5, and
        // the tests' marker range of 80 to 720 gives 0.1 to 0.9.
        float target = huds[index].marker.rectTransform.anchoredPosition.x / 800f + offset;
        // The key's name is the second line of the text, so a text without a line break throws
        // here.
        string key = huds[index].key.text.Split('\n')[1];
        // Only the axis of the shown key gets the target, negated for ATRÁS or IZQUIERDA. The
        // other axis, or both axes for an unknown key, is held at 0.
        Engine.SetAxis(movement.AxisVertical, key == "ADELANTE" ? target : key == "ATRÁS" ? -target : 0f);
        Engine.SetAxis(movement.AxisHorizontal, key == "DERECHA" ? target : key == "IZQUIERDA" ? -target : 0f);
        return key;
    }

    private static T New<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    private static SOCharacter Character(string name) =>
        new SOCharacter { characterName = name, characterModel = new GameObject(name) };

    private GameObject Player(int index, SOCharacter[] characters)
    {
        var player = new GameObject("Player " + (index + 1)) { tag = "Player" };
        player.AddComponent<Rigidbody>();
        var movement = player.AddComponent<CharacterMovement>();
        movement.AxisHorizontal = "Horizontal P" + (index + 1);
        movement.AxisVertical = "Vertical P" + (index + 1);
        // This turns on the filled mode by its private field name; RuleTests sets "puzzle" or
        // "showdown" the same way.
        Engine.Set(movement, "filled", true);

        var hud = huds[index] = new Hud(new GameObject("Head"), new GameObject("Panel"), New<Slider>("Progress"),
            New<Image>("Marker"), New<Text>("Key"), New<Text>("Count"));
        hud.bar.maxValue = 10f;
        var filled = player.AddComponent<FilledController>();
        filled.actualCount = hud.count;
        Engine.Set(filled, "fillingProcess", hud.panel);
        Engine.Set(filled, "progressBar", hud.bar);
        Engine.Set(filled, "referenceInput", New<Slider>("Input"));
        Engine.Set(filled, "positionInput", hud.marker);
        Engine.Set(filled, "activeKey", hud.key);
        // Set to "Player 1" or "Player 2", which are the names the tests expect from
        // manager.nameWinner.
        Engine.Set(filled, "playerName", player.name);

        var assign = player.AddComponent<AssignCharacter>();
        assign.playerID = index + 1;
        Engine.Set(assign, "characters", characters);
        Engine.Set(assign, "headPosition", hud.head);
        return player;
    }

    private static GameObject Tub(int number)
    {
        var tub = new GameObject("Tub " + number);
        var water = new GameObject("Water");
        // The water is the tub's first child, which the tests read with GetChild(0).
        water.transform.SetParent(tub.transform);
        Engine.Set(tub.AddComponent<Tub>(), "water", water);
        tub.AddComponent<ParticleSystem>();
        return tub;
    }
}
