// Stand-in for the CnControls joystick plug-in: no on-screen joystick is registered here, so an axis is the engine's input axis.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
