using UnityEngine;

public class ShowdownController : MonoBehaviour
{
    [HideInInspector] public int count; // What the player has left; with none left the player stops
    [HideInInspector] public bool inmune; // While inmune the player can't move
}
