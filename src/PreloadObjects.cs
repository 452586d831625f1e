/*
 * On Awake, asks SmartPool to preload numberPreload instances of each prefab in arrayObjectPreload
 * before play needs them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PreloadObjects : MonoBehaviour
{
    public List<GameObject> arrayObjectPreload;

    public int numberPreload = 6;

    public string path = "/StaticAssets/Prefabs/Zombies/Map01/";

    private void Awake()
    {
        foreach (var item in arrayObjectPreload)
        {
            SmartPool.Preload(item, numberPreload);
        }
    }
}
