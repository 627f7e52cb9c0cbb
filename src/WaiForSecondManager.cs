/*
 * Caches WaitForSeconds objects for coroutines to yield, so a wait reuses one object instead of
 * allocating a new one each time. The host component is created lazily under the singleton
 * manager.
 */
using UnityEngine;

public class WaiForSecondManager : MonoBehaviour {
    static WaiForSecondManager instance;
    /// <summary>
    /// Very short waits, such as 0.0001 seconds, still resume no earlier than the next frame,
    /// because coroutine waits are checked once per frame.
    /// </summary>
    public WaitForSeconds WFSSHIELD1 = new WaitForSeconds(0.0001f), WFSSHIELD2 = new WaitForSeconds(2),LASERBEAN= new WaitForSeconds(0.0005f),
    WFSENEMY4_1 = new WaitForSeconds(0.01f), WFSENEMY4_2 = new WaitForSeconds(0.5f), WFSENEMYATTACK1 = new WaitForSeconds(2), WFSENEMYATTACK2 = new WaitForSeconds(0.6f),
    WFSENEMYATTACK3 = new WaitForSeconds(1.2f), WFSENEMYATTACK4 = new WaitForSeconds(3), WFSSPAWNGIFT = new WaitForSeconds(0.2f), WFSLASERSCALE = new WaitForSeconds(0.03f),
    WFSLOADWAVE = new WaitForSeconds(1.5f), WFSRESETBULLET = new WaitForSeconds(3), WFSREADY1 = new WaitForSeconds(0.2f), WFSREADY2 = new WaitForSeconds(1),
    WFSRANDOMITEM = new WaitForSeconds(0.5f);
    public WaitForSeconds WfsSlash1 = new WaitForSeconds(0.47f);
    public WaitForSeconds WfsSlash2 = new WaitForSeconds(0.933f);
    public static WaiForSecondManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = SingletonManager.AddComponent<WaiForSecondManager>();
            }
            return instance;
        }
    }
}
