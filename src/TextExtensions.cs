using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class TextExtensions
{
    /// <summary>
    /// Counts the text from 0 to prefix + amount over half a second of scaled time, a step a frame.
    /// </summary>
    public static IEnumerator UpdateTextAmount(this Text text, int amount, string prefix = "")
    {
        const float duration = .5f;
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            text.text = prefix + (int)(amount * t / duration);
            yield return null;
        }
        text.text = prefix + amount;
    }
}
