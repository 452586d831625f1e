/*
 * Holds the showUnityAds flag in an asset loaded the first time Init is read and cached in a
 * static field. UltimateScriptable reaches it through AdsScriptable instead of through this Init.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ultimate
{
    [System.Serializable]
    public class UnityAdsScriptable : ScriptableObject
    {
        static UnityAdsScriptable unityAdsScriptable;
        public bool showUnityAds;

        public static UnityAdsScriptable Init
        {
            get
            {
                if (unityAdsScriptable == null)
                {
                    unityAdsScriptable = Ultility.LoadScriptableObject<UnityAdsScriptable>("UnityAdsScriptable");
                }
                return unityAdsScriptable;
            }
        }
    }
}
