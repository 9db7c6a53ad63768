/*
 * Counts rounds on a text object: zero at pre-run initialization, then plus one at each
 * round-increasing shop start. Subclasses override IncreaseRound to react to each change.
 */
using TMPro;
using UnityEngine;

public class ZRoundCounter : MonoBehaviour
{
    private int roundNumber;
    public int RoundNumber { get => roundNumber; }

    private void OnEnable()
    {
        ZEventHolder.OnPreRunInitializationStarted += ResetRound;
        ZEventHolder.OnShopStartedRoundIncreasing += NextRound;
    }
    private void OnDisable()
    {
        ZEventHolder.OnPreRunInitializationStarted -= ResetRound;
        ZEventHolder.OnShopStartedRoundIncreasing -= NextRound;
    }

    private void ResetRound()
    {
        // Adding the negative of the count resets it to 0 while still going through the
        // overridable IncreaseRound.
        IncreaseRound(-roundNumber);
    }
    private void NextRound()
    {
        IncreaseRound(1);
    }
    protected virtual void IncreaseRound(int value)
    {
        roundNumber += value;
    }
    protected void UpdateText(string text)
    {
        GetComponent<TextMeshProUGUI>().text = text;
    }
}
