/*
 * Holds the current run's deck, which starts with the same five cards as the meta deck.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ZRunDeckManager
{
    public static List<ZCardData> Cards { get => cards; set => cards = value; }
    private static List<ZCardData> cards;

    static ZRunDeckManager()
    {
        cards = new List<ZCardData>();
        AddACard("Сундук");
        AddACard("Сундук");
        AddACard("Сундук");
        AddACard("Мимик");
        AddACard("Змея");
    }
    public static void AddAChest()
    {
        AddACard("Сундук");
    }
    public static void AddACard(string shopName)
    {
        // Every add raises OnRoomAdded and writes a console line, including the five adds in the
        // static constructor.
        cards.Add(ZCardSpawner.GetCardByShopName(shopName));
        ZEventHolder.OnRoomAdded?.Invoke();
        ZConsole.Write($"Карта \"{shopName}\" добавлена в колоду");
    }


}
