/*
 * Animates only the Y anchors of its RectTransform to new values over a given time, easing with
 * SmoothStep, while the X anchors stay fixed. A new Move stops the one still running, so the new
 * slide starts from wherever the label is at that moment.
 */
using System.Collections;
using UnityEngine;

/** Slides a card's price or action label in and out of its mask. */
public class ZLabelAnimator : MonoBehaviour
{
    private Coroutine moving;

    public void Move(float duration, float anchorMinY, float anchorMaxY)
    {
        if (moving != null)
        {
            StopCoroutine(moving);
        }
        moving = StartCoroutine(CMove(duration, anchorMinY, anchorMaxY));
    }

    private IEnumerator CMove(float duration, float anchorMinY, float anchorMaxY)
    {
        RectTransform rt = GetComponent<RectTransform>();
        Vector2 startMin = rt.anchorMin;
        Vector2 startMax = rt.anchorMax;
        Vector2 endMin = new Vector2(startMin.x, anchorMinY);
        Vector2 endMax = new Vector2(startMax.x, anchorMaxY);
        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // SmoothStep starts and ends the slide slowly.
            float t = Mathf.SmoothStep(0f, 1f, elapsed / duration);
            rt.anchorMin = Vector2.Lerp(startMin, endMin, t);
            rt.anchorMax = Vector2.Lerp(startMax, endMax, t);
            yield return null;
        }

        // The anchors are set to the exact targets after the loop; with a duration of 0, the loop
        // is skipped and the label jumps straight to its targets.
        rt.anchorMin = endMin;
        rt.anchorMax = endMax;
        moving = null;
    }
}
