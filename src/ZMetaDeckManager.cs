/*
 * Holds a static deck of card data, filled on first use with three "Сундук", one "Мимик" and one
 * "Змея" looked up by shop name; the Cards setter can replace the whole list.
 */
using System.Collections.Generic;

public static class ZMetaDeckManager
{
    public static List<ZCardData> Cards { get => cards; set => cards = value; }
    private static List<ZCardData> cards;

    static ZMetaDeckManager()
    {
        cards = new List<ZCardData>();
        cards.Add(ZCardSpawner.GetCardByShopName("Сундук"));
        cards.Add(ZCardSpawner.GetCardByShopName("Сундук"));
        cards.Add(ZCardSpawner.GetCardByShopName("Сундук"));
        cards.Add(ZCardSpawner.GetCardByShopName("Мимик"));
        cards.Add(ZCardSpawner.GetCardByShopName("Змея"));
    }
}
