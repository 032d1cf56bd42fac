using UnityEngine;

/// <summary>
/// A door that neighbours open. Its collider, tagged "Door", is on a child.
/// </summary>
public class DoorStandard : MonoBehaviour
{
    public bool Lockeded;

    public void NeighborDoorOpen()
    {
        GetComponent<Animator>().SetBool("openDoor", true);
    }
}
