/*
 * Serves as a single entry point to the settings assets: it is loaded the first time Init is read
 * and then cached, and each property returns another asset's instance. Some properties go straight
 * to a top-level Init, while the ads, in-app, native and social groups are reached through an
 * intermediate asset. Reading UnityAdsScriptable, for example, first resolves AdsScriptable.Init
 * and then reads that asset's own UnityAdsScriptable property. No property keeps a reference of
 * its own, so every read goes back through these static accessors.
 */
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class UltimateScriptable: ScriptableObject
    {
        static UltimateScriptable ultimateScriptable;

        public static UltimateScriptable Init
        {
            get
            {
                if (ultimateScriptable == null)
                {
                    ultimateScriptable = Ultility.LoadScriptableObject<UltimateScriptable>("UltimateScriptable");
                }
                return ultimateScriptable;
            }
        }

        public FacebookScriptable FacebookScriptable
        {
            get
            {
                // FacebookScriptable.Init binds to the type's static member even though this
                // property has the same name, which C# allows when a member's name matches its
                // type.
                return FacebookScriptable.Init;
            }
        }

        public AdsScriptable AdsScriptable
        {
            get
            {
                return AdsScriptable.Init;
            }
        }

        public GoogleAdsScriptable GoogleAdsScriptable
        {
            get
            {
                // This goes through the AdsScriptable property above, so the ads asset is loaded
                // before its Google entry is read.
                return AdsScriptable.GoogleAdsScriptable;
            }
        }

        public UnityAdsScriptable UnityAdsScriptable
        {
            get
            {
                return AdsScriptable.UnityAdsScriptable;
            }
        }

        public CrossAdsScriptable CrossAdsScriptable
        {
            get
            {
                return AdsScriptable.CrossAdsScriptable;
            }
        }

        public InAppScriptable InAppScriptable
        {
            get
            {
                return InAppScriptable.Init;
            }
        }

        public IapConsumeScriptable IapConsumeScriptable
        {
            get
            {
                return InAppScriptable.IapConsumeScriptable;
            }
        }

        public IapNonConsumeScriptable IapNonConsumeScriptable
        {
            get
            {
                return InAppScriptable.IapNonConsumeScriptable;
            }
        }

        public SocialScriptable SocialScriptable
        {
            get
            {
                return SocialScriptable.Init;
            }
        }

        public NativeScriptable NativeScriptable
        {
            get
            {
                return NativeScriptable.Init;
            }
        }

        public ShareScreenScriptable ShareScreenScriptable
        {
            get
            {
                // This goes through NativeScriptable, whose own property calls
                // ShareScreenScriptable.Init, so both paths return the same cached asset.
                return NativeScriptable.ShareScreenScriptable;
            }
        }

        public LinkScriptable LinkScriptable
        {
            get
            {
                return NativeScriptable.LinkScriptable;
            }
        }

        public EventScriptable EventScriptable
        {
            get
            {
                return EventScriptable.Init;
            }
        }

        public ScreenShotScriptable ScreenShotScriptable
        {
            get
            {
                return ScreenShotScriptable.Init;
            }
        }

        public LeaderBoardScriptable LeadBoardScriptable
        {
            get
            {
                return SocialScriptable.LeadBoardScriptable;
            }
        }

        public AchievementScriptable AchievementScriptable
        {
            get
            {
                return SocialScriptable.AchievementScriptable;
            }
        }
    }
}
