using UnityEngine;

/// <summary>
/// What is under this object: a ray straight down, kept in hit each frame.
/// </summary>
public class GroundCheckerRay : MonoBehaviour
{
    public RaycastHit hit;

    void Update()
    {
        Physics.Raycast(transform.position, Vector3.down, out hit);
    }
}
