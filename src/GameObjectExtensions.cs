/*
 * Moves a card object into another zone. It only acts if the arrival zone has room: it reparents
 * the card, runs setup for the arrival zone, relayouts the zone it left, then picks one movement
 * from the departure and arrival pair. The first matching branch ends the call, and only the shop
 * branch and the final fallback relayout the arrival zone.
 */
using DG.Tweening;
using UnityEngine;

public static class GameObjectExtensions
{
    public static void MoveTo(this GameObject go, GameObject arrivalZone)
    {
        // This is captured before SetParent, because afterwards the parent is the arrival zone; a
        // card at the scene root has no departure zone.
        GameObject departureZone = null;

        if (go.transform.parent != null)
            departureZone = go.transform.parent.gameObject;

        // A full zone leaves the card untouched: with Capacity 5 and five children, the call
        // returns before any change.
        if (arrivalZone.transform.childCount >= arrivalZone.GetComponent<ZSplineManager>().Capacity)
            return;
        
        go.transform.SetParent(arrivalZone.transform);
        go.transform.SetAsFirstSibling();

        if (arrivalZone == Zone.ShopItems.GO || arrivalZone == Zone.ShopRooms.GO)
        {
            go.GetComponent<ZCardAnimator>().ShowPriceLabel();
            ZEventHolder.OnCardAddedToShop?.Invoke(go); 
        }
        else if (arrivalZone == Zone.Pool.GO)
        {
            // A card returning to the pool gets its effect, both labels, its price and the deeply
            // nested label text reset.
            go.GetComponent<ZCardEffect>().OnCardRemoved();
            go.GetComponent<ZCardAnimator>().HidePriceLabel();
            go.GetComponent<ZCardAnimator>().HideActionLabel();
            go.GetComponent<ZCardInstance>().ResetPrice();
            go.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = "Купить".ToUpper();
        }

        // The deck is never relaid out after a card leaves it.
        if (departureZone != null && departureZone != Zone.Deck.GO)
        {
            departureZone.GetComponent<ZSplineManager>().UpdateCardPositions();
        }

        if (arrivalZone == Zone.Deck.GO)
        {
            // The card is already parented here, so childCount includes it: with three deck cards,
            // z is cardThickness * 2.
            float zTarget = ZCardRenderer.cardThickness * (Zone.Deck.GO.transform.childCount - 1);
            Vector3 flyThroughPoint = new Vector3(2.13f, 2.016f, zTarget);
            go.transform.DOMove(flyThroughPoint, 0.4f);
            go.transform.DORotate(new Vector3(0f, 0f, 180f), 0.4f);
            return;
        }
        // && binds tighter than ||, so this matches either of the two departure/arrival pairs.
        if (departureZone == Zone.HandBackUp.GO && arrivalZone == Zone.HandFaceUp.GO || departureZone == Zone.HandFaceUp.GO && arrivalZone == Zone.HandThirdSideUp.GO)
        {
            go.GetComponent<ZFlipACard>().StartFlip(180, 0.4f);
            return;
        }
        if (departureZone == Zone.Deck.GO && arrivalZone == Zone.HandBackUp.GO)
        {
            go.GetComponent<ZFlipACard>().StartRotate(60, 0.4f);
            go.transform.DOMove(ZViewMover.HandFaceUpSpin.pos, 0.4f);
            return;
        }
        if (departureZone == Zone.Pool.GO && arrivalZone == Zone.Dispenser.GO)
        {
            // A zero duration places the card at once, four units left of the stored hand
            // position.
            go.transform.DOMove(new Vector3(ZZoneMover.handBackUpSpin.pos.x - 4, ZZoneMover.handBackUpSpin.pos.y, ZZoneMover.handBackUpSpin.pos.z), 0);
            return;
        }
        if ((departureZone == Zone.HandBackUp.GO || departureZone == Zone.HandFaceUp.GO || departureZone == Zone.HandThirdSideUp.GO) && (arrivalZone == Zone.Stomach.GO || arrivalZone == Zone.Dispenser.GO))
        {
            go.transform.DOMove(new Vector3(ZZoneMover.handBackUpSpin.pos.x - 4, ZZoneMover.handBackUpSpin.pos.y, ZZoneMover.handBackUpSpin.pos.z), 0.4f);
            return;
        }
        if ((departureZone == Zone.HandBackUp.GO || departureZone == Zone.HandFaceUp.GO || departureZone == Zone.HandThirdSideUp.GO) && (arrivalZone == Zone.Bin.GO || arrivalZone == Zone.Pool.GO))
        {
            // +4 on x sends these cards to the right, the opposite side from the stomach/dispenser
            // branch.
            go.transform.DOMove(new Vector3(ZZoneMover.handBackUpSpin.pos.x + 4, ZZoneMover.handBackUpSpin.pos.y, ZZoneMover.handBackUpSpin.pos.z), 0.4f);
            return;
        }
        if (arrivalZone == Zone.ShopItems.GO || arrivalZone == Zone.ShopRooms.GO)
        {
            // A zero-duration rotation flips the card instantly, before the shop zone relays its
            // cards.
            go.transform.DORotate(new Vector3(180, 0, 0), 0f);
            arrivalZone.GetComponent<ZSplineManager>().UpdateCardPositions();
            return;
        }
        arrivalZone.GetComponent<ZSplineManager>().UpdateCardPositions();
    }
}
