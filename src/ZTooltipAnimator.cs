/*
 * Each frame, repositions, tilts and recolours a tooltip according to how near the main camera is
 * to the bird's-eye view, read from ZCamera as a fraction. The tooltip's grandparent transform
 * decides whether it is pushed up or down as the view approaches bird's-eye. At 0 the tooltip sits
 * at its zone's centre height, 0.84 back on z and tilted -60 degrees about x. At 1 it lies flat at
 * z 0, moved 1.008 up or down.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ZTooltipAnimator : MonoBehaviour
{
    private void Update()
    {
        Transform zoneUnderCursor = transform.parent.parent;
        
        // Stays false for zones that match neither list, so tooltips in those zones move downward
        // as well.
        bool isItTheTopTooltip = false;
        
        if (zoneUnderCursor == Zone.FullDeck1.GO.transform ||
            zoneUnderCursor == Zone.ShopItems.GO.transform ||
            zoneUnderCursor == Zone.ShopRooms.GO.transform)
        {
            isItTheTopTooltip = false;
        }
        else if (zoneUnderCursor == Zone.FullDeck2.GO.transform ||
                 zoneUnderCursor == Zone.YourItems.GO.transform)
        {
            isItTheTopTooltip = true;
        }
        
        
        float fractionsNearToBirdEyeView = Camera.main.transform.GetComponent<ZCamera>().HowNearToBirdEyeView();
        
        float valueInFractionsOfScreenHeightMax = 0.84f; 
        
        int offsetYFromCenterOfTheZoneInMaxZoom = 0;
        // 0.84 * 1.2 = 1.008 at full bird's-eye; the sign is flipped below for bottom tooltips.
        float offsetYFromCenterOfTheZoneInMinZoom = valueInFractionsOfScreenHeightMax * 1.2f;
        
        if (!isItTheTopTooltip) offsetYFromCenterOfTheZoneInMinZoom *= -1;
        
        
        // Mathf.Lerp clamps the fraction, so values outside 0 to 1 act like the end points.
        float offsetY = Mathf.Lerp(
            offsetYFromCenterOfTheZoneInMaxZoom,
            offsetYFromCenterOfTheZoneInMinZoom, 
            fractionsNearToBirdEyeView);


        float offsetZFromCenterOfTheZoneInMaxZoom = -valueInFractionsOfScreenHeightMax;
        
        int offsetZFromCenterOfTheZoneInMinZoom = 0; 

        float offsetZ = Mathf.Lerp( 
            offsetZFromCenterOfTheZoneInMaxZoom,
            offsetZFromCenterOfTheZoneInMinZoom,
            fractionsNearToBirdEyeView);


        transform.localPosition = new Vector3(
            transform.localPosition.x,
            offsetY, 
            offsetZ);

        
        int skewXAngleInMaxZoom= -60; 
        int skewXAngleInMinZoom = 0;

        float skewX = Mathf.Lerp(
            skewXAngleInMaxZoom,
            skewXAngleInMinZoom,
            fractionsNearToBirdEyeView);

        
        // Only the x angle is replaced; the current y and z angles are kept.
        transform.localRotation = Quaternion.Euler(
            skewX,
            transform.localRotation.eulerAngles.y,
            transform.localRotation.eulerAngles.z);
        
        
        Color textColorInMaxZoom = ZColor.TextWhite;
        Color bgColorInMaxZoom = new Color(0f, 0f, 0f, 0.9f);
        
        Color textColorInMinZoom = ZColor.TextWhite;
        Color bgColorInMinZoom = new Color(0f, 0f, 0f, 1f);
        
        // Only the background alpha changes, from 0.9 to 1; both text ends are TextWhite, so the
        // text colour stays constant.
        Color bgLerpColor = Color.Lerp(bgColorInMaxZoom, bgColorInMinZoom, fractionsNearToBirdEyeView);
        Color textLerpColor = Color.Lerp(textColorInMaxZoom, textColorInMinZoom, fractionsNearToBirdEyeView);
        
        // Expects the children in a fixed order: an Image first, then two TextMeshProUGUI labels.
        transform.GetChild(0).GetComponent<Image>().color = bgLerpColor;
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = textLerpColor;
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().color = textLerpColor;
    }
}
