using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _mainCameraTransform; // Cache camera transform for directional calculations.
    private Transform _transform; // Cache transform for less garbage.
    private CharacterController _characterController; // Cache character controller to apply rootMotion.

    public float MovementSpeed = 10;

    private void OnEnable()
    {
        // Camera.main must exist when this is enabled, or Update has no camera to project with.
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController> ();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        // Calculate direction.
        Vector3 input = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        Vector3 direction = Vector3.zero;
        if (input.sqrMagnitude > 0.00001f)
        {
            // Project direction relative to camera.
            direction = _mainCameraTransform.TransformDirection(input);
            direction.y = 0;
            direction.Normalize();

            // Apply force to direction if any at this frame so that the hero is rotated to the right direction.
            _transform.forward = direction ;
        }

        // Simulate a simple gravity force to avoid to character to 'fly' above den mountains.
        direction = direction * MovementSpeed + Physics.gravity;
        _characterController.Move(direction * Time.deltaTime);
    }
}
