using UnityEngine;

/// <summary>
/// The player hides under it by entering its trigger. A neighbour that finds the player here walks
/// to neighborWaitPos.
/// </summary>
public class Bed : MonoBehaviour
{
    public bool hide;
    public Transform neighborWaitPos;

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

    void Hide(Collider player, bool under)
    {
        hide = under;
        player.GetComponent<FpsRaycast>().playerBedHide = under;
    }
}
