using UnityEngine;
using CnControls;

namespace CustomJoystick
{
public class FourWayController : MonoBehaviour
{
    private Transform _mainCameraTransform; // Cache camera transform for directional calculations.

    private Vector3[] directionalVectors = new[]
    {
        Vector3.forward,
        Vector3.back,
        Vector3.right,
        Vector3.left
    };


    private void Awake()
    {
       // Cache camera transform for directional calculations.
        _mainCameraTransform = Camera.main.transform;
    }

    // Update is called once per frame
    private void Update()
    {
        // If there's no input, skip this frame.
        var input = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
        // Near-zero input is treated as none. This also keeps Normalize away from a zero vector.
        if (input.sqrMagnitude < 0.00001f)
            return;

        // The loop keeps the smallest dot product, which is the direction most opposite to the
        // input. For example, input (0.8, 0, 0.3) picks left, and the negation below turns it into
        // right.
        Vector3 closestDirection = directionalVectors[0];
		float closestDot = Vector3.Dot(input, closestDirection);
        for (int i = 1; i < directionalVectors.Length; i++)
        {
            float dot = Vector3.Dot(input, directionalVectors[i]);
			if (dot < closestDot)
            {
				closestDirection = directionalVectors[i];
				closestDot = dot;
            }
        }

        // Converted into camera space and flattened, so the move always has length 1 and speed is
        // 1 unit per second.
        Vector3 finalDirection = _mainCameraTransform.InverseTransformDirection(closestDirection);
        finalDirection.y = 0;
        finalDirection.Normalize();

        // Apply final position.
        finalDirection = -finalDirection;
        transform.position += finalDirection*Time.deltaTime;
    }
}
}
