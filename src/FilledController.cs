/*
 * Runs a player's filling minigame. Once a tub sets nextPhase, the player is frozen and shown a
 * random direction key and a target point on a bar, and must hold that axis near the target to
 * fill a progress slider. Each full slider counts one fill and asks the manager to re-sort
 * players. Reaching maze.maxGoals fills makes this player the manager's winner and ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FilledController : MonoBehaviour
{
    [Header("Mid-Game Objects")]
    [SerializeField] private GameObject fillingProcess;
    [SerializeField] public Text actualCount;
    [SerializeField] private Slider progressBar;     
    [SerializeField] private Slider referenceInput;
    [SerializeField] private Image positionInput;
    [SerializeField] private Text activeKey;

    [Header("Player Stats")]
    [SerializeField] private string playerName;
    private string keyPress;                                //El nombre de la tecla a presionar.
    private float input;                                    //El valor del botón a presionar.
    private float inputInterval;                            //Un valor alrededor de la barra en el que check en dónde aparece la referencia del input.
    private CharacterMovement movement;                     //Se usa para obtener los ejes de movimiento.
    private GameManagerFilled manager;                      //El manager en la escena.
    private MazeSpawner maze;                               //El laberinto actual.
    [HideInInspector] public bool nextPhase;                //Para saber si al jugador le toca el proceso.
    [HideInInspector] public int count;                     //Para el conteo de procesos realizados.

    private void Awake()
    {
        maze = FindObjectOfType<MazeSpawner>();
        movement = GetComponent<CharacterMovement>();
    }
    private void Start()
    {
        manager = FindObjectOfType<GameManagerFilled>();
        nextPhase = false;
        actualCount.text = "Rellenados: " + count + "/" + maze.maxGoals;
    }
    private void Update()
    {      
        // Skips the minigame while play runs and this player has not reached a tub but still has
        // fills left. At maxGoals this check fails, so the winner branch below can run.
        if (!nextPhase && count < maze.maxGoals && !manager.done && !manager.paused && manager.start)
        {
            fillingProcess.SetActive(false);
            return;
        }
        if (!manager.done && !manager.paused && manager.start)
        {
            // Freezing the body keeps the player in place while the movement axes are read as
            // minigame input.
            GetComponent<Rigidbody>().isKinematic = true;
            if(count < maze.maxGoals)
            {
                // The panel is hidden at the start of each round, so a new target and key are
                // drawn once per round and stay fixed while the panel shows.
                if (!fillingProcess.activeSelf)
                {
                    inputInterval = Random.Range(0.1f, 0.9f);
                    // The target maps onto an 800-unit track; for example, 0.25 puts the marker at
                    // 200.
                    positionInput.rectTransform.anchoredPosition =
                        new Vector3(800f * inputInterval, 0f, 0f);
                    switch ((int)Random.Range(0f, 4f))
                    {
                        case 0:
                            keyPress = "ADELANTE";
                            break;
                        case 1:
                            keyPress = "ATRÁS";
                            break;
                        case 2:
                            keyPress = "IZQUIERDA";
                            break;
                        case 3:
                            keyPress = "DERECHA";
                            break;
                    }
                    activeKey.text = "Mantén el intervalo de la barra de abajo " +
                                     "presionando esta tecla:\n" + keyPress;
                }
                fillingProcess.SetActive(true);
                // ATRÁS and IZQUIERDA flip the axis sign, so holding the named direction always
                // gives a positive value to compare with the target.
                switch (keyPress)
                {
                    case "ADELANTE":
                        input = Input.GetAxis(movement.AxisVertical);
                        break;
                    case "ATRÁS":
                        input = Input.GetAxis(movement.AxisVertical) * -1f;
                        break;
                    case "IZQUIERDA":
                        input = Input.GetAxis(movement.AxisHorizontal) * -1f;
                        break;
                    case "DERECHA":
                        input = Input.GetAxis(movement.AxisHorizontal);
                        break;
                }
                // The window is 0.05 on either side, exclusive: for a target of 0.4 the input must
                // lie between 0.35 and 0.45.
                if (input < inputInterval + 0.05f && input > inputInterval - 0.05f)
                {
                    // Adds a fixed amount for each frame spent inside the window. With maxValue
                    // 10, each frame adds 1/15, so 15 such frames fill an empty bar.
                    progressBar.value += (1f / (progressBar.maxValue * 1.5f)); //1.5 Velocidad
                }
                else
                {
                    // Outside the window the bar drains one unit per second.
                    progressBar.value -= Time.deltaTime;
                }
                referenceInput.value = input;
                // Completion resets the bar and clears nextPhase, so the player needs another tub
                // before the next round.
                if (progressBar.normalizedValue == 1f)
                {
                    progressBar.value = 0f;
                    nextPhase = false;
                    count++;
                    fillingProcess.SetActive(false);
                    manager.SortPlayers();
                    actualCount.text = "Rellenados: " + count + "/" + maze.maxGoals;
                }
            }
            else
            {
                manager.winner = this.gameObject;
                manager.nameWinner = playerName;
                manager.done = true;
            }
        }
        else if(!manager.start || manager.paused || manager.done)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }
}
