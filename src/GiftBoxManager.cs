/*
 * Spawns one pooled gift box per WaveGiftConfig in the wave, always using gift prefab index 2, and
 * sets each box's position, payout, health and delayed fall from that entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftBoxManager {

    public List<GameObject> ListAllGift;  

    public GiftBoxManager()
    {
        ListAllGift = new List<GameObject>();
    }

    public void SpawnGift(WaveGiftInfos _wave)
    {
        for (int i = 0; i < _wave.ListGifts.Count; i++)
        {
            GiftBoxController _gift = PoolManagerController.Item.Spawn(GiftBoxPrefabs.Instance.ArrGift[2], Vector3.zero, Quaternion.identity).GetComponent<GiftBoxController>();
            //SET X
            _gift.SetPosition(_wave.ListGifts[i].PositionX);

            //SET HEALTH
            _gift.SetInits(_wave.ListGifts[i].Health, _wave.ListGifts[i].TotalCoin, _wave.ListGifts[i].TotalUpgrade, _wave.ListGifts[i].TotalSuper);
            // Must follow SetInits, because it copies the just-stored Hp into MaxHealth.
            _gift.SetHealth();

            //SET START MOVE
            _gift.Move(_wave.ListGifts[i].TimeStart, _wave.ListGifts[i].Speed);
        }
    }
}
