/*
 * Declares platform services (ads, analytics, leaderboards, rating, sharing, coin purchases) as an
 * abstract singleton that persists across scenes, plus static wrappers that call the current
 * instance. Awake keeps the first instance and destroys later ones. Most wrappers do nothing, or
 * return false, when no instance exists, so callers need not check. GetIAPDataFromService calls
 * the instance directly, so it needs one.
 */
using Dralaza.NativePlugin;
using System;
using UnityEngine;

public abstract class ServiceManager : MonoBehaviour
{
    /// <summary>
    /// A subclass that defines its own Awake must call this one, or the instance is never
    /// registered.
    /// </summary>
    protected void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // Keeps the service alive across scene loads, so Instance stays set after the first scene.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The public setter lets any code replace or clear the instance.
    /// </summary>
    public static ServiceManager Instance { get; set; }

    public abstract bool CheckAdsVideoReally();
    public abstract void PostAnalysis(DataAnalysis data);
    public abstract void ShowRewardAds();
    public abstract void EndGame();
    public abstract void PostDataLeaderboard(RecordingData recordingData);
    public abstract void Rate();
    public abstract void ShowLeaderboard();
    public abstract void ConnectFacebook();
    public abstract void PurchaseCoin(int index , Action buySucceed);
    public abstract CoinIap GetIAPDataFromService(int index);
}

public static class ServiceManagerExtension
{
    public static bool CheckAdsVideoReally()
    {
        // Unity's bool conversion also treats a destroyed instance as absent.
        if (ServiceManager.Instance)
        {
            return ServiceManager.Instance.CheckAdsVideoReally();
        }
        return false;
    }

    public static void EndGame()
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.EndGame();
        }
    }

    /// <summary>
    /// Extension method, so AnalysisCollection can write data.PostAnalysis().
    /// </summary>
    public static void PostAnalysis(this DataAnalysis data)
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.PostAnalysis(data);
        }
    }

    public static void PostDataLeaderboard(RecordingData recordingData)
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.PostDataLeaderboard(recordingData);
        }
    }

    public static void ShowRewardAds()
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.ShowRewardAds();
        }
    }

    public static void Rate()
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.Rate();
        }
    }

    public static void ShowLeaderBoard()
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.ShowLeaderboard();
        }
    }

    public static void ConnectFacebook()
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.ConnectFacebook();
        }
    }

    public static void PurchaseCoin(int index, Action buySucceed)
    {
        if (ServiceManager.Instance)
        {
            ServiceManager.Instance.PurchaseCoin(index,buySucceed);
        }
    }

    public static CoinIap GetIAPDataFromService(int index)
    {
        return ServiceManager.Instance.GetIAPDataFromService(index);
    }
}
