/*
 * Asset type that adds an action's name, price and description to ZPaperData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ActionData", menuName = "Scriptable Objects/ActionData")]
public class ZActionData : ZPaperData
{
    public string actionName;
    public int price;
    public string description;
}
