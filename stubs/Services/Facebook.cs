// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the share-link call prints what would be shared.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    /// <summary>Result of a share: never cancelled, no error.</summary>
    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return null; } }
            public string PostId { get; set; }
        }

        static int posts;

        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInit)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook: initialised");
            if (onInit != null) onInit();
        }

        /// <summary>Prints the link that would be shared and reports success.</summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("Facebook: share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"" + (photoURL != null ? " photo " + photoURL : ""));
            if (callback != null) callback(new ShareResult { PostId = "local_post_" + ++posts });
        }
    }
}
