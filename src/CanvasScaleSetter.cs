/*
 * Chooses the CanvasScaler match mode once, in Awake, from the main camera's aspect ratio: 1
 * (match height) for wide screens and 0 (match width) for tall ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScaleSetter : MonoBehaviour
{
    public const float MatchWidthOrHeightForWideDevices = 1f;
    public const float MatchWidthOrHeightForTallDevices = 0f;

    // source: http://gamedev.stackexchange.com/a/35709/52116
    public const float Threshold = 5f / 9;
    void Awake()
    {
        GetComponent<CanvasScaler>().matchWidthOrHeight = IsConsideredWideDevice() ? MatchWidthOrHeightForWideDevices : MatchWidthOrHeightForTallDevices;
    }

    private bool IsConsideredWideDevice()
    {
        float aspect = Camera.main.aspect;
        // Aspect is width over height, so a 9:16 screen (0.5625) counts as wide against 5/9 (about
        // 0.556), while 9:19.5 (about 0.46) does not.
        return aspect >= Threshold;
    }
}
