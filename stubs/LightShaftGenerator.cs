// Replacement for the light shaft renderer asset (LightShaftGenerator): it keeps the rotation speed and draws nothing.
using UnityEngine;

public class LightShaftGenerator : MonoBehaviour
{
    public Vector3 DynRot;
}
