/*
 * Wraps a Java offerwall plugin object created for a wallet element name.
 */
using UnityEngine;

public class Offerwall : MonoBehaviour
{
    private AndroidJavaObject aObj;

    public Offerwall(string walletElementName)
    {
        aObj = new AndroidJavaObject("com.vmax.unity.plugin.android.OfferwallPlugin", new object[] { walletElementName });
    }
}
