/*
 * Runs an interstitial ad and a reward ad through two VMAXPlugin objects, caching each at Start
 * and showing one only when its state string reads "STATE_AD_READY". Each plugin gets a request
 * code (3 for interstitial, 10 for reward) and this GameObject's name as its callback handler. The
 * on* methods receive that request code as a string, and CheckRequest routes each call to the
 * interstitial or the reward branch. A dismissed ad is cached again at once, while an error starts
 * a coroutine that waits 30 seconds before caching again. ShowReward keeps the caller's action,
 * which runs when the reward ad ends. While the "removeads" PlayerPrefs key exists, the
 * interstitial is neither created nor shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdsVmax : MonoBehaviour
{
    private VMAXPlugin vmaxPluginInterstitial;     //For VMAX Plugin
    private VMAXPlugin vmaxPluginReward;

    /// <summary>
    /// Set by ShowReward and run from onAdEnd when request code 10 arrives.
    /// </summary>
    private Action Finish;

    /// <summary>
    /// Retry coroutines for after an error. LoadInterstitial and LoadReward build a fresh iterator
    /// on each call, because a finished iterator cannot be run again.
    /// </summary>
    private IEnumerator reLoadInterstitial;
    private IEnumerator reLoadReward;


    private const string adSpotIdInterstitial = "YOUR_INTERSTITIAL_AD_SPOT_ID";
    private const string adSpotIdReward = "YOUR_REWARD_AD_SPOT_ID";

    private static AdsVmax adsVmax;
    /// <summary>
    /// Same ready check that ShowReward makes before it shows the ad.
    /// </summary>
    public bool isReadyReward
    {
        get
        {
            return vmaxPluginReward.getAdState().Equals("STATE_AD_READY");
        }
    }
    /// <summary>
    /// Reuses any AdsVmax already in the scene. Otherwise it creates a GameObject named AdsVmax
    /// that survives scene loads, so callbacks addressed by that name still find it.
    /// </summary>
    public static AdsVmax instance
    {
        get
        {
            if (!adsVmax)
            {
                adsVmax = FindObjectOfType(typeof(AdsVmax)) as AdsVmax;
                if (!adsVmax)
                {
                    var obj = new GameObject();
                    obj.name = "AdsVmax";
                    obj.AddComponent<AdsVmax>();

                    adsVmax = obj.GetComponent<AdsVmax>();

                    DontDestroyOnLoad(obj);
                }
            }
            return adsVmax;
        }
    }


    private void InitializeVmaxAd(string adSpotId, int type)
    {
        vmaxPluginInterstitial.setAdSpotId(adSpotId);
        vmaxPluginInterstitial.setUxType(type);
    }
    // Start is called before the first frame update
    void Start()
    {
        InitInterstitial();
        InitReward();
    }
    private void InitInterstitial()
    {
        // When the key exists, vmaxPluginInterstitial stays null.
        if (!PlayerPrefs.HasKey("removeads"))
        {
            vmaxPluginInterstitial = new VMAXPlugin(adSpotIdInterstitial, VMAXPlugin.UX_INTERSTITIAL);

            vmaxPluginInterstitial.setAppOrientation(VMAXPlugin.ORIENTATION_AUTO);

            // CheckRequest reads this code back from callbacks to tell the two ads apart.
            vmaxPluginInterstitial.setRequestCode(3);

            vmaxPluginInterstitial.setAdListener();
            vmaxPluginInterstitial.setCallbackHandlerName(gameObject.name);

            LoadInterstitial();
        }
    }
    private void InitReward()
    {
        // The reward ad also uses the interstitial UX type, so only its request code 10 sets it
        // apart.
        vmaxPluginReward = new VMAXPlugin(adSpotIdReward, VMAXPlugin.UX_INTERSTITIAL);

        vmaxPluginReward.setAppOrientation(VMAXPlugin.ORIENTATION_AUTO);

        vmaxPluginReward.setRequestCode(10);

        vmaxPluginReward.setAdListener();
        vmaxPluginReward.setCallbackHandlerName(gameObject.name);

        LoadReward();
    }
    #region@ Load Ads

    public void LoadInterstitial()
    {
        vmaxPluginInterstitial.cacheAd();

        // Only prepared here; it runs just if onAdError starts it.
        reLoadInterstitial = ReLoadInterstitial();
    }
    public void LoadReward()
    {
        vmaxPluginReward.cacheAd();

        reLoadReward = ReLoadReward();
    }
    #endregion
    public void ShowInterstitial()
    {
        // With remove-ads set, InitInterstitial made no interstitial plugin.
        if (PlayerPrefs.HasKey("removeads")) return;

        if (vmaxPluginInterstitial.getAdState().Equals("STATE_AD_READY"))
        {
            vmaxPluginInterstitial.showAd();
        }

    }
    public void ShowReward(Action finish)
    {
        // If the ad is not ready, the action is not stored and is never called.
        if (vmaxPluginReward.getAdState().Equals("STATE_AD_READY"))
        {
            Finish = finish;
            vmaxPluginReward.showAd();
        }
    }
    #region@ Re Load ADS
    private IEnumerator ReLoadInterstitial()
    {
        yield return new WaitForSeconds(30);

        LoadInterstitial();
    }
    private IEnumerator ReLoadReward()
    {
        yield return new WaitForSeconds(30);

        LoadReward();
    }

    public Text bug;
    private static Action ux;
    #endregion
    #region @ Vmax action

    #region@ InterstitialAds
    public void onAdError(String requestCode)
    {
        CheckRequest(requestCode, () =>
        {
            Debu("onAdErrorI");
            StartCoroutine(reLoadInterstitial);
        }, () =>
        {
            Debu("onAdErrorR");
            StartCoroutine(reLoadReward);
        });
    }
    public void onAdReady(String requestCode)
    {
        CheckRequest(requestCode, () =>
        {
            Debu("onAdReadyI");
        }, () =>
        {
            Debu("onAdReadyR");
        });
    }
    public void onAdInteracted(String requestCode)
    {

    }

    public void onAdEnd(String requestCode)
    {
        CheckRequest(requestCode, () =>
        {
        }, () =>
        {
            Debu("onAdEndR");
            if (Finish != null)
                Finish();
        });
    }

    public void onAdExpand(String requestCode)
    {

    }

    public void onAdCollapsed(String requestCode)
    {

    }

    public void onAdDismissed(String requestCode)
    {
        // Caches the next ad as soon as the current one is dismissed.
        CheckRequest(requestCode, () =>
        {
            LoadInterstitial();
            Debu("onAdDismissedI");
        }, () =>
        {
            LoadReward();
            Debu("onAdDismissedR");
        });
    }

    public void onAdLeftApplication(String requestCode)
    {

    }

    public void onAdStarted(String requestCode)
    {

    }

    /// <summary>
    /// Routes on the text before the first '|'. For "10|x", strs[0] is "10", so reward runs. Null,
    /// empty or other codes run neither action.
    /// </summary>
    public void CheckRequest(string requestCode, Action interstitial, Action reward)
    {
        if (!string.IsNullOrEmpty(requestCode))
        {
            string[] strs = requestCode.Split('|');

            if ("3" == strs[0])
            {
                interstitial();
            }
            else if ("10" == strs[0])
            {
                reward();
            }
        }
    }
    #endregion
    public void Debu(string str)
    {
        Debug.Log(str);
    }
    #endregion
}
