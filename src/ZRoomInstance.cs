/*
 * Sets a room card's price and illustration from its room data.
 */
using UnityEngine;

public class ZRoomInstance : ZCardInstance
{
    public Sprite illustration;

    public void Initialize()
    {
        ZRoomData roomData = (ZRoomData)GetComponent<ZCardRenderer>().CardData;
        // Adds the difference so that Price ends equal to the data price: a Price of 5 with a data
        // price of 3 adds -2.
        IncreasePrice(-Price + roomData.price);
        // A random unrevealed sprite is used whenever the list has any.
        if(roomData.unrevealedIllustrations.Count > 0)
        {
            illustration = roomData.unrevealedIllustrations[Random.Range(0, roomData.unrevealedIllustrations.Count)];
        }
        else
        {
            illustration = roomData.illustration;
        }
    }
    public void SetShopVersion()
    {
        transform.GetChild(1).GetChild(1).GetComponent<ZFaceAnimator>().SetShopVersion();
    }
}
