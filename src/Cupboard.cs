using UnityEngine;

/// <summary>
/// The player hides inside by entering its trigger. While the player is inside, a neighbour that
/// has come for the player and reached neighborWaitPoint fetches them.
/// </summary>
public class Cupboard : MonoBehaviour
{
    public bool safe;
    public Transform neighborWaitPoint;

    Neighbor[] neighbors;
    WinstonNeighbor[] winstons;

    void Start()
    {
        neighbors = FindObjectsOfType<Neighbor>();
        winstons = FindObjectsOfType<WinstonNeighbor>();
    }

    void Update()
    {
        if (!safe)
            return;

        foreach (Neighbor neighbor in neighbors)
        {
            if (neighbor.CupboardCatch && AtWaitPoint(neighbor.transform))
                neighbor.CatchAnim();
        }
        foreach (WinstonNeighbor winston in winstons)
        {
            if (winston.CupboardCatch && AtWaitPoint(winston.transform))
                winston.CatchAnim();
        }
    }

    bool AtWaitPoint(Transform neighbor)
    {
        return Vector3.Distance(neighbor.position, neighborWaitPoint.position) < 0.5f;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
            Hide(col, true);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
            Hide(col, false);
    }

    void Hide(Collider player, bool inside)
    {
        safe = inside;
        player.GetComponent<FpsRaycast>().playerInside = inside;
    }
}
