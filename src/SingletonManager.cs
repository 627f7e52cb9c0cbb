/*
 * Keeps one GameObject that survives scene loads and hosts helper components as its children. The
 * Instance getter builds the host on first use, and AddComponent either finds a helper already
 * under it or creates one. An object already in the scene under the host's name becomes the host.
 */
using PathologicalGames;
using System;
using UnityEngine;
using UnityEngine.UI;

public  class SingletonManager :MonoBehaviour
{
    static SingletonManager instance;
    public  static SingletonManager Instance{
        get{
            if (instance == null)
            {
                CreateInstance();
            }
            return instance;
        }
    }

    public static void CreateInstance()
    {
        if (instance == null)
        {
            GameObject obj = GameObject.Find("SingletonManager");
            if (obj == null)
            {
                obj = new GameObject("SingletonManager");
                instance= obj.AddComponent<SingletonManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            else
            {
                instance = obj.GetComponent<SingletonManager>();
                if (instance == null)
                {
                    instance = obj.AddComponent<SingletonManager>();
                }
            }
        }
    }
    public static T AddComponent<T>() where T : Component
    {
        Type componentType = typeof(T);
        // GetComponentInChildren also checks the host object itself, so a component already on the
        // host or on any child is reused rather than added twice.
        T component = Instance.gameObject.GetComponentInChildren<T>();
        if (component != null)
        {
            return component;
        }
        // The new child is named after the type's full name, and parenting it to the persistent
        // host keeps it alive across scene loads as well.
        GameObject obj = new GameObject(componentType.ToString());
         component = obj.AddComponent<T>();
        component.transform.SetParent(Instance.transform);
        return component;
    }
}
