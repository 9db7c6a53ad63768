using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZFaceAnimator : MonoBehaviour
{
    public void SetShopVersion()
    {
        Transform centerT = transform.GetChild(0);

        Image illustrationImage = centerT.GetChild(2).GetComponent<Image>();
        TextMeshProUGUI nameText = centerT.GetChild(3).GetComponent<TextMeshProUGUI>();

        ZCardData cd = transform.parent.parent.GetComponent<ZCardRenderer>().CardData;
        illustrationImage.sprite = cd.illustration;
        nameText.text = cd.shopName;
    }
}
