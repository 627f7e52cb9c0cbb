/*
 * Lazily created, scene-persistent singleton. The first Instance access creates a GameObject,
 * hashes the Animator parameter name "State" into STATE and marks the object DontDestroyOnLoad, so
 * callers can pass the int instead of the string.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
    private static HashIDs instance = null;
    public static HashIDs Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("HashIDs").AddComponent<HashIDs>();
                instance.InitalHashIDs();
                DontDestroyOnLoad(instance);
            }
            return instance;
        }
    }
    
    public int STATE;

    void InitalHashIDs()
    {
        STATE = Animator.StringToHash("State");
    }
}
