using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    [Header("Input For Any Player (From GetAxis)")]
    [SerializeField]
    public string AxisHorizontal; // GetAxis variable in X
    [SerializeField]
    public string AxisVertical; // GetAxis variable in Z
    [Header("Character Controller")]
    [SerializeField]
    private float speed = 9.0f;
    [Header("Which Mini has been chosen? (Script Only)")]
    [SerializeField]
    private bool puzzle; // Is the player in the Puzzle Mode?
    [SerializeField]
    private Puzzle[] puzzles; // How many elements has the puzzle to solve?
    private GameManagerPuzzle managerPuzzle;
    private PuzzleController playerPuzzle;
    [SerializeField]
    private bool showdown; // Is the player in the Showdown Mode?
    private GameManagerShowdown managerShowdown;
    private ShowdownController playerShowdown;
    [SerializeField]
    private bool filled; // Is the player in the Filled Mode?
    private GameManagerFilled managerFilled;
    private FilledController playerFilled;
    private MazeSpawner maze;
    private Vector3 velocityY;
    private float x;
    private float z;
    private int checkMiniChosen; // Checks if there are more than one "Mini" selected.
    private bool freedomMidGame; // If there is only one "Mini" selected, the player can play

    /// <summary>
    /// Awake counts the selected modes before any Start runs, so Start sees the full count; flags
    /// changed after this are not recounted.
    /// </summary>
    private void Awake()
    {
        checkMiniChosen += puzzle ? 1 : 0;
        checkMiniChosen += showdown ? 1 : 0;
        checkMiniChosen += filled ? 1 : 0;
    }
    private void Start()
    {
        // Only exactly one mode turns on the gated movement; zero or several modes fall through to
        // ungated movement in Update.
        freedomMidGame = checkMiniChosen == 1;
        if (freedomMidGame)
        {
            if (puzzle) // Find necessary elements for the Puzzle
            {
                managerPuzzle = FindObjectOfType<GameManagerPuzzle>();
                playerPuzzle = gameObject.GetComponent<PuzzleController>();
            }
            else if (showdown) // Find necessary elements for the Showdown
            {
                managerShowdown = FindObjectOfType<GameManagerShowdown>();
                playerShowdown = gameObject.GetComponent<ShowdownController>();
            }
            else if (filled) // Find necessary elements for the Filled
            {
                managerFilled = FindObjectOfType<GameManagerFilled>();
                playerFilled = gameObject.GetComponent<FilledController>();
                maze = FindObjectOfType<MazeSpawner>();
            }
        }
        else // In the case a player has more than one (or no) "Mini_selection", this message can help to indicate the issue
        {
            Debug.LogWarning($"{gameObject.name} has more than one (or none) Mini selected. If you want this player to have custom interactions, feel free to go to the \"Making My Game\" section.");
        }
    }
    private void Update() // Method already prepared to play
    {
        if(freedomMidGame)
        {
            if(puzzle) // Only for Puzzle
            {
                // Movement stops once count reaches puzzles.Length, e.g. with three puzzles it
                // stops at count 3.
                if (playerPuzzle.solveStage != true && playerPuzzle.count != puzzles.Length && !managerPuzzle.done && !managerPuzzle.paused && managerPuzzle.start)
                {
                    CharacterControllerForPlayer();
                }
            }
            else if (showdown) // Only for Showdown
            {
                // Movement runs only while count is above zero and inmune is false.
                if (playerShowdown.count > 0 && !managerShowdown.done && !managerShowdown.paused && managerShowdown.start && !playerShowdown.inmune)
                {
                    CharacterControllerForPlayer();
                }
            }
            else if (filled) // Only for Filled
            {
                // Movement stops once count reaches maze.maxGoals or nextPhase is set.
                if (!playerFilled.nextPhase && playerFilled.count < maze.maxGoals && !managerFilled.done && !managerFilled.paused && managerFilled.start)
                {
                    CharacterControllerForPlayer();
                }
            }
        }
        else // In case there is not exactly one mini selected...
        {
            CharacterControllerForPlayer(); // Is The character Controller!
        }
    }
    /// <summary>
    /// When a gate in Update fails, this is skipped, so the last velocity set here stays on the
    /// Rigidbody.
    /// </summary>
    private void CharacterControllerForPlayer() // Script reusable to apply for all players
    {
        GetComponent<Rigidbody>().isKinematic = false;
        x = Input.GetAxis(AxisHorizontal); // X
        z = Input.GetAxis(AxisVertical); // Z

        // A full axis turns 120 degrees per second at any frame rate.
        transform.Rotate(Vector3.up * x * 120f * Time.deltaTime);

        Vector3 move = transform.forward * z;
        // Velocity is replaced, not added, including its vertical part: with speed 9 and z 0.5 the
        // body moves 4.5 units per second forward.
        GetComponent<Rigidbody>().velocity = move * speed;
    }
}
