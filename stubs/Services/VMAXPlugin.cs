// Stand-in for the VMAX ads SDK's Unity plugin (VMAXPlugin, VmaxNativeAd): ads are "cached" and "shown" locally.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One ad spot. Results come back like the native plugin sends them: a message named after the
/// callback, with the request code as a string, sent a frame later to the GameObject named in
/// setCallbackHandlerName. Two objects may share that name ("Ads"): the one whose component holds
/// this plugin in a field gets the callbacks.
/// </summary>
public class VMAXPlugin
{
    public const int UX_INTERSTITIAL = 1;
    public const int ORIENTATION_AUTO = 0;

    string adSpotId, handlerName, state = "STATE_AD_NOT_REQUESTED";
    int requestCode;
    bool rewarded;
    GameObject handler;

    public VMAXPlugin(string adSpotId, int uxType, bool flag = false)
    {
        this.adSpotId = adSpotId;
        Console.WriteLine("VMAX: ad spot " + adSpotId + " created");
    }

    public void setAdSpotId(string adSpotId) { this.adSpotId = adSpotId; }
    public void setUxType(int uxType) { }
    public void setAppOrientation(int orientation) { }
    public void setRequestCode(int requestCode) { this.requestCode = requestCode; }
    public void setAdListener() { }
    public void setCallbackHandlerName(string name) { handlerName = name; handler = null; }

    /// <summary>Marks the spot as a rewarded video: showing it also reports onRewardVideoCompleted.</summary>
    public void initRewardedVideo(string walletElementName) { rewarded = true; }

    public string getAdState() { return state; }

    public void cacheAd()
    {
        Console.WriteLine("VMAX: caching ad " + adSpotId);
        state = "STATE_AD_REQUESTED";
        VMAXPluginBridge.Post(this, "adViewDidCacheAd");
    }

    public void showAd()
    {
        if (state != "STATE_AD_READY")
        {
            Console.WriteLine("VMAX: no ad cached for " + adSpotId + ", nothing shown");
            return;
        }
        Console.WriteLine("VMAX: showing " + (rewarded ? "rewarded video " : "ad ") + adSpotId);
        state = "STATE_AD_STARTED";
        VMAXPluginBridge.Post(this, "willPresentAd");
        if (rewarded) VMAXPluginBridge.Post(this, "onRewardVideoCompleted");
        VMAXPluginBridge.Post(this, "willDismissAd");
    }

    public void onPause() { Console.WriteLine("VMAX: paused " + adSpotId); }
    public void onResume() { Console.WriteLine("VMAX: resumed " + adSpotId); }
    public void onDestroy() { Console.WriteLine("VMAX: destroyed " + adSpotId); }

    /// <summary>Runs on the bridge: updates the state and sends the message to this plugin's handler.</summary>
    internal void Deliver(string method)
    {
        if (method == "adViewDidCacheAd") state = "STATE_AD_READY";
        else if (method == "willDismissAd") state = "STATE_AD_DISMISSED";
        GameObject target = Handler();
        if (target != null) target.SendMessage(method, requestCode.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The object named handlerName whose component holds this plugin; else the first of that name.</summary>
    GameObject Handler()
    {
        if (handler != null || handlerName == null) return handler;
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb.gameObject.name != handlerName) continue;
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(VMAXPlugin) && ReferenceEquals(f.GetValue(mb), this)) return handler = mb.gameObject;
        }
        return GameObject.Find(handlerName);
    }
}

/// <summary>Hidden, persistent object that delivers queued plugin callbacks in its Update, as a native plugin would.</summary>
internal class VMAXPluginBridge : MonoBehaviour
{
    static VMAXPluginBridge instance;
    static List<KeyValuePair<VMAXPlugin, string>> queue = new List<KeyValuePair<VMAXPlugin, string>>();

    internal static void Post(VMAXPlugin plugin, string method)
    {
        if (instance == null)
        {
            queue.Clear();  // left from a world that was reset
            GameObject go = new GameObject("VMAXPluginBridge");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<VMAXPluginBridge>();
        }
        queue.Add(new KeyValuePair<VMAXPlugin, string>(plugin, method));
    }

    void Update()
    {
        var due = queue;
        queue = new List<KeyValuePair<VMAXPlugin, string>>();
        foreach (var item in due) item.Key.Deliver(item.Value);
    }
}

/// <summary>The SDK's native-ad payload type (named by IResponseParser); nothing builds one here.</summary>
public class VmaxNativeAd { }
