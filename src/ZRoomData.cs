/*
 * Card data for rooms, adding a round name, optional face-down sprites and an auto-discard flag.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RoomData", menuName = "Scriptable Objects/RoomData")]
public class ZRoomData : ZCardData
{
    public string roundName;
    public List<Sprite> unrevealedIllustrations;
    public bool autoDiscard;
}
