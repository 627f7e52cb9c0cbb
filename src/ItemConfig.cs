/*
 * Unity component storing an item's type, coin type and score value.
 */
using UnityEngine;

public class ItemConfig : MonoBehaviour
{
    public TypeItem typeItem;
    public TypeCoin typeCoin;
    public int Score;
}
