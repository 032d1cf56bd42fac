using UnityEngine;

/// <summary>
/// The power in the house, on from the start. Secret cameras detect only while it is on.
/// </summary>
public class Electricity : MonoBehaviour
{
    public static Electricity Instance;

    public bool electricity = true;

    void Awake()
    {
        Instance = this;
    }
}
