using UnityEngine;

/// <summary>
/// What the player looks at: a ray from the main camera along its forward, kept in hit each frame.
/// Cupboard and Bed set the two hiding flags that the neighbours read.
/// </summary>
public class FpsRaycast : MonoBehaviour
{
    public RaycastHit hit;

    public bool playerInside;
    public bool playerBedHide;

    void Update()
    {
        Transform cam = Camera.main.transform;
        Physics.Raycast(cam.position, cam.forward, out hit);
    }
}
