using UnityEngine;

/// <summary>
/// One sample on how to use this asset with any existing wheeled car controller
/// </summary>
public class SpinInput_UnityCar : MonoBehaviour
{
}
