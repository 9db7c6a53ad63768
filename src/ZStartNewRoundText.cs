/*
 * On each round change, the label is rewritten to invite the player to start the next round,
 * numbered RoundNumber + 1.
 */
using UnityEngine;

public class ZStartNewRoundText : ZRoundCounter
{
    protected override void IncreaseRound(int value)
    {
        base.IncreaseRound(value);
        
        UpdateText($"Начать {RoundNumber + 1}-й раунд");
    }
}
