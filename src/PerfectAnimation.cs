/*
 * Shows a praise banner with a word picked at random from a fixed list. Awake caches the child
 * Text named "Text". ShowPerfectAnimation activates the object and picks a word.
 * ResetPerfectAnimationEvent picks the next word and then hides the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerfectAnimation : MonoBehaviour
{
    private Text _perfectText;

    private readonly List<string> _perfectWords = new List<string>
    {
        "AWESOME",
        "GREAT",
        "AMAZING",
        "SUPERB",
        "COOL",
        "FANTASTIC",
        "BRILLIANT",
        "GOOD JOB",
    };

    private void Awake()
    {
        _perfectText = transform.Find("Text").GetComponent<Text>();
    }

    public void ResetPerfectAnimationEvent()
    {
        // Integer Random.Range excludes its maximum, so the index runs from 0 to Count-1, which is
        // 0 to 7 for these eight words.
        var wordIndex = Random.Range(0, _perfectWords.Count);
        _perfectText.text = _perfectWords[wordIndex];
        transform.gameObject.SetActive(false);
    }

    public void ShowPerfectAnimation()
    {
        transform.gameObject.SetActive(true);
        var wordIndex = Random.Range(0, _perfectWords.Count);
        _perfectText.text = _perfectWords[wordIndex];
    }
}
