using System.Collections.Generic;
using UnityEngine;

public class ZRoomInstance : ZCardInstance
{
    public Sprite illustration;

    public void Initialize()
    {
        ZRoomData roomData = (ZRoomData)GetComponent<ZCardRenderer>().CardData;
        IncreasePrice(-Price + roomData.price);
        if(roomData.unrevealedIllustrations.Count > 0)
        {
            List<Sprite> unrevealedIllustrations = new List<Sprite>();
            foreach (Sprite item in roomData.unrevealedIllustrations)
            {
                unrevealedIllustrations.Add(item);
            }
            illustration = unrevealedIllustrations[Random.Range(0, unrevealedIllustrations.Count)];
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
