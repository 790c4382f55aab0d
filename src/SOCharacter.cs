using UnityEngine;

public class SOCharacter : ScriptableObject // A character to choose in the main menu
{
    public string characterName; // The name saved in PlayerPrefs as "Character P" + playerID
    public GameObject characterModel; // The model placed on the player's head
}
