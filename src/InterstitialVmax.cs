/*
 * Manages one interstitial ad through VMAXPlugin as a lazily created singleton component. Start
 * configures the plugin and caches a first ad unless the network is unreachable or the "removeads"
 * preference key exists. Load clears isReady, requests a cache and starts a 30-second retry
 * coroutine that calls Load again until adViewDidCacheAd arrives with request code "10", which
 * sets isReady and cancels the retry. Show plays only a ready ad and reloads one second later, and
 * dismissing an ad also reloads.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;

public class InterstitialVmax : MonoBehaviour
{
    VMAXPlugin vmaxPluginInterstitial;

    private bool isReady;

    IEnumerator reLoad;

    private static InterstitialVmax interstitialVmax;

    /// <summary>
    /// Returns the InterstitialVmax found in the scene, or else creates a persistent object named
    /// "Ads" carrying one; the result is cached in interstitialVmax for later calls.
    /// </summary>
    public static InterstitialVmax instance
    {
        get
        {
            if (!interstitialVmax)
            {
                interstitialVmax = FindObjectOfType(typeof (InterstitialVmax)) as InterstitialVmax;

                if (!interstitialVmax)
                {
                    var obj = new GameObject();
                    obj.name = "Ads";
                    obj.AddComponent<InterstitialVmax>();

                    interstitialVmax = obj.GetComponent<InterstitialVmax>();
                    DontDestroyOnLoad(obj);
                }
            }

            return interstitialVmax;
        }
    }

    void Start()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        if (PlayerPrefs.HasKey("removeads")) return;

        vmaxPluginInterstitial = new VMAXPlugin("YOUR_INTERSTITIAL_ADSPOT_ID", VMAXPlugin.UX_INTERSTITIAL, false);

        vmaxPluginInterstitial.setAppOrientation(VMAXPlugin.ORIENTATION_AUTO);
        vmaxPluginInterstitial.setRequestCode(10);
        vmaxPluginInterstitial.setAdListener();

        // Callbacks are addressed to this object's name, so the public methods below that take a
        // request-code string are the ones that receive them.
        vmaxPluginInterstitial.setCallbackHandlerName(gameObject.name);
        vmaxPluginInterstitial.cacheAd();
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("removeads")) return;

        isReady = false;
        vmaxPluginInterstitial.cacheAd();
        // One retry at a time: a Load before the cache callback replaces the pending retry.
        if (reLoad != null) StopCoroutine(reLoad);
        reLoad = ReLoad();
        StartCoroutine(reLoad);
    }

    IEnumerator ReLoad()
    {
        yield return new WaitForSeconds(30);
        Load();
    }

    public void Show()
    {
        if (PlayerPrefs.HasKey("removeads")) return;

        if (isReady)
        {
            vmaxPluginInterstitial.showAd();
            // Invoke looks up Load by its name, so renaming Load would silently stop this delayed
            // reload.
            Invoke("Load", 1);
        }
    }

    public void adViewDidCacheAd(string requestCode)
    {
        // Matches the request code 10 set in Start, which comes back as the string "10".
        if (requestCode.Equals("10"))
        {
            isReady = true;
            StopCoroutine(reLoad);
        }
    }
    public void didFailedToLoadAd(string requestCode)
    {
    }

    public void adViewDidLoadAd(string requestCode)
    {
    }

    public void didFailedToCacheAd(string requestCode)
    {
    }

    public void didInteractWithAd(string requestCode)
    {
    }

    public void willDismissAd(string requestCode)
    {
        Load();
    }

    public void willLeaveApp(string requestCode)
    {
    }

    public void willPresentAd(string requestCode)
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // The plugin stays null when Start returned early, so pause and resume are not forwarded
        // in that case.
        if (vmaxPluginInterstitial == null) return;

        if (pauseStatus) vmaxPluginInterstitial.onPause();
        else vmaxPluginInterstitial.onResume();
    }

    void OnApplicationQuit()
    {
        if (vmaxPluginInterstitial == null) return;

        vmaxPluginInterstitial.onDestroy();
    }


}
