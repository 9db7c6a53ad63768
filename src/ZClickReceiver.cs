/** Receives Naive raycast input. */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Reacts only on the frame the left button is pressed, and only when a ray from the main camera,
/// at most 10 units long, hits this object's own transform. The action then depends on the zone
/// holding the card and on whether the clicked part is named Face or Action.
/// </summary>
public class ZClickReceiver : MonoBehaviour
{
    private void Update()
    {
        if (Mouse.current.leftButton.wasPressedThisFrame &&
            Physics.Raycast(Camera.main.ScreenPointToRay(Mouse.current.position.ReadValue()), out RaycastHit hit, 10) &&
            hit.transform == transform)
        {
            // Relies on the hierarchy collider, then card part, then card root, then zone: the
            // part's name selects the action, and the card root carries the animator, instance and
            // renderer components.
            Transform cardPart = transform.parent;
            Transform card = cardPart.parent;
            Transform zoneT = card.parent;

            ZCardAnimator cardAnimator = card.GetComponent<ZCardAnimator>();

            int price = card.GetComponent<ZCardInstance>().Price;

            GameObject zone = zoneT.gameObject;

            if (zone == Zone.ShopItems.GO)
            {
                switch (cardPart.name)
                {
                    case "Face":
                        // Toggle action label and return
                        cardAnimator.ToggleActionLabel();
                        return;
                    case "Action":
                        // Buying item
                        if (ZRunManager.Budget >= price)
                        {
                            // Labels are hidden before the move, so the card arrives among your
                            // items without them.
                            cardAnimator.HidePriceLabel();
                            cardAnimator.HideActionLabel();

                            // Remove card or do something with it in a new zone
                            card.gameObject.MoveTo(Zone.YourItems.GO);

                            // Event for perks if owned
                            card.GetComponent<ZCardEffect>().OnCardAdded();
                            // The effect hook and the purchase event run before the budget is
                            // reduced, so their handlers run while the budget still holds the
                            // pre-purchase amount.
                            ZEventHolder.OnPerkPurchased?.Invoke();

                            // The check above uses >=, so an exact budget is enough: with budget 4
                            // and price 4 the card is bought and the budget drops to 0.
                            ZRunManager.IncreaseBudget(-price);
                        }
                        else
                        {
                            ZConsole.Write("Деньги вперёд.");
                        }

                        return;
                    default:
                        return;
                }
            }
            else if (zone == Zone.ShopRooms.GO)
            {
                switch (cardPart.name)
                {
                    case "Face":
                        // Toggle action label
                        cardAnimator.ToggleActionLabel();
                        return;
                    case "Action":
                        // Buying room
                        if (ZRunManager.Budget >= price)
                        {
                            // Hide both labels
                            cardAnimator.HidePriceLabel();
                            cardAnimator.HideActionLabel();

                            // Remove card or do something with it in a new zone
                            card.gameObject.MoveTo(Zone.Bin.GO);

                            // Add a new chest to the end of the deck
                            ZRunDeckManager.AddAChest();

                            // Buying a room never puts the clicked card into the deck: it goes to
                            // Bin, and ZRunDeckManager.AddAChest adds a chest no matter which room
                            // was clicked.
                            ZRunManager.IncreaseBudget(-price);
                        }
                        else
                        {
                            ZConsole.Write("Деньги вперёд.");
                        }

                        return;
                    default:
                        return;
                }
            }
            else if (zone == Zone.YourItems.GO)
            {
                switch (cardPart.name)
                {
                    case "Face":
                        // Toggle both labels and return
                        cardAnimator.TogglePriceLabel();
                        cardAnimator.ToggleActionLabel();
                        return;
                    case "Action":

                        bool successfulSale = true;

                        if(card.GetComponent<ZCardRenderer>().CardData.shopName == "Рюкзак")
                        {
                            // childCount - 1 leaves out the card being sold, and capacity - 2
                            // removes the backpack's bonus. With 7 children and capacity 8, the
                            // check is 6 <= 6, so the sale goes ahead.
                            var cardCount = Zone.YourItems.GO.transform.childCount - 1;
                            var currentCapacity = Zone.YourItems.GO.GetComponent<ZSplineManager>().Capacity - 2;
                            successfulSale = cardCount <= currentCapacity;
                        }

                            if (successfulSale)
                        {
                            // Remove card or do something with it in a new zone
                            card.gameObject.MoveTo(Zone.Pool.GO);

                            // Sell the item on the spot
                            ZEventHolder.OnPerkSold?.Invoke();
                            // Selling credits the same Price that buying charges, and OnPerkSold
                            // fires before the budget rises.
                            ZRunManager.IncreaseBudget(price);
                        }
                        else
                        {
                            ZConsole.Write("Без рюкзака тебе не унести все предметы.");
                        }
                        return;
                    default:
                        return;
                }
                
            }
            else
            {
                // Clicks on cards in any other zone do nothing.
                return;
            }
        }
    }
}
