using UnityEngine;

public class PuzzleController : MonoBehaviour
{
    [HideInInspector] public bool solveStage; // Is the player solving an element?
    [HideInInspector] public int count; // How many elements the player has solved
}
