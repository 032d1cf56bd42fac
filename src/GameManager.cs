using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Starts the next round after a neighbour's catch: the player back at spawnPoint with control,
/// no trap holding it, and every neighbour reset.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Transform spawnPoint;

    public IEnumerator GameRestart()
    {
        FirstPersonController player = FindObjectOfType<FirstPersonController>();
        player.transform.position = spawnPoint.position;
        player.enabled = true;

        foreach (Trap trap in FindObjectsOfType<Trap>())
            trap.RemovedAllTrap();

        foreach (Neighbor neighbor in FindObjectsOfType<Neighbor>())
            neighbor.Init();

        foreach (WinstonNeighbor winston in FindObjectsOfType<WinstonNeighbor>())
            winston.Init();

        yield break;
    }
}
