// The start: plays a Filled match as the engine would, through the stand-in in stubs/UnityEngine,
// and prints what the screen shows.
using UnityEngine;

// One frame lasts 1/50 s, the same .02 s the tests use.
const float frame = 1f / 50f;
// These preferences are set before the scene's first frame, when its scripts run Awake and Start.
PlayerPrefs.SetString("Character P1", "Gato");
PlayerPrefs.SetString("Character P2", "Perro");
PlayerPrefs.SetInt("8D Effect", 1);

var scene = new FilledScene(maxGoals: 2, tubCount: 3);
Engine.Frame(frame);
scene.audio.Play("Normal Game Song");
foreach (var player in scene.players)
{
    Console.WriteLine($"{player.name}: {player.GetComponent<FilledController>().actualCount.text}");
}

var first = scene.players[0];
var movement = first.GetComponent<CharacterMovement>();
Engine.SetAxis(movement.AxisVertical, 1f);
for (int i = 0; i < 3; i++)
{
    Engine.Frame(frame);
    Console.WriteLine("Velocidad: " + first.GetComponent<Rigidbody>().velocity);
}
Engine.SetAxis(movement.AxisVertical, 0f);

var filled = first.GetComponent<FilledController>();
// Stops touching tubs once the manager reports the match done. With maxGoals 2 and three tubs, the
// third tub may go unused.
foreach (var tub in scene.tubs.TakeWhile(_ => !scene.manager.done))
{
    Engine.Touch(first, tub);
    Engine.Frame(frame);
    string key = scene.HoldKey(0);
    // Waits for the fill count to change, for at most 1000 frames, so a fill that never counts
    // cannot hang the run.
    for (int before = filled.count, i = 0; filled.count == before && i < 1000; i++)
    {
        Engine.Frame(frame);
    }
    Engine.SetAxis(movement.AxisVertical, 0f);
    Engine.SetAxis(movement.AxisHorizontal, 0f);
    Engine.Frame(frame);
    Console.WriteLine($"{tub.name}: {key} -> {filled.actualCount.text}");
}
Console.WriteLine("Ganador: " + scene.manager.nameWinner);

LevelLoader.instance.LoadLevel(1);
// The loop ends at "100%" or after 100 frames.
for (int i = 0; i < 100 && scene.loader.progressText.text != "100%"; i++)
{
    Engine.Frame(frame);
    Console.WriteLine("Cargando: " + scene.loader.progressText.text);
}
