/*
 * Fills a card face's illustration and name from the card data of the ZCardRenderer two parents
 * up. It reads children 2 and 3 of the first child, so it depends on that prefab layout.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZFaceAnimator : MonoBehaviour
{
    public void SetShopVersion()
    {
        Transform maskT = transform.GetChild(0);

        Image illustrationImage = maskT.GetChild(2).GetComponent<Image>();
        TextMeshProUGUI nameText = maskT.GetChild(3).GetComponent<TextMeshProUGUI>();

        ZCardData cardData = transform.parent.parent.GetComponent<ZCardRenderer>().CardData;
        illustrationImage.sprite = cardData.illustration;
        nameText.text = cardData.shopName;
    }
}
