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
        TextMeshProUGUI tTMP = GetComponent<TextMeshProUGUI>();

        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Finished)
            tTMP.text = $"{ZRunManager.Budget}";
        else
            tTMP.text = $"{ZRunManager.Budget}\n(монеты)";
    }
}
