using UnityEngine;

namespace Dralaza
{
    /// <summary>
    /// Holds the game's singleton components on one GameObject kept across scene loads.
    /// </summary>
    public static class SingletonManager
    {
        private static GameObject holder;

        /// <summary>
        /// Adds T to the shared object, creating that object on first use, and returns it.
        /// </summary>
        public static T AddComponent<T>() where T : Component
        {
            if (holder == null)
            {
                holder = new GameObject("SingletonManager");
                Object.DontDestroyOnLoad(holder);
            }
            return holder.AddComponent<T>();
        }
    }
}
