/*
 * Rewrites the health label whenever health or max health changes. It ignores the event's value
 * and reads both numbers from ZRunManager.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class ZHealthIndicator : MonoBehaviour
{
    void OnEnable()
    {
        ZEventHolder.OnMaxHealthChanged += UpdateValue;
        ZEventHolder.OnHealthChanged += UpdateValue;
    }
    void OnDisable()
    {
        ZEventHolder.OnMaxHealthChanged -= UpdateValue;
        ZEventHolder.OnHealthChanged -= UpdateValue;
    }

    private void UpdateValue(float value)
    {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        // "F1" with invariant culture always prints one decimal place with a dot, for example
        // 12.5/30.0.
        string health = ZRunManager.Health.ToString("F1", CultureInfo.InvariantCulture);
        string maxHealth = ZRunManager.MaxHealth.ToString("F1", CultureInfo.InvariantCulture);

        if (ZMetaManager.Tutorial_Phase == ZMetaManager.TutorialPhase.Finished)
        {
            text.text = $"{health}/{maxHealth}";
        }
        else
        {
            // Until the tutorial is finished, a second line with a label is added.
            text.text = $"{health}/{maxHealth}\n(здоровье)";
        }
    }
}
