using UnityEngine;

public class AssignCharacter : MonoBehaviour
{
    [Header("Character Selection")]
    [SerializeField]
    private SOCharacter[] characters;
    [Header("Character Placement")]
    [SerializeField]
    private GameObject headPosition;
    [Header("Player To Apply")]
    [Range(1, 4)]
    [SerializeField]
    public int playerID = 0; // The number is the playerID of the current player. It is set to 0 to check if the scene includes AssignCharacter

    private string getString; // Obtains the correct PlayerPreference saved in the main menu (P1, P2 or P3)

    void Start() // This script is only needed in the first frame because the scene is already charged with the created character
    {
        GameObject tempCharacter = null; // Needed to store a character model

        // The key follows the player number, e.g. playerID 2 reads "Character P2"; the default 0
        // matches no player in the 1–4 range.
        getString = "Character P" + playerID.ToString();
        string getCharacterName = PlayerPrefs.GetString(getString); // Obtain the character name of the current Player

        // The loop never breaks, so if several entries share the name, each one is instantiated
        // and only the last is kept in tempCharacter.
        foreach (SOCharacter character in characters) // Searches in the scriptable object called "SOCharacters"
        {
            if (character.characterName == getCharacterName) // Looks for the character in the scriptable object that coincides with the name saved and will obtain its data
            {
                tempCharacter = Instantiate(character.characterModel, headPosition.transform); // Instantiates the character
            }
        }

        if (tempCharacter != null) // Checks if the scene has a character. If not, goes to Debug
        {
            tempCharacter.transform.SetParent(headPosition.transform);
        }
        else
        {
            Debug.LogWarning("No character for Player " + playerID.ToString() + "!");
        }
    }
}
