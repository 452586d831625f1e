using Dralaza.NativePlugin;
using System;
using Ultimate;
using UnityEngine;

public class ServiceUltimate : ServiceManager
{
    private static GoogleAnalyticsV4 googleAnalytics;
    public static GoogleAnalyticsV4 GoogleAnalytics
    {
        get
        {
#if UNITY_ANDROID || UNITY_IOS
            if(googleAnalytics == null)
            {
                googleAnalytics = FindObjectOfType(typeof(GoogleAnalyticsV4)) as GoogleAnalyticsV4;
                if (!googleAnalytics)
                {
                    var go = new GameObject();
                    go.name = "GoogleAnalyticsV4";
                    go.AddComponent<GoogleAnalyticsV4>();
                    googleAnalytics = go.GetComponent<GoogleAnalyticsV4>();
                    DontDestroyOnLoad(go);
                }
            }
#endif
            return googleAnalytics;
        }
    }

    public override void PurchaseCoin(int index, Action buySucceed)
    {
        PurchaseConsume purchase = new PurchaseConsume(index);
        purchase.Buy(buySucceed);
        Debug.Log("Buy Purchase");
    }

    public override CoinIap GetIAPDataFromService(int index)
    {
        return new CoinIap((int)IapConsumeScriptable.Init.IapConsumeList[index].coin, IapConsumeScriptable.Init.IapConsumeList[index].price);
    }

    public override bool CheckAdsVideoReally()
    {
        return RewardVmax.instance.isReady;
    }
    public override void PostAnalysis(DataAnalysis data)
    {
#if UNITY_ANDROID || UNITY_IOS
        GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(data.catetory).SetEventAction(data.action).SetEventValue(data.value));
#endif
    }

    public override void ShowRewardAds()
    {
        RewardVmax.instance.Show();
    }

    public override void EndGame()
    {
        InterstitialVmax.instance.Show();
    }

    public override void PostDataLeaderboard(RecordingData recordingData)
    {
        Leaderboards levelLeaderboard = new Leaderboards(0);
        Leaderboards killLeaderboard = new Leaderboards(1);

        levelLeaderboard.ReportScore(recordingData.exp);
        killLeaderboard.ReportScore(recordingData.numberKill);
    }

    public override void Rate()
    {
        LinkGame linkGame = new LinkGame(0);
        linkGame.OpenLink();
    }

    public override void ShowLeaderboard()
    {
        GameSocial.Instance.ShowLeaderboard();
    }

    public override void ConnectFacebook()
    {
        Ultimate.Facebook.Instance.ShareLink();
    }
}
