/*
 * Singleton holding the arrItem array. If no instance exists, Instance creates a new GameObject
 * carrying this component, and Awake destroys any second copy.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {

    private static ItemManager instance;
    public static ItemManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject();
                instance = obj.AddComponent<ItemManager>();
                instance.name = "ItemManager";
                Debug.Log(obj.name);
            }
            return ItemManager.instance;
        }
        set
        {
        }
    }
    void Awake()
    {
        if ((instance != null) && (instance.GetInstanceID() != this.GetInstanceID()))
        {
            Destroy(this.gameObject);
        }
        else
            instance = this;
    }
    private void OnDestroy()
    {
            // The field is cleared only by the registered instance, so destroying a duplicate
            // leaves it in place.
            if (instance == this)
                instance = null;
    }
    public GameObject[] arrItem;
}
