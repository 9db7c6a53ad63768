/*
 * The card flow runs as coroutines over zone GameObjects: cards are moved with MoveTo and each
 * move is followed by a 0.4 s wait. A round starts with Deal, which fills Deck with the egress and
 * a shuffled copy of the run deck, then draws the top card into HandBackUp and raises the door
 * event. The door and chest methods pass the card face up, to the third side, to Stomach or to
 * Bin, and every ending draws the next card. The shared isBusy flag is set while cards move;
 * GetTheCardIn returns null during that time, so input that arrives mid-move is ignored. Shop
 * start and blinding discard the round and stop all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** The dealer: deals each round's deck, draws the cards, opens and passes them, fills the shop and clears the table. */
public class ZDealer : MonoBehaviour
{
    /// <summary>
    /// One wait object is reused for every move.
    /// </summary>
    private readonly WaitForSeconds waitForTheMove = new WaitForSeconds(0.4f);

    private bool isBusy;

    private void OnEnable()
    {
        ZEventHolder.OnDealStarted += Deal;
        ZEventHolder.OnShopStartedRoundIncreasing += FillTheShop;
        ZEventHolder.OnPlayerBlinded += ClearTheTable;
    }

    private void OnDisable()
    {
        ZEventHolder.OnDealStarted -= Deal;
        ZEventHolder.OnShopStartedRoundIncreasing -= FillTheShop;
        ZEventHolder.OnPlayerBlinded -= ClearTheTable;
    }

    #region Round
    private void Deal()
    {
        if (isBusy)
        {
            return;
        }
        StartCoroutine(CDeal());
    }

    private IEnumerator CDeal()
    {
        isBusy = true;

        // The egress goes first, so that it lies at the bottom of the deck.
        ZCardSpawner.SpawnACard("Egress", Zone.Deck.GO);

        // A copy is taken so that removing entries leaves ZRunDeckManager.Cards untouched. Picking
        // a random remaining index each time spawns every card exactly once, in shuffled order.
        List<ZCardData> cards = new List<ZCardData>(ZRunDeckManager.Cards);
        while (cards.Count > 0)
        {
            // The integer Range excludes its upper bound, so with 5 cards left the index is 0–4.
            int index = Random.Range(0, cards.Count);
            ZCardSpawner.SpawnACard(cards[index].shopName, Zone.Deck.GO);
            cards.RemoveAt(index);
        }

        yield return waitForTheMove;

        yield return CDrawACard(true);
    }

    private IEnumerator CDrawACard(bool roundStarts)
    {
        // When health is used up or the deck is empty, drawing stops and the dealer becomes free
        // again.
        if (ZRunManager.Health <= 0 || Zone.Deck.GO.transform.childCount == 0)
        {
            isBusy = false;
            yield break;
        }

        isBusy = true;
        GameObject card = Zone.Deck.GO.transform.GetChild(0).gameObject;
        card.MoveTo(Zone.HandBackUp.GO);

        if (roundStarts)
        {
            // The round-start event fires only for the draw that CDeal makes.
            ZEventHolder.OnRoundStarted?.Invoke();
        }
        // Every draw raises the door event, which moves the ZButton objects.
        ZEventHolder.OnDoorStarted?.Invoke();

        ZEgressAnimator egress = card.GetComponent<ZEgressAnimator>();
        if (egress != null)
        {
            // The egress runs its own animation; the dealer still waits out the move.
            egress.Animate();
        }

        yield return waitForTheMove;
        isBusy = false;
    }

    public IEnumerator EatACard(GameObject card)
    {
        isBusy = true;
        card.MoveTo(Zone.Stomach.GO);

        yield return waitForTheMove;

        yield return CDrawACard(false);
    }
    #endregion

    #region Door
    public void OpenTheDoor()
    {
        GameObject card = GetTheCardIn(Zone.HandBackUp.GO);
        if (card == null)
        {
            return;
        }

        ZEgressAnimator egress = card.GetComponent<ZEgressAnimator>();
        if (egress == null)
        {
            StartCoroutine(COpenTheDoor(card));
        }
        else if (egress.animLvl == ZEgressAnimator.EgressAnimLvls.WaitingForOpening)
        {
            egress.AfterOpening();
        }
    }

    private IEnumerator COpenTheDoor(GameObject card)
    {
        isBusy = true;
        card.MoveTo(Zone.HandFaceUp.GO);

        yield return waitForTheMove;

        // A card drawn face down is assumed to carry ZRoomData.
        ZRoomData roomData = (ZRoomData)card.GetComponent<ZCardRenderer>().CardData;
        if (roomData.autoDiscard)
        {
            // Змея: "Отнимает четверть здоровья"
            ZRunManager.IncreaseHealth(-ZRunManager.MaxHealth * ZRunManager.SnakeDamage / 100);
            yield return EatACard(card);
        }
        else
        {
            // The flag is cleared before the event is raised, so the chest can be opened or left
            // at once.
            isBusy = false;
            ZEventHolder.OnChestStarted?.Invoke();
        }
    }

    public void LeaveTheDoor()
    {
        GameObject card = GetTheCardIn(Zone.HandBackUp.GO);
        // An egress cannot be left behind.
        if (card == null || card.GetComponent<ZEgressAnimator>() != null)
        {
            return;
        }
        StartCoroutine(CLeaveACard(card));
    }
    #endregion

    #region Chest
    public void OpenTheChest()
    {
        GameObject card = GetTheCardIn(Zone.HandFaceUp.GO);
        if (card == null)
        {
            return;
        }
        StartCoroutine(COpenTheChest(card));
    }

    private IEnumerator COpenTheChest(GameObject card)
    {
        isBusy = true;
        // Player.Card reads child 2 as the card side whenever it is active.
        card.transform.GetChild(2).gameObject.SetActive(true);
        card.MoveTo(Zone.HandThirdSideUp.GO);
        ZEventHolder.OnThirdSideStarted?.Invoke();

        yield return waitForTheMove;

        string shopName = card.GetComponent<ZCardRenderer>().CardData.shopName;
        if (shopName == "Сундук")
        {
            ZRunManager.IncreaseBudget(ZRunManager.Mult);
        }
        else if (shopName == "Мимик")
        {
            // Subtracting the current health brings it to 0, so the draw after EatACard stops.
            ZRunManager.IncreaseHealth(-ZRunManager.Health);
        }

        yield return EatACard(card);
    }

    public void LeaveTheChest()
    {
        GameObject card = GetTheCardIn(Zone.HandFaceUp.GO);
        if (card == null)
        {
            return;
        }
        StartCoroutine(CLeaveACard(card));
    }
    #endregion

    private IEnumerator CLeaveACard(GameObject card)
    {
        isBusy = true;
        card.MoveTo(Zone.Bin.GO);

        yield return waitForTheMove;

        yield return CDrawACard(false);
    }

    /** The card that waits in the zone, or null while another card moves. */
    private GameObject GetTheCardIn(GameObject zone)
    {
        if (isBusy || zone.transform.childCount == 0)
        {
            return null;
        }
        return zone.transform.GetChild(0).gameObject;
    }

    #region Shop
    private void FillTheShop()
    {
        // A shop start first clears the deck and the hand.
        DiscardTheRound();

        // Items are added until the count reaches the zone's ZSplineManager capacity.
        while (!IsFull(Zone.ShopItems.GO))
        {
            ZPoolManager.AddCardToShop();
        }

        if (Zone.ShopRooms.GO.transform.childCount == 0)
        {
            // A chest room is placed in the shop only when the shop has no rooms.
            ZCardSpawner.SpawnACard("Сундук", Zone.ShopRooms.GO).GetComponent<ZRoomInstance>().SetShopVersion();
        }

        if (!ZMetaManager.ThisLessonOrHigher(ZMetaManager.TutorialPhase.Lesson3IsPassed))
        {
            ZMetaManager.NextLesson();
        }
    }
    #endregion

    #region FullDeck
    public IEnumerator ExpandFullDeck()
    {
        // Nothing is waited for here, so all the cards are spawned in the first step of the
        // enumerator.
        foreach (ZCardData cardData in ZRunDeckManager.Cards)
        {
            // FullDeck1 fills first, then FullDeck2; once both are full, the remaining cards are
            // not shown. With capacities of 10 each, a deck of 25 shows 20.
            GameObject zone = IsFull(Zone.FullDeck1.GO) ? Zone.FullDeck2.GO : Zone.FullDeck1.GO;
            if (IsFull(zone))
            {
                yield break;
            }

            GameObject card = ZCardSpawner.SpawnACard(cardData.shopName, zone);
            if (cardData is ZRoomData)
            {
                card.GetComponent<ZRoomInstance>().SetShopVersion();
            }
        }
    }

    public void CollapseFullDeck()
    {
        MoveAllTheCards(Zone.FullDeck1.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.FullDeck2.GO, Zone.Bin.GO);
    }
    #endregion

    private void ClearTheTable()
    {
        DiscardTheRound();
        MoveAllTheCards(Zone.FullDeck1.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.FullDeck2.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.ShopRooms.GO, Zone.Bin.GO);
        // Items go back to Pool rather than Bin; the event fires only after every zone has been
        // moved.
        MoveAllTheCards(Zone.ShopItems.GO, Zone.Pool.GO);
        MoveAllTheCards(Zone.YourItems.GO, Zone.Pool.GO);

        ZEventHolder.OnPlayerBlinded2?.Invoke();
    }

    /** Stops what the dealer does, and what is left of the deck and the hand goes to the bin. */
    private void DiscardTheRound()
    {
        // A coroutine that is stopped never reaches its own isBusy = false, so the flag is reset
        // here.
        StopAllCoroutines();
        isBusy = false;

        MoveAllTheCards(Zone.Deck.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.HandBackUp.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.HandFaceUp.GO, Zone.Bin.GO);
        MoveAllTheCards(Zone.HandThirdSideUp.GO, Zone.Bin.GO);
    }

    private void MoveAllTheCards(GameObject fromZone, GameObject toZone)
    {
        // This loop relies on MoveTo taking the card out of fromZone.
        while (fromZone.transform.childCount > 0)
        {
            fromZone.transform.GetChild(0).gameObject.MoveTo(toZone);
        }
    }

    private bool IsFull(GameObject zone)
    {
        return zone.transform.childCount >= zone.GetComponent<ZSplineManager>().Capacity;
    }
}
