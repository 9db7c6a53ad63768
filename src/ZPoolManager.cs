/*
 * Feeds the shop one card per call from two stages: the pool zone holds freshly spawned cards, and
 * the dispenser zone holds them after a random shuffle. AddCardToShop refills whichever stage is
 * empty and picks a dispenser card. It forces a set card in as the first shop item and, after one
 * passed round, as the second, then moves the pick to the shop items zone with its price label
 * shown.
 */
using UnityEngine;

public static class ZPoolManager
{
    private static void Initialize()
    {
        FillPool();
        FillDispenser();
    }
    public static void AddCardToShop()
    {
        Transform poolT = Zone.Pool.GO.transform;
        Transform dispenserT = Zone.Dispenser.GO.transform;

        // Refills only when the dispenser is empty. The pool is respawned only if it is empty too;
        // otherwise its leftover cards are shuffled across.
        if(dispenserT.childCount == 0)
        {
            if(poolT.childCount == 0)
            {
                FillPool();
            }
            FillDispenser();
        }

        int childIndex = 0;
        // With an empty shop the first item is the "Антидор" card, taken from the dispenser if it
        // is there and otherwise pulled from the pool. If neither holds one, the pick stays at
        // index 0.
        if (Zone.ShopItems.GO.transform.childCount == 0)
        {
            bool thereIsKey = false;
            for (int i = 0; i < dispenserT.childCount; i++)
            {
                if (dispenserT.GetChild(i).GetComponent<ZCardRenderer>().CardData.shopName == "Антидор")
                {
                    thereIsKey = true;
                    childIndex = i;
                    break;
                }
            }
            if (!thereIsKey)
            {
                for (int i = 0; i < poolT.childCount; i++)
                {
                    if (poolT.GetChild(i).GetComponent<ZCardRenderer>().CardData.shopName == "Антидор")
                    {
                        thereIsKey = true;
                        poolT.GetChild(i).gameObject.MoveTo(Zone.Dispenser.GO);
                        childIndex = 0;
                        break;
                    }
                }
            }
        }
        // The two checks need a shop count of 0 and of 1, so at most one of them applies in a
        // call.
        if(ZRunManager.NumberOfPassedRounds == 1 && Zone.ShopItems.GO.transform.childCount == 1)
        {
            bool thereIsPager = false;
            for (int i = 0; i < dispenserT.childCount; i++)
            {
                if (dispenserT.GetChild(i).GetComponent<ZCardRenderer>().CardData.shopName == "Пэйджер")
                {
                    thereIsPager = true;
                    childIndex = i;
                    break;
                }
            }
            if (!thereIsPager)
            {
                for (int i = 0; i < poolT.childCount; i++)
                {
                    if (poolT.GetChild(i).GetComponent<ZCardRenderer>().CardData.shopName == "Пэйджер")
                    {
                        thereIsPager = true;
                        poolT.GetChild(i).gameObject.MoveTo(Zone.Dispenser.GO);
                        childIndex = 0;
                        break;
                    }
                }
            }
        }

        GameObject card = dispenserT.GetChild(childIndex).gameObject;
        card.GetComponent<ZCardAnimator>().ShowPriceLabel();
        card.GetComponent<ZCardAnimator>().HideActionLabel();
        card.MoveTo(Zone.ShopItems.GO);
    }
    private static void FillPool()
    {
        foreach (ZCardData cardData in ZCardSpawner.CardCollection)
        {
            // Room and egress data never enter the pool. The five named cards get two copies and
            // the rest get one.
            if(!(cardData is ZRoomData) && !(cardData is ZEgressData))
            {
                ZCardSpawner.SpawnACard(cardData.shopName, Zone.Pool.GO);

                if (cardData.shopName == "Бургер" ||
                    cardData.shopName == "Кольцо Из Крови" ||
                    cardData.shopName == "Магнит" ||
                    cardData.shopName == "Фишка Домино" ||
                    cardData.shopName == "Моментальная Камера")
                {
                    ZCardSpawner.SpawnACard(cardData.shopName, Zone.Pool.GO);
                }
            }
        }
    }
    private static void FillDispenser()
    {
        Transform poolT = UnityEngine.GameObject.Find(Zone.Pool.Name).transform;
        // The loop runs once per card the pool held at the start, and each pass draws an index
        // over the current child count.
        for (int i = 0, length = poolT.childCount; i < length; i++)
        {
            poolT.GetChild(Random.Range(0, poolT.childCount)).gameObject.MoveTo(Zone.Dispenser.GO);
        }
    }
}
