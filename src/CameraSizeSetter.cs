/*
 * On Awake, sets the attached camera's field of view to one of two inspector values, chosen by
 * comparing its aspect ratio with Threshold.
 */
using UnityEngine;

public class CameraSizeSetter : MonoBehaviour
{
    public float sizeForWideDevices;
    public float sizeForTallDevices;

    private Camera _camera;

    public const float Threshold = 0.5555556f;
    
    void Awake()
    {
        _camera = GetComponent<Camera>();
        _camera.fieldOfView = IsConsideredWideDevice() ? sizeForWideDevices : sizeForTallDevices;
    }

    bool IsConsideredWideDevice()
    {
        // Aspect is width divided by height, so a ratio exactly equal to Threshold counts as wide.
        return _camera.aspect >= Threshold;
    }
}
