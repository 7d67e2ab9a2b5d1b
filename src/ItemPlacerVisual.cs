/*
 * Plays a short pulse on the object: it scales up by a factor, holds at the peak, then scales back
 * to where it started. New requests are ignored while a pulse is running.
 */
using System.Collections;
using UnityEngine;
public class ItemPlacerVisual : MonoBehaviour
{
    private float scaleMultiplier = 1.2f;
    private float scaleTime = 0.05f;

    /// <summary>
    /// Blocks overlapping pulses. Without it, a second call would take the enlarged scale as its
    /// start and leave the object permanently bigger.
    /// </summary>
    private bool isScaling;

    public void ScaleUp()
    {
        if (!isScaling)
        {
            StartCoroutine(ScaleOverTime(transform.localScale * scaleMultiplier, scaleTime));
        }
    }

    private IEnumerator ScaleOverTime(Vector3 targetScale, float time)
    {
        isScaling = true;

        float elapsedTime = 0;
        Vector3 startScale = transform.localScale;

        while (elapsedTime < time)
        {
            // t runs from 0 toward 1. The assignment after the loop sets the exact target, because
            // the last frame usually stops short of it.
            float t = elapsedTime / time;

            transform.localScale = Vector3.Lerp(startScale, targetScale, t);

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        transform.localScale = targetScale;
        // Holds at the peak for the same time as each half, so with 0.05 s per phase a full pulse
        // takes about 0.15 s.
        yield return new WaitForSeconds(time);

        elapsedTime = 0;

        while (elapsedTime < time)
        {
            float t = elapsedTime / time;

            transform.localScale = Vector3.Lerp(targetScale, startScale, t);

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        transform.localScale = startScale;
        isScaling = false;
    }
}
