/*
 * Rewrites its text on each OnBudgetChanged event. It reads the static ZRunManager.Budget rather
 * than the event's int argument.
 */
using UnityEngine;
using TMPro;

public class ZBudgetIndicator : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnBudgetChanged += UpdateValue;
    }

    private void OnDisable()
    {
        ZEventHolder.OnBudgetChanged -= UpdateValue;
    }

    void UpdateValue(int value)
    {
        Debug.Log(ZMetaManager.Tutorial_Phase);
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        // Until the tutorial phase is Finished, a second line with a unit label is appended under
        // the number.
        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Finished)
            text.text = $"{ZRunManager.Budget}";
        else
            text.text = $"{ZRunManager.Budget}\n(монеты)";
    }
}
