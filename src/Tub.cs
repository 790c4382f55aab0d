/*
 * Turns on a tub's water and puts a touching player into the filling phase of FilledController.
 */
using UnityEngine;

public class Tub : MonoBehaviour
{
    [SerializeField] private GameObject water;
    private void Start()
    {
        water.SetActive(false);
    }
    private void OnCollisionEnter(Collision collision)
    {
        // With an empty Sudden Death string, only the first player contact counts and it also
        // stops the particle emission. Otherwise every player contact sets nextPhase, and the
        // water is switched on only if it is off.
        if(PlayerPrefs.GetString("Sudden Death") == "")
        {
            if (collision.gameObject.CompareTag("Player") && water.activeSelf == false)
            {
                collision.gameObject.GetComponent<FilledController>().nextPhase = true;
                water.SetActive(true);
                GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
            }
        }
        else
        {
            if (collision.gameObject.CompareTag("Player"))
            {
                collision.gameObject.GetComponent<FilledController>().nextPhase = true;
                if (water.activeSelf == false)
                {
                    water.SetActive(true);
                }
            }
        }


    }
}
