/*
 * Each LateUpdate closes a damping × deltaTime share of the gap, at most all of it, to the point
 * distance behind and height above the target, then faces the target; FastShow jumps straight
 * there. With damping 3 and 0.02 s frames, 6% of the gap closes each frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float damping = 3.0f;

    // Eases to its place behind and above the target, looking at it.
    void LateUpdate()
    {
        if (!target) return;
        transform.position += (Place() - transform.position) * Mathf.Clamp(damping * Time.deltaTime, 0, 1);
        transform.LookAt(target);
    }

    public void FastShow()
    {
        transform.position = Place();
        transform.LookAt(target);
    }

    private Vector3 Place()
    {
        return target.position - target.forward * distance + Vector3.up * height;
    }
}
