/*
 * Makes a candle flame flicker by scaling it. In a player build, Awake multiplies each axis of the
 * scene scale by a random factor near 1 and stores the result as the base scale. It then starts a
 * coroutine that multiplies the base by a value bouncing between minSize and maxSize every frame.
 * In the editor, nothing is changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CandleFlameAnimation : MonoBehaviour
{
    /// <summary>
    /// When set, this narrows the range to 0.9999–1.0001 for objects whose scale should change even
    /// less.
    /// </summary>
    [SerializeField] private bool isWeirdLocalScale;
    private float minSize = 0.995f;
    private float maxSize = 1.005f;
    private float speed = 5.0f;
    private float elapsedTime = 0f;
    private Vector3 initialScale;

    private void Awake()
    {
        if (isWeirdLocalScale)
        {
            minSize = 0.9999f;
            maxSize = 1.0001f;
        }

        // Returns before the random scale and the coroutine, so in the editor the flame keeps its
        // scene scale and does not animate.
        if (Application.isEditor)
        {
            return;
        }

        transform.localScale = Vector3.Scale(transform.localScale, new Vector3(Random.Range(minSize, maxSize), Random.Range(minSize, maxSize), Random.Range(minSize, maxSize)));
        initialScale = transform.localScale;
        StartCoroutine(Animate());
    }

    private IEnumerator Animate()
    {
        Debug.Log("Animate coroutine started.");

        while (true)
        {
            elapsedTime += Time.deltaTime;
            // PingPong runs over the range width, 0.01 by default. At speed 5 it reaches that
            // width after 0.002 s, so the factor swings from 0.995 to 1.005 and back every 0.004
            // s.
            float scale = Mathf.PingPong(elapsedTime * speed, maxSize - minSize) + minSize;
            transform.localScale = initialScale * scale;
            Debug.Log($"Animating scale: {scale}");
            yield return null;
        }
    }
}
