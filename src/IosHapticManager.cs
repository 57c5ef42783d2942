/*
 * Singleton that forwards iOS haptic feedback requests only while haptics are switched on, and
 * lets that state be toggled.
 */
using UnityEngine;

public class IosHapticManager : MonoBehaviour
{
    public static IosHapticManager Instance;

    public bool IsHapticEnable { get; private set; }

    void Start()
    {
        IsHapticEnable = true;
        // Instance and the on state are set in Start, so code calling Trigger before then finds
        // Instance null.
        Instance = this;
    }

    public void SwitchHapticState()
    {
        IsHapticEnable = !IsHapticEnable;
    }

    public void Trigger(iOSHapticFeedback.iOSFeedbackType feedbackType)
    {
        if (IsHapticEnable)
        {
            iOSHapticFeedback.Instance.Trigger(feedbackType);
        }
    }
}
