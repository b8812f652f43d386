/*
 * Turns OriginTransform about its own up axis by the horizontal input axis, for example full input
 * at speed 15 gives 15 degrees per second.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
    public class RotateCamera : MonoBehaviour
    {
        public Transform OriginTransform;
        public float RotationSpeed = 15;

        public void Update()
        {
            var hor = CnControls.CnInputManager.GetAxis("Horizontal");
            OriginTransform.Rotate(Vector3.up, hor * Time.deltaTime * RotationSpeed);
        }
    }
}
