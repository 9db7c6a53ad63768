/*
 * Tracks whether the pointer is held down on this object and reports the Slider's value inverted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ZZoomSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isHolding = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        isHolding = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isHolding = false;
    }

    public bool IsPlayerHolding()
    {
        return isHolding;
    }

    public float GetValue()
    {
        // A slider value of 0.25 returns 0.75.
        return 1f - GetComponent<Slider>().value;
    }


}
