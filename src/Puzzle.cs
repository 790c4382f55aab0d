using UnityEngine;

public class Puzzle : MonoBehaviour // An element of the puzzle to solve; CharacterMovement counts them
{
}
