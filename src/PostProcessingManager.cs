/*
 * Darkens a scene over a minute and then starts rain. Awake hides the rain, finds the
 * ColorAdjustments override on this object's Volume profile, and starts a coroutine. The coroutine
 * fades the colour filter from white to mid grey while both lights fade to zero, then snaps to the
 * final values and shows the rain. If the profile has no ColorAdjustments, nothing fades and the
 * rain stays hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;


public class PostProcessingManager : MonoBehaviour
{
    [SerializeField] private GameObject rain;
    [SerializeField] private Light light1;
    [SerializeField] private Light light2;
    private Volume volume;
    private ColorAdjustments colorAdjustments;

    void Awake()
    {
        rain.SetActive(false);

        volume = GetComponent<Volume>();

        // Without the override the coroutine never starts, and the null check in OnDestroy skips
        // the reset.
        if (volume.profile.TryGet(out colorAdjustments))
        {
            colorAdjustments.active = true;

            StartCoroutine(ChangeColorFilterOverTime(new Color(1f, 1f, 1f), new Color(0.5f, 0.5f, 0.5f), 60f));
        }
    }

    private void OnDestroy()
    {
        if (colorAdjustments != null)
        {
            // Restores a white filter and turns the override off, undoing what Awake and the fade
            // changed.
            colorAdjustments.colorFilter.value = new Color(1f, 1f, 1f);
            colorAdjustments.active = false;
        }
    }

    private IEnumerator ChangeColorFilterOverTime(Color startColor, Color endColor, float duration)
    {
        float elapsed = 0;
        // The starting intensities are read once, so each light fades from whatever value it had
        // when the fade began.
        float startIntensity1 = light1.intensity;
        float startIntensity2 = light2.intensity;

        while (elapsed < duration)
        {
            // Here t = elapsed / 60, so at 30 s the filter is (0.75, 0.75, 0.75) and each light is
            // at half its starting intensity. Because elapsed grows after the lerps, the first
            // frame uses t = 0.
            colorAdjustments.colorFilter.value = Color.Lerp(startColor, endColor, elapsed / duration);
            light1.intensity = Mathf.Lerp(startIntensity1, 0f, elapsed / duration);
            light2.intensity = Mathf.Lerp(startIntensity2, 0f, elapsed / duration);
            elapsed += Time.deltaTime;

            yield return null;
        }

        // The loop ends before t reaches exactly 1, so the end values are set directly here before
        // the rain is enabled.
        colorAdjustments.colorFilter.value = endColor;
        light1.intensity = 0;
        light2.intensity = 0;
        rain.SetActive(true);
    }
}
