using UnityEngine;

public class MazeSpawner : MonoBehaviour
{
    public int maxGoals; // The fills that win the Filled game
}
