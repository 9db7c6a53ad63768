using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ZTooltipAnimator : MonoBehaviour
{
    private void Update()
    {
        Transform zoneUnderCursor = transform.parent.parent;
        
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
        float anotherOffsetYFromCenterOfTheZoneInMaxZoom = valueInFractionsOfScreenHeightMax * 1.2f;
        
        if (!isItTheTopTooltip) anotherOffsetYFromCenterOfTheZoneInMaxZoom *= -1;
        
        
        float offsetY = Mathf.Lerp(
            offsetYFromCenterOfTheZoneInMaxZoom,
            anotherOffsetYFromCenterOfTheZoneInMaxZoom, 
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

        
        int skewXAngle= -60; 
        int anotherSkewXAngle = 0;

        float skewX = Mathf.Lerp(
            skewXAngle,
            anotherSkewXAngle,
            fractionsNearToBirdEyeView);

        
        transform.localRotation = Quaternion.Euler(
            skewX,
            transform.localRotation.eulerAngles.y,
            transform.localRotation.eulerAngles.z);
        
        
        Color colorTextWhite = ZColor.TextWhite;
        Color colorBG = new Color(0f, 0f, 0f, 0.9f);
        
        Color anotherColorTextWhite = ZColor.TextWhite;
        Color anotherColorBG = new Color(0f, 0f, 0f, 1f);
        
        Color colorLerpColor = Color.Lerp(colorBG, anotherColorBG, fractionsNearToBirdEyeView);
        Color textLerpColor = Color.Lerp(colorTextWhite, anotherColorTextWhite, fractionsNearToBirdEyeView);
        
        transform.GetChild(0).GetComponent<Image>().color = colorLerpColor;
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().color = textLerpColor;
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().color = textLerpColor;
    }
}
