// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the share-link call prints what would be shared.
using System;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInit)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: initialised");
            if (onInit != null) onInit();
        }

        /// <summary>Prints the link that would be shared.</summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null)
        {
            Console.WriteLine("Facebook: share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"" + (photoURL != null ? " photo " + photoURL : ""));
        }
    }
}
