// Stand-in for the StartApp ads wrapper: loads nothing and shows no ad on Back.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd()
        {
            Debug.Log("StartApp: load ad");
        }

        // False: no ad was shown, so the caller handles Back itself (the game quits).
        public static bool onBackPressed(string gameObjectName)
        {
            return false;
        }
    }
}
