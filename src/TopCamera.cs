/*
 * A follow camera set nearly overhead: 0.5 back and 20 up.
 */
using UnityEngine;

// Above the target.
public class TopCamera : SmoothFollow
{
    public TopCamera()
    {
        distance = 0.5f;
        height = 20.0f;
    }
}
