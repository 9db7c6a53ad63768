/*
 * Adds each price-change event to the number a card shows.
 */
using TMPro;
using UnityEngine;

public class ZPriceLabelOfCard : MonoBehaviour
{
    private void OnEnable()
    {
        ZEventHolder.OnCardPriceChanged += UpdatePrice;
    }
    private void OnDisable()
    {
        ZEventHolder.OnCardPriceChanged -= UpdatePrice;
    }
    private void UpdatePrice(GameObject go, int value)
    {
        // The card is taken to be the label's sixth ancestor; events for any other card are
        // ignored.
        if (transform.parent.parent.parent.parent.parent.parent.gameObject == go)
        {
            TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
            // The text must parse as an integer. Results below zero clamp, so 3 with a change of
            // -5 shows 0.
            int actualPrice = System.Convert.ToInt32(textMeshProUGUI.text) + value;
            if(actualPrice < 0)
            {
                actualPrice = 0;
            }
            textMeshProUGUI.text = actualPrice.ToString();
        }
    }
}
