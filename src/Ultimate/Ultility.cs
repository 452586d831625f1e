/*
 * Holds Resources path constants and a generic loader that returns the named Resources asset as T.
 * The loader returns null when the asset is missing or is not a T.
 */
using UnityEngine;

namespace Ultimate
{
    public class Ultility
    {
        public const string UltimateSettingsPath = "UltimateGame/Resources";
        const string UltimateSettingsAssetExtension = ".asset";

        public static T LoadScriptableObject<T>(string assetName) where T : ScriptableObject, new()
        {
            return Resources.Load(assetName) as T;
        }
    }
}
