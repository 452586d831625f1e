// Stand-in for the Google Analytics (v4) Unity plugin: events are printed, not sent.
using System;
using UnityEngine;

/// <summary>Builds one event hit (category, action, value).</summary>
public class EventHitBuilder
{
    internal string category, action;
    internal long value;

    public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
    public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        Console.WriteLine("Analytics: event " + builder.category + " / " + builder.action + " = " + builder.value);
    }
}
