/*
 * Wraps a Java reward-video plugin object and passes each setter to the Java method of the same
 * name through AndroidJavaObject.Call. Before custom data is passed across, it is flattened from a
 * string dictionary into a JSON object string. RewardVmax creates one to register its GameObject
 * as the callback handler.
 */
using UnityEngine;
using System.Collections.Generic;


public class RewardVideo : MonoBehaviour
{
    private AndroidJavaObject aObj;
    public RewardVideo(string walletElementName)
    {
        aObj = new AndroidJavaObject("com.vmax.unity.plugin.android.RewardVideoPlugin", new object[] { walletElementName });
    }

    public void setDelegate()
    {
        aObj.Call("setDelegate");
    }

    public void setCallbackHandlerName(string callbackHandlerName)
    {
        aObj.Call("setCallbackHandlerName", callbackHandlerName);
    }

    public void setPrePopupEnabled(bool enabled)
    {
        aObj.Call("setPrePopupEnabled", enabled);
    }

    public void setPostPopupEnabled(bool enabled)
    {
        aObj.Call("setPostPopupEnabled", enabled);
    }

    public void setNoFillPopupEnabled(bool enabled)
    {
        aObj.Call("setNoFillPopupEnabled", enabled);
    }

    public void setImpressionCapPopupEnabled(bool enabled)
    {
        aObj.Call("setImpressionCapPopupEnabled", enabled);
    }

    public void setAdInterruptedPopup(bool enabled)
    {
        aObj.Call("setAdInterruptedPopup", enabled);
    }

    public void setCustomData(Dictionary<string, string> dictionary)
    {
        string Json = FromDictionaryToJson(dictionary);
        Debug.Log("Json :" + Json);
        aObj.Call("setCustomData", Json);
    }

    /// <summary>
    /// Builds a flat JSON object of string values, with pairs in the dictionary's enumeration
    /// order; for example, keys a and b with values 1 and x"y give {"a":"1","b":"x\"y"}.
    /// </summary>
    private string FromDictionaryToJson(Dictionary<string,string> dictionary)
    {
        string result = "{";
        foreach (KeyValuePair<string, string> keyValue in dictionary)
        {
            // Backslashes and quotes are escaped so the JSON stays well formed.
            result += "\"" + keyValue.Key.Replace("\\", "\\\\").Replace("\"", "\\\"")
                + "\":\"" + keyValue.Value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",";
        }
        // Drops the comma after the last pair; with no pairs the string is just "{" and becomes
        // "{}".
        if (result.EndsWith(","))
            result = result.Substring(0, result.Length - 1);
        result += "}";

        return result;
    }
}
