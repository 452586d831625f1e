// Stand-in for the SmartPool object-pool utility: clones of a prefab are reused instead of made anew.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools clones per prefab. A clone is free when it is inactive; Spawn places it before activating
/// it, so OnEnable sees the new position and Awake has run when Spawn returns.
/// </summary>
public static class SmartPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> clones = Clones(prefab);
        GameObject go = null;
        for (int i = 0; i < clones.Count && go == null; i++)
        {
            GameObject c = clones[i];
            Transform parent = c.transform.parent;
            if (!c.activeSelf && (parent == null || parent.gameObject.activeInHierarchy)) go = c;
        }
        if (go == null)
        {
            go = Object.Instantiate(prefab, position, rotation);  // an active prefab wakes here, already placed
            clones.Add(go);
        }
        else
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
        }
        if (!go.activeSelf) go.SetActive(true);
        return go;
    }

    /// <summary>Deactivates the object, whether or not the pool made it.</summary>
    public static void Despawn(GameObject go)
    {
        go.SetActive(false);
    }

    /// <summary>Makes n inactive clones; they wake on their first Spawn.</summary>
    public static void Preload(GameObject prefab, int n)
    {
        List<GameObject> clones = Clones(prefab);
        bool active = prefab.activeSelf;
        prefab.SetActive(false);
        for (int i = 0; i < n; i++) clones.Add(Object.Instantiate(prefab));
        prefab.SetActive(active);
    }

    /// <summary>Destroys every clone of the prefab and forgets its pool.</summary>
    public static void DestroyPool(GameObject prefab)
    {
        if (prefab == null || !pools.TryGetValue(prefab, out List<GameObject> clones)) return;
        pools.Remove(prefab);
        foreach (GameObject c in clones)
            if (c != null) Object.Destroy(c);
    }

    /// <summary>The prefab's clones that still exist (a scene load destroys them).</summary>
    static List<GameObject> Clones(GameObject prefab)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> clones)) pools[prefab] = clones = new List<GameObject>();
        clones.RemoveAll(c => c == null);
        return clones;
    }
}
