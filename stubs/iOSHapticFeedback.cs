// Stand-in for the phone's vibration plug-in (iOSHapticFeedback): there is no device; each trigger is printed.
using UnityEngine;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType
    {
        ImpactLight
    }

    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType feedbackType)
    {
        Debug.Log("Haptic: " + feedbackType);
    }
}
