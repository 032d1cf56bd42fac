/*
 * Holds Inspector-assigned renderers for the parts of a wheel model and a speed value that other
 * components write through SetSpeed; SpinInput_Custom does so every frame.
 */
using UnityEngine;

public class SpinWheel : MonoBehaviour
{
    [Tooltip("Drag here the spokes object of your wheel model.")]
    public Renderer spokes;

    [Tooltip("Drag here the spokesSpin object of your wheel model.")]
    public Renderer spokesSpin;

    [Tooltip("Drag here the rim object of your wheel model.")]
    public Renderer rim;

    [Tooltip("Drag here the rim center object of your wheel model.")]
    public Renderer rimCenter;

    [Tooltip("Drag here the tyre object of your wheel model.")]
    public Renderer tyre;

    [Tooltip("Drag here the brake disk object of your wheel model.")]
    public Renderer brakeDisk;

    /// <summary>
    /// HideInInspector keeps this public field out of the Inspector, so it is set from code.
    /// </summary>
    [HideInInspector]
    public float speed; // Controled by another object

    public void SetSpeed(float s) { speed = s; }
}
