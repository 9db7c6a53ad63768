/*
 * When the player is blinded, stretches its RectTransform over the whole parent. One second later
 * it raises OnPreRunInitializationStarted, which this same component also handles by moving the
 * rect off-screen.
 */
using System.Collections;
using UnityEngine;

public class ZBlackScreen : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnPlayerBlinded += ActivateObject;
        ZEventHolder.OnPreRunInitializationStarted += DeactivateObject;
    }

    private void OnDisable()
    {
        ZEventHolder.OnPlayerBlinded -= ActivateObject;
        ZEventHolder.OnPreRunInitializationStarted -= DeactivateObject;
    }

    void ActivateObject()
    {
        StartCoroutine(EnableObject());
    }

    private IEnumerator EnableObject()
    {
        RectTransform rt = GetComponent<RectTransform>();

        rt.anchorMin = new Vector2(0f, 0f);
        rt.anchorMax = new Vector2(1f, 1f);

        yield return new WaitForSeconds(1.0f);
        ZEventHolder.OnPreRunInitializationStarted?.Invoke();
    }

    private void DeactivateObject()
    {
        RectTransform rt = GetComponent<RectTransform>();

        // Anchors from (-1,-1) to (0,0) with zero offsets give the rect one parent size, placed
        // fully outside the lower-left corner.
        rt.anchorMin = new Vector2(-1f, -1f);
        rt.anchorMax = new Vector2(0f, 0f);
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }
}
