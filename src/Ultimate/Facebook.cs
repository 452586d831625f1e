using System;

namespace Ultimate
{
    /// <summary>
    /// Shares the game's store page (LinkScriptable's "Rate" link) on Facebook.
    /// </summary>
    public class Facebook
    {
        static Facebook instance;

        public static Facebook Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Facebook();
                }
                return instance;
            }
        }

        /// <summary>
        /// Initialises the SDK first when needed.
        /// </summary>
        public void ShareLink()
        {
            if (global::Facebook.Unity.FB.IsInitialized)
            {
                Share();
            }
            else
            {
                global::Facebook.Unity.FB.Init(Share);
            }
        }

        void Share()
        {
            global::Facebook.Unity.FB.ShareLink(new Uri(LinkScriptable.Init.LinkList[0].Link));
        }
    }
}
