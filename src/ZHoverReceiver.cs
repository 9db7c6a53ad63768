/*
 * Each frame, fades in the hover panel of the card this collider belongs to when the mouse ray
 * hits this collider and the card sits in one of the listed zones. Otherwise it fades the panel
 * out. The panel is the CanvasGroup on the card's last child; the card is two parents up and its
 * zone three.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class ZHoverReceiver : MonoBehaviour
{
    private void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Mouse.current.position.ReadValue());
        Transform cardT = this.transform.parent.parent;
        CanvasGroup cg = cardT.GetChild(cardT.childCount - 1).GetComponent<CanvasGroup>();

        if (cg != null)
        {
            if (IsPointerOverBlockingUI())
            {
                // While the pointer is over UI tagged Blocking, the panel keeps its current fade
                // instead of fading out.
                return;
            }

            string zoneName = this.transform.parent.parent.parent.name;
            bool isCorrectZone = zoneName == Zone.FullDeck1.Name || zoneName == Zone.FullDeck2.Name || zoneName == Zone.ShopItems.Name || zoneName == Zone.ShopRooms.Name || zoneName == Zone.YourItems.Name;

            // The ray reaches 10 units and must hit exactly this transform.
            if (Physics.Raycast(ray, out RaycastHit hit, 10f) && hit.transform == this.transform && isCorrectZone)
            {
                cg.DOFade(1, 0.3f);
            }
            else
            {
                cg.DOFade(0, 0.3f);
            }
        }
    }

    private bool IsPointerOverBlockingUI()
    {
        // Runs a UI raycast at the mouse position through the current EventSystem and reports
        // whether any hit object is tagged Blocking.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Mouse.current.position.ReadValue();

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);

        foreach (RaycastResult result in results)
        {
            if (result.gameObject.CompareTag("Blocking"))
            {
                return true;
            }
        }

        return false;
    }
}
