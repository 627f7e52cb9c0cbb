/*
 * Lets any MonoBehaviour call RegisterListener or PostEvent on itself; each forwards only the
 * event ID and the callback or parameter to the shared EventDispatcher, and the one-argument
 * PostEvent posts null.
 */
using System;
using UnityEngine;

public static class EventDispatcherExtension
{
    public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
    {
        EventDispatcher.Instance.RegisterListener(eventID, callback);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
    {
        EventDispatcher.Instance.PostEvent(eventID, param);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID)
    {
        EventDispatcher.Instance.PostEvent(eventID, null);
    }
}
