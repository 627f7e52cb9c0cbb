/*
 * Holds the store product ids that UnityIap.InitializePurchasing registers: CoinPack and
 * RemoveAdsKey as non-consumable, ShipPack and DronePack as consumable.
 */
using System.Collections.Generic;




public class UnityIapKey
{
    //Nonconsumable
    public const string RemoveAdsKey = "cat2.removeads";

    
    public static List<IapInfor> CoinPack = new List<IapInfor>
    {
        new IapInfor("cat.coinpack1", ""),
        new IapInfor("cat.coinpack2", ""),
        new IapInfor("cat.coinpack3", ""),
        new IapInfor("cat.coinpack4", ""),
    };
    
    /// <summary>
    /// The first three entries have empty keys, which registration skips, so only indexes 3 to 5
    /// become products.
    /// </summary>
    public static List<IapInfor> ShipPack = new List<IapInfor>
    {
        new IapInfor("", ""),
        new IapInfor("", ""),
        new IapInfor("", ""),
        new IapInfor("cat.ship4", ""),
        new IapInfor("cat.ship5", ""),
        new IapInfor("cat.ship6", ""),
    };
    
    /// <summary>
    /// Index 0 is empty and skipped, so "cat.dron2" is the first registered drone.
    /// </summary>
    public static List<IapInfor> DronePack = new List<IapInfor>
    {
        new IapInfor("", ""),
        new IapInfor("cat.dron2", ""),
        new IapInfor("cat.dron3", ""),
        new IapInfor("cat.dron4", ""),
        new IapInfor("cat.dron5", ""),
        new IapInfor("cat.dron6", ""),
        new IapInfor("cat.dron7", ""),
        new IapInfor("cat.dron8", ""),
    };

}
