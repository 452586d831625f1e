/*
 * Wires the ad placements in AdsScriptable.Init's AdsList to game events and exposes static entry
 * points for each ad type. On Start, Init preloads a banner, an interstitial or cross ads only
 * when some item of that type exists. It then wraps each item in an EventAds that subscribes to
 * the item's eventShow through EventManager. When that event fires, EventAds rolls a number from 0
 * to 100 and, if the roll is below the item's random value, calls showAds at the index given by
 * typeAds. A "removeads" PlayerPrefs key, set by RemoveAds, suppresses banners, interstitials and
 * both Unity video calls.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Dralaza;

namespace Ultimate
{
	[System.Serializable]
	public class EventAds
	{
		AdsItem ads;

		public EventAds (AdsItem ad) {
			ads = ad;
			EventManager.StartListening (ads.eventShow, ShowAds);
		}

		void ShowAds()
		{
			// Example: with random set to 30, a roll of 12.5 shows the ad and a roll of 47 skips
			// it, so the ad appears on about 30% of events. A value of 0 or less never shows it.
			if (Random.Range (0f, 100f) < ads.random) {
                AdsController.showAds [(int)ads.typeAds] ();
			}
		}
	}

	public class AdsController : MonoBehaviour
	{
		const string REMOVEADS ="removeads";

        //Xác định sự kiện bắt gọi quảng cáo
        //Dựa vào random và event để show quảng cáo
		List<EventAds> Ads;

		AdsScriptable  AdsScriptable{
			get{ return AdsScriptable.Init;}
		}

		void Start () {
			Init ();
		}

		void Init()
		{
			Ads = new List<EventAds> ();
			
            if(AdsScriptable.AdsList.Exists(x => x.typeAds == TypeAds.ShowBanner))
                GoogleAds.Instance.RequestBanner();

            if(AdsScriptable.AdsList.Exists(x => x.typeAds == TypeAds.ShowFullBanner))
                GoogleAds.Instance.RequestInterstitial();
            
            if(AdsScriptable.AdsList.Exists(x => x.typeAds == TypeAds.ShowCrossAds))
                CrossAds.Instance.LoadAds();

            foreach (AdsItem item in AdsScriptable.AdsList) {
                Ads.Add (new EventAds (item));
            }
		}

		/// <summary>
		/// Only the presence of the key counts; the stored "yes" is never read back.
		/// </summary>
		static bool removeAds {
			get {
                return PlayerPrefs.HasKey (REMOVEADS);
			}

			set {
				if (value)
                    PlayerPrefs.SetString (REMOVEADS, "yes");
				else if (removeAds) {
                    PlayerPrefs.DeleteKey (REMOVEADS);
				}
			}
		}

		public static void RemoveAds () {
			removeAds = true;
		}
        
        public static void ShowBanner()
        {
            if(!removeAds){
                GoogleAds.Instance.ShowBanner();
            }
        }

        public static void HideBanner()
        {
            GoogleAds.Instance.HideBanner();
        }
        
        public static void ShowFullBanner ()
		{
            if(!removeAds){
                GoogleAds.Instance.ShowInterstitial();
            }
        }

        public static void UnityVideo(){
            if(!removeAds){
                UnityAds.Instance.ShowAd();
            }
        }

        public static void UnityRewadVideo(){
            if(!removeAds){
                UnityAds.Instance.ShowRewardedAd();
            }
        }

        public static bool isReadyReward
        {
            get{
                return UnityAds.Instance.IsReady();
            }
        }

        // Sự kiện video vừa xem xong
        public static UnityEvent FinishReward
        {
            get{
                return UnityAds.Instance.Finish;
            }
        }

        /// <summary>
        /// Unlike UnityRewadVideo, this call does not check removeAds.
        /// </summary>
        public static void ShowRewadVideo()
        {
		    UnityAds.Instance.ShowRewardedAd();
        }
        
        public static void ShowCrossAds()
        {
            CrossAds.Instance.ShowAds();
        }

		/// <summary>
		/// The order of this array must match the numeric values of TypeAds, because EventAds casts
		/// typeAds to int to index it.
		/// </summary>
		public static ShowAds[] showAds = new ShowAds[6]{ShowBanner,HideBanner,ShowFullBanner,UnityVideo,UnityRewadVideo,ShowCrossAds};

	}
}
