// Stand-in for Unity's Java bridge (AndroidJavaObject): there is no Java side, so nothing reaches a device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            Console.WriteLine("Java bridge: " + className + " (no device)");
        }

        /// <summary>Does nothing: there is no Java object to call.</summary>
        public void Call(string methodName, params object[] args) { }
    }
}
