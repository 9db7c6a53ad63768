/*
 * Turns a card about its local Y axis (StartFlip) or X axis (StartRotate) by a given angle over a
 * given time, eased by a shared curve. Each axis has its own coroutine handle, and starting a new
 * turn on an axis stops the old one. Every turn starts from the current rotation, so an
 * interrupted turn ends at a different final angle than first planned.
 */
using System.Collections;
using UnityEngine;

public class ZFlipACard : MonoBehaviour
{
    [SerializeField] private AnimationCurve flipCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    private Coroutine _yflipCoroutine;
    private Coroutine _xflipCoroutine;

    public void StartFlip(float totalAngle, float duration)
    {
        if (_yflipCoroutine != null)
            StopCoroutine(_yflipCoroutine);

        _yflipCoroutine = StartCoroutine(FlipRoutine(totalAngle, duration));
    }

    private IEnumerator FlipRoutine(float totalAngle, float duration)
    {
        float elapsed = 0f;
        Quaternion startRotation = this.transform.localRotation;
        // Multiplying on the right applies the turn about the card's own axis. For example, 180
        // degrees over 0.5 s with the default curve reaches 90 degrees at 0.25 s.
        Quaternion endRotation = startRotation * Quaternion.Euler(0f, totalAngle, 0f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // normalizedTime can pass 1 on the last frame, so the assignment after the loop sets
            // the exact end rotation. A duration of zero or less skips the loop and jumps straight
            // to the end.
            float normalizedTime = elapsed / duration;
            float curveValue = flipCurve.Evaluate(normalizedTime);

            transform.localRotation = Quaternion.Slerp(startRotation, endRotation, curveValue);
            yield return null;
        }

        transform.localRotation = endRotation;
        _yflipCoroutine = null;
    }

    public void StartRotate(float totalAngle, float duration)
    {
        if (_xflipCoroutine != null)
            StopCoroutine(_xflipCoroutine);

        _xflipCoroutine = StartCoroutine(RotateRoutine(totalAngle, duration));
    }

    private IEnumerator RotateRoutine(float totalAngle, float duration)
    {
        float elapsed = 0f;
        Quaternion startRotation = this.transform.localRotation;
        Quaternion endRotation = startRotation * Quaternion.Euler(totalAngle, 0f, 0f);

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float normalizedTime = elapsed / duration;
            float curveValue = flipCurve.Evaluate(normalizedTime);

            transform.localRotation = Quaternion.Slerp(startRotation, endRotation, curveValue);
            yield return null;
        }

        transform.localRotation = endRotation;
        _xflipCoroutine = null;
    }
}
