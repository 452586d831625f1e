/*
 * Static shortcuts that forward listener registration, removal and event posting to the
 * EventGameHandle singleton, so a MonoBehaviour can call them as extension methods.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public static class EventGameHandleExtension
{
    /// <summary>
    /// sender is not passed on; it only lets the call be written on a MonoBehaviour.
    /// </summary>
    public static void RegisterListener(this MonoBehaviour sender,
        EventID eventID, System.Action<Component, object> callback)
    {
        EventGameHandle.Instance.RegisterListener(eventID, callback);
    }

    public static void PostEvent(this MonoBehaviour sender,
        EventID eventID, object param)
    {
        EventGameHandle.Instance.PostEvent(eventID, sender, param);
    }

    public static void PostEvent(this MonoBehaviour sender, EventID eventID)
    {
        EventGameHandle.Instance.PostEvent(eventID, sender, null);
    }

    public static
        void UnRegistListener(EventID eventID, System.Action<Component, object> callback)
    {
        EventGameHandle.Instance.RemoveListener(eventID, callback);
    }
}
