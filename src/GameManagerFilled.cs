using System.Linq;
using UnityEngine;

public class GameManagerFilled : MonoBehaviour
{
    public FilledController[] players; // The players of the scene, ranked by SortPlayers
    [HideInInspector] public bool start; // The match is on
    [HideInInspector] public bool paused;
    [HideInInspector] public bool done; // The match has ended
    [HideInInspector] public GameObject winner;
    [HideInInspector] public string nameWinner;

    private void Start() // The match starts when its scene starts
    {
        start = true;
    }

    public void SortPlayers() // Most fills first
    {
        players = players.OrderByDescending(player => player.count).ToArray();
    }
}
