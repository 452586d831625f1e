/*
 * Holds a list of named links, each with an Android and an iOS address, in an asset loaded by name
 * through Ultility.LoadScriptableObject the first time Init is read, then cached in a static
 * field. LinkItem.Link chooses the address that matches the running platform. The constructor
 * seeds two default entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Ultimate
{
    [System.Serializable]
    public class LinkItem
    {
        public bool edit = false;
        public string linkName;
        public string android;
        public string ios;
        public string Link
        {
            get
            {
                // On any platform other than Android or the iPhone player, including the editor,
                // Link returns an empty string.
                string link = string.Empty;
                if (Application.platform == RuntimePlatform.Android)
                {
                    link = android;
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    link = ios;
                }
                return link;
            }
        }
    }

    [System.Serializable]
    public class LinkScriptable : ScriptableObject
    {
        static LinkScriptable linkScriptable;

        public List<LinkItem> LinkList = new List<LinkItem>();

        public LinkScriptable()
        {
            LinkList = new List<LinkItem>()
            {
                new LinkItem ()
                {
                    linkName = "Rate",
                    android = "https://play.google.com/store/apps/dev?id=0000000000000000000",
                    ios = "https://itunes.apple.com/us/developer/example-developer/id0000000000"
                },
                new LinkItem()
                {
                    linkName = "More Game",
                    android = "https://play.google.com/store/apps/dev?id=0000000000000000000",
                    ios = "https://itunes.apple.com/us/developer/example-developer/id0000000000"
                }
            };
        }
        public static LinkScriptable Init
        {
            get
            {
                // A null load result leaves the cache empty, so the next read tries to load again;
                // Unity's overloaded null check also treats a destroyed asset as null.
                if (linkScriptable == null)
                {
                    linkScriptable = Ultility.LoadScriptableObject<LinkScriptable>("LinkScriptable");
                }          
                return linkScriptable;
            }
        }
    }
}
