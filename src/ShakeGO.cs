/*
 * Shakes this object's local position whenever the static DoShake delegate fires, since each
 * enabled instance adds itself to it. Every call restarts the Shake coroutine, which sets random x
 * and y offsets within magnitude each frame, fades them out over the last quarter of duration, and
 * then restores the saved position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class ShakeGO : MonoBehaviour
{
    public float duration;
    public float magnitude;
    private Transform miTransform;
    private Vector3 originalCamPos;
    private bool shaking;

    // ----------------------------------------------------
    public delegate void Delegator();
    public static Delegator DoShake;
    // ----------------------------------------------------

    void Start()
    {

    }

    void OnEnable()
    {
        DoShake += ShakeIt;
    }

    void OnDisable()
    {
        DoShake -= ShakeIt;
    }

    public void ShakeIt()
    {
        miTransform = transform;
        StopCoroutine("Shake");
        StartCoroutine("Shake");
    }

    public void ShakeIt(float _d, float _m)
    {
        duration = _d;
        magnitude = _m;
        miTransform = transform;
        StopCoroutine("Shake");
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        float elapsed = 0.0f;

        // A shake that restarts a running one keeps the position from before the first.
        if (!shaking)
            originalCamPos = miTransform.localPosition;
        shaking = true;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // At 50% complete, the clamp gives 0 and damper is 1. At 87.5% damper is 0.5, and at
            // 100% it is 0.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            float x = UnityEngine.Random.value * 2.0f - 1.0f;
            float y = UnityEngine.Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            // The offsets are taken from the local origin and only the saved z is kept. A duration
            // of zero or less skips the loop and restores the position at once.
            miTransform.localPosition = new Vector3(x, y, originalCamPos.z);

            yield return null;
        }

        miTransform.localPosition = originalCamPos;
        shaking = false;
    }
}
