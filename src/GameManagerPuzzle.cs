using UnityEngine;

public class GameManagerPuzzle : MonoBehaviour
{
    [HideInInspector] public bool start; // The match is on
    [HideInInspector] public bool paused;
    [HideInInspector] public bool done; // The match has ended

    private void Start() // The match starts when its scene starts
    {
        start = true;
    }
}
