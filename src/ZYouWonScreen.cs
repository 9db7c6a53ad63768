/*
 * Watches the progress-check event. When exactly ten rounds have passed, it hides the progress bar
 * canvas at once, waits two seconds, and shows this panel for ten seconds. The panel is shown by
 * stretching its anchors over the whole parent and hidden by moving them to -1..0, off the lower
 * left.
 */
using System.Collections;
using UnityEngine;

public class ZYouWonScreen : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnShopStartedCheckIfPassedEnough += Check;
    }

    private void OnDisable()
    {
        ZEventHolder.OnShopStartedCheckIfPassedEnough -= Check;
    }

    private void Check()
    {
        // Equality means only the check made at exactly ten rounds triggers the screen.
        if (ZRunManager.NumberOfPassedRounds == 10)
        {
            StartCoroutine(ShowYouWon());
            
            // The progress bar is hidden immediately, before the coroutine's first wait ends, and
            // is looked up by object name.
            GameObject.Find("ProgressBarCanvas").GetComponent<CanvasGroup>().alpha = 0f;
        }
    }

    private IEnumerator ShowYouWon()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0f);
        GetComponent<RectTransform>().anchorMax = new Vector2(1f, 1f);
        
        yield return new WaitForSeconds(10f);
        GetComponent<RectTransform>().anchorMin = new Vector2(-1f, -1f);
        GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0f);
    }
}
