/*
 * Routes game events to their listeners. Each EventID keeps its listeners in registration order;
 * PostEvent calls them all with the payload, RemoveListener drops one matching callback. The
 * Instance getter builds the dispatcher on its own GameObject the first time it is needed, so a
 * new scene starts with no listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour
{
    static EventDispatcher instance;
    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private readonly Dictionary<EventID, List<Action<object>>> _listeners = new Dictionary<EventID, List<Action<object>>>();

    public void RegisterListener(EventID eventID, Action<object> callback)
    {
        List<Action<object>> list;
        if (!_listeners.TryGetValue(eventID, out list))
        {
            list = new List<Action<object>>();
            _listeners.Add(eventID, list);
        }
        list.Add(callback);
    }

    public void RemoveListener(EventID eventID, Action<object> callback)
    {
        List<Action<object>> list;
        if (_listeners.TryGetValue(eventID, out list))
        {
            list.Remove(callback);
        }
    }

    public void PostEvent(EventID eventID, object param)
    {
        List<Action<object>> list;
        if (!_listeners.TryGetValue(eventID, out list))
        {
            return;
        }
        // A copy, so handlers may register or remove listeners while the event is posted.
        foreach (Action<object> callback in list.ToArray())
        {
            callback(param);
        }
    }
}
