using UnityEngine;

// Close behind the target.
public class ZoomCam : SmoothFollow
{
    public ZoomCam()
    {
        distance = 4.0f;
        height = 2.0f;
    }
}
