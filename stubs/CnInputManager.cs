// Replacement for the CnControls on-screen input asset: with no on-screen controls, it hands on to the engine's Input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
        public static bool GetButtonUp(string buttonName) => Input.GetButtonUp(buttonName);
    }
}
