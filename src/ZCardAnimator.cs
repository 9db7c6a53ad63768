/*
 * Slides a card's price and action labels in and out, tracking whether each is hidden. The price
 * label is child 3 and the action label child 4. Each is first snapped to its offset position,
 * then a ZLabelAnimator four levels below it is driven over duration seconds. Initialize must run
 * before any show or hide call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;



public class ZCardAnimator : MonoBehaviour
{
    private ZCardInstance cardInstance;
    private GameObject price;
    private GameObject action;
    [SerializeField] private float duration = 0.3f;
    public bool priceLabelIsHidden;
    public bool actionLabelIsHidden;
    private float cardHeight = 0.84f;
    private float labelHeight;
    

    public void Initialize()
    {
        DOTween.SetTweensCapacity(400, 100);
        // With the 0.84 card height, a label sits 0.168 units above or below the card.
        labelHeight = cardHeight / 5f;
        priceLabelIsHidden = true;
        actionLabelIsHidden = true;
        price = this.transform.GetChild(3).gameObject;
        action = this.transform.GetChild(4).gameObject;
    }


    public void ShowPriceLabel()
    {
        if (priceLabelIsHidden)
        {
            StartCoroutine(CShowPriceLabel());
        }
    }
    private IEnumerator CShowPriceLabel()
    {
        // The flag flips before the tween starts, so a repeated Show call during the animation is
        // ignored rather than restarting it.
        priceLabelIsHidden = false;
        price.transform.DOLocalMove(new Vector3(price.transform.localPosition.x, labelHeight, price.transform.localPosition.z), 0f);
        transform.GetChild(3).GetChild(1).GetChild(0).GetChild(0).GetComponent<ZLabelAnimator>().Move(duration, 1f - 4f, 1f);
        yield return new WaitForSeconds(0f);
    }
    public void HidePriceLabel()
    {
        if (!priceLabelIsHidden)
        {
            StartCoroutine(CHidePriceLabel());
        }
    }
    private IEnumerator CHidePriceLabel()
    {
        priceLabelIsHidden = true;
        transform.GetChild(3).GetChild(1).GetChild(0).GetChild(0).GetComponent<ZLabelAnimator>().Move(duration, 0f - 4f, 0f);
        // The label returns to y 0 only after the hide animation has had its full duration to
        // finish.
        yield return new WaitForSeconds(duration);
        price.transform.DOLocalMove(new Vector3(price.transform.localPosition.x, 0f, price.transform.localPosition.z), 0f);
    }
    public void TogglePriceLabel()
    {
        // Toggle picks its branch from the flag, so it follows the last requested state even while
        // an animation is still running.
        if (priceLabelIsHidden == true)
        {
            ShowPriceLabel();
        }
        else
        {
            HidePriceLabel();
        }
    }


    public void ShowActionLabel()
    {        
        if (actionLabelIsHidden)
        {
            StartCoroutine(CShowActionLabel());
        }
    }
    private IEnumerator CShowActionLabel()
    {
        actionLabelIsHidden = false;
        // The action label goes below the card, at minus the label height.
        action.transform.DOLocalMove(new Vector3(price.transform.localPosition.x, - labelHeight, price.transform.localPosition.z), 0f);
        transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<ZLabelAnimator>().Move(duration, 0f, 4f);
        yield return new WaitForSeconds(0f);
    }
    public void HideActionLabel()
    {
        if (!actionLabelIsHidden)
        {
            StartCoroutine(CHideActionLabel());
        }
    }
    private IEnumerator CHideActionLabel()
    {
        actionLabelIsHidden = true;
        transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetComponent<ZLabelAnimator>().Move(duration, 1f, 5f);
        yield return new WaitForSeconds(duration);
        action.transform.DOLocalMove(new Vector3(price.transform.localPosition.x, 0f, price.transform.localPosition.z), 0f);
    }
    public void ToggleActionLabel()
    {
        if (actionLabelIsHidden == true)
        {
            ShowActionLabel();
        }
        else
        {
            HideActionLabel();
        }
    }
}
