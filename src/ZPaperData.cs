/*
 * An asset, created from the editor's Create menu, that holds one illustration sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PaperData", menuName = "Scriptable Objects/PaperData")]
public class ZPaperData : ScriptableObject
{
    public Sprite illustration;
}
