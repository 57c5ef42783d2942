// The engine's part: the praise animation's clip, which ends about 1 s after it is shown by calling its
// animation event. A placeholder for the clip, not art.
using System.Collections;
using UnityEngine;

public class PerfectAnimationClip : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        yield return new WaitForSeconds(1);
        GetComponent<PerfectAnimation>().ResetPerfectAnimationEvent();
    }
}
