/*
 * Loads map configs from Resources by index and frees the previous map's assets when a new map
 * takes over.
 */
using System;
using UnityEngine;

public class MapDataController : MonoBehaviour
{
    private MapConfig lastMap;
    public int numberMap;
    public bool isTestMap;

    /// <summary>
    /// resource Path folder
    /// </summary>
    private readonly string resourcePath = "Map/Map";

    public MapConfig LoadMap(int index)
    {
        // The index is zero-based, while file names are one-based and two digits wide: index 0
        // loads Map/Map01 and index 11 loads Map/Map12.
        return Resources.Load(resourcePath + (index + 1).ToString("00")) as MapConfig;
    }

    public void UnloadAsset(MapConfig currentMap)
    {
        // The first call only records the map. Later calls unload the previous map's zombie
        // assets, then clear unused resources and force a collection.
        if (lastMap != null)
        {
            lastMap.UnloadZombieAsset();
            lastMap = currentMap;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
        else
        {
            lastMap = currentMap;
        }
    }
}
