using System;
using System.Collections.Generic;
using Dralaza;
using UnityEngine;

/// <summary>
/// The game's event bus: listeners per EventID, called with (sender, param) on each post. It lives
/// on the SingletonManager object, so it outlives scene loads.
/// </summary>
public class EventGameHandle : MonoBehaviour
{
    private static EventGameHandle instance;

    public static EventGameHandle Instance
    {
        get
        {
            if (instance == null)
            {
                instance = SingletonManager.AddComponent<EventGameHandle>();
            }
            return instance;
        }
    }

    private readonly Dictionary<EventID, Action<Component, object>> listeners
        = new Dictionary<EventID, Action<Component, object>>();

    public void RegisterListener(EventID eventID, Action<Component, object> callback)
    {
        listeners.TryGetValue(eventID, out Action<Component, object> current);
        listeners[eventID] = current + callback;
    }

    /// <summary>
    /// Removing a delegate never registered, or null, changes nothing.
    /// </summary>
    public void RemoveListener(EventID eventID, Action<Component, object> callback)
    {
        if (listeners.TryGetValue(eventID, out Action<Component, object> current))
        {
            listeners[eventID] = current - callback;
        }
    }

    /// <summary>
    /// Calls the listeners registered when the post starts: a delegate list is immutable, so a
    /// listener that removes itself or registers another does not disturb this post.
    /// </summary>
    public void PostEvent(EventID eventID, Component sender, object param)
    {
        if (listeners.TryGetValue(eventID, out Action<Component, object> current) && current != null)
        {
            current(sender, param);
        }
    }
}
