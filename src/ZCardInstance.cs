/*
 * Holds a card's current price, starts it from the base price in the card data, and reports every
 * change through OnCardPriceChanged.
 */
using UnityEngine;

public class ZCardInstance : MonoBehaviour
{
    private int price;
    public  int Price { get { return price; } }
    
    public void Initialize() {
        ZCardData cardData      = GetComponent<ZCardRenderer>().CardData;
        price                   = cardData.price;
    }

    public void ResetPrice() {
        int cardPrice           = GetComponent<ZCardRenderer>().CardData.price;
        IncreasePrice           (-price + cardPrice);
    }

    /// <summary>
    /// Clamps at 0, and the event carries the requested delta even when clamping changed less.
    /// </summary>
    public void IncreasePrice(int value) {
        price += value;
        if  (price < 0) {
            price = 0;
        }

        ZEventHolder.OnCardPriceChanged?.Invoke(gameObject, value);
    }

}
