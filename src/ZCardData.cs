/*
 * Card asset made from the editor menu, adding shop name, price, description.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CardData", menuName = "Scriptable Objects/CardData")]
public class ZCardData : ZPaperData
{
    public string shopName;
    public int price;
    public string description;
}
