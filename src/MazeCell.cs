using UnityEngine;

/// <summary>
/// All flags start false, so a new cell is unvisited, has no walls and is not the goal until they
/// are set.
/// </summary>
public class MazeCell // This class helps orchestrate the creation of the maze later.
{
    public bool IsVisited = false; // Checks if the cell has been "printed" (requested).
    public bool WallRight = false; // This wall only moves in X for the drawings of the maze.
    public bool WallFront = false; // This wall moves in X and Z (Vector) for the drawings of the maze.
    public bool WallLeft = false; // This wall only moves in X for the drawings of the maze.
    public bool WallBack = false; // This wall moves in X and inversely in Z (Vector) for the drawings of the maze.
    public bool IsGoal = false; // Designates the cell where the goal of the maze should be printed.
}
