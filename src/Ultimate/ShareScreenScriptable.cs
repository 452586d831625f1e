/*
 * Stores a share title, defaulting to "Amazing Example", in an asset loaded the first time Init is
 * read and cached in a static field, which NativeScriptable reads through.
 */
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class ShareScreenScriptable : ScriptableObject
    {
        static ShareScreenScriptable shareScreenScriptable;
        public string title = "Amazing Example";

        public static ShareScreenScriptable Init
        {
            get
            {
                if (shareScreenScriptable == null)
                {
                    shareScreenScriptable = Ultility.LoadScriptableObject<ShareScreenScriptable>("ShareScreenScriptable");
                }
                return shareScreenScriptable;
            }
        }
    }
}
