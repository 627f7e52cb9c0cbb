/*
 * Static holder for the gift prefabs; GiftBoxManager spawns index 2.
 */
using UnityEngine;

public class GiftBoxPrefabs : MonoBehaviour {

    public static GiftBoxPrefabs Instance;
    public GameObject[] ArrGift;
    private void Awake()
    {
        Instance = this;
    }
}
