/*
 * Manages a rewarded video ad through VMAXPlugin as a lazily created singleton, together with the
 * wallet element and RewardVideo plugin objects tied to one wallet element name. When the network
 * is reachable, Start registers this object's name as the callback handler on all three and calls
 * Load. Load clears isReady, requests a cache and starts a 30-second retry that repeats until
 * adViewDidCacheAd arrives with request code "3"; a failed cache reloads at once. Finish and
 * FalseVideo are raised when the reward video completes or fails to play, and each is followed by
 * a reload one second later.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RewardVmax : MonoBehaviour
{

	private VMAXPlugin vmaxPlugin;
	private WalletElement walletElement1;
	/// <summary>
	/// This one name links the wallet element, the RewardVideo object and initRewardedVideo in
	/// Start.
	/// </summary>
	string walletElementName = "Gold Coins";
	
	[HideInInspector]
	public UnityEvent Finish;
	[HideInInspector]
	public UnityEvent FalseVideo;

    public bool isReady;

    IEnumerator reLoad;

    private static RewardVmax rewardVmax;

    /// <summary>
    /// Returns the RewardVmax found in the scene, or else creates a persistent object named "Ads"
    /// carrying one; the result is cached in rewardVmax.
    /// </summary>
    public static RewardVmax instance
    {
        get
        {
            if (!rewardVmax)
            {
                rewardVmax = FindObjectOfType(typeof(RewardVmax)) as RewardVmax;

                if (!rewardVmax)
                {
                    var obj = new GameObject();
                    obj.name = "Ads";
                    obj.AddComponent<RewardVmax>();

                    rewardVmax = obj.GetComponent<RewardVmax>();
                    DontDestroyOnLoad(obj);
                }
            }

            return rewardVmax;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) return;

        walletElement1 = new WalletElement(walletElementName);
        walletElement1.setCallbackHandlerName(gameObject.name);
        walletElement1.setWalletListener();
        walletElement1.setCurrencyIcon("coin");


        RewardVideo rewardVideo = new RewardVideo(walletElementName);
        rewardVideo.setDelegate();
        rewardVideo.setCallbackHandlerName(gameObject.name);

        vmaxPlugin = new VMAXPlugin("YOUR_REWARDED_ADSPOT_ID", VMAXPlugin.UX_INTERSTITIAL,false);
        vmaxPlugin.setAppOrientation(VMAXPlugin.ORIENTATION_AUTO);
        vmaxPlugin.setCallbackHandlerName(gameObject.name);
        // Request code 3 comes back as the string "3" and is matched in adViewDidCacheAd.
        vmaxPlugin.setRequestCode(3);
        vmaxPlugin.setAdListener();
        vmaxPlugin.initRewardedVideo(walletElementName);

        Load();
    }

    public void Load()
    {
        isReady = false;
		vmaxPlugin.cacheAd();
        Debu("Load");
        // One retry at a time: a Load before the cache callback replaces the pending retry.
        if (reLoad != null) StopCoroutine(reLoad);
        reLoad = ReLoad();
        StartCoroutine(reLoad);
    }

    public void Show()
    {
        // Plays without checking isReady, so callers that need a cached ad read the public isReady
        // first.
        vmaxPlugin.showAd();
        Debu("Show");
    }

    IEnumerator ReLoad()
    {
        yield return new WaitForSeconds(30);
        Load();
    }

    public void didFailedToLoadAd(string requestCode)
    {
        Debu("didFailedToLoadAd");
    }

    public void adViewDidCacheAd(string requestCode)
    {
        if (requestCode.Equals("3"))
        {
            isReady = true;
            StopCoroutine(reLoad);
        }
        Debu("adViewDidCacheAd");
    }

    public void adViewDidLoadAd(string requestCode)
    {
        Debu("adViewDidLoadAd");
    }

    public void didFailedToCacheAd(string requestCode)
    {
        // Unlike adViewDidCacheAd, this handler checks no request code, so every cache failure
        // routed to this object triggers a reload.
        isReady = false;
        Debu("didFailedToCacheAd");
        // A failed cache starts a fresh Load right away, which replaces the 30-second retry.
        Load();
    }

    public void onVideoCompleted(string requestCode)
    {
        Debu("onVideoCompleted");
    }

    public void didInteractWithAd(string requestCode)
    {
        Debu("didInteractWithAd");
    }

    public void willDismissAd(string requestCode)
    {
        Debu("willDismissAd");
    }

    public void willLeaveApp(string requestCode)
    {
        Debu("willLeaveApp");
    }

    public void willPresentAd(string requestCode)
    {
        Debu("willPresentAd");
    }

    public void onUpdateVirtualCurrency(string virtualCurrency)
    {
        Debu("onUpdateVirtualCurrency");
    }

    public void onUpdateFailedVirtualCurrency(string failedmsg)
    {
        Debu("onUpdateFailedVirtualCurrency");
    }

    public void onRewardVideoPlaybackError(string error)
    {
        // The delayed Load, which Invoke finds by name one second later, is scheduled only inside
        // this non-null check.
        if (FalseVideo != null)
        {
            FalseVideo.Invoke();
            Invoke("Load", 1);
        }
        Debu("onRewardVideoPlaybackError");
    }

    public void onRewardVideoInterrupted(string message)
    {
        Debu("onRewardVideoInterrupted");
    }

    public void onRewardVideoCompleted(string reward)
    {
        // Finish listeners run first, and the reload is then scheduled one second later.
        if (Finish != null)
        {
            Finish.Invoke();
            Invoke("Load", 1);
        }
        Debu("onRewardVideoCompleted");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // vmaxPlugin is null when Start returned because the network was unreachable.
        if (vmaxPlugin == null) return;

        if (pauseStatus) vmaxPlugin.onPause();
        else vmaxPlugin.onResume();
    }

    void OnApplicationQuit()
    {
        if (vmaxPlugin == null) return;

        vmaxPlugin.onDestroy();
    }

    void Debu(string str)
    {
    }
}
