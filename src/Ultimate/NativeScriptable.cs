/*
 * Holds the showNative flag in an asset that is loaded the first time Init is read and then cached
 * in a static field. Its two properties forward to the share-screen and link assets' own Init
 * accessors, so reading them loads those assets on demand.
 */
using UnityEngine;

namespace Ultimate
{
    [System.Serializable]
    public class NativeScriptable : ScriptableObject
    {
        static NativeScriptable nativeScriptable;
        public bool showNative;

        public ShareScreenScriptable ShareScreenScriptable
        {
            get
            {
                return ShareScreenScriptable.Init;
            }
        }

        public LinkScriptable LinkScriptable
        {
            get
            {
                return Ultimate.LinkScriptable.Init;
            }
        }

        public static NativeScriptable Init
        {
            get
            {
                if (nativeScriptable == null)
                {
                    nativeScriptable = Ultility.LoadScriptableObject<NativeScriptable>("NativeScriptable");
                }
                return nativeScriptable;
            }
        }
        
    }
}
