/*
 * Defines a ScriptableObject asset, created from the Map/mapConfig menu, that lists per-turn enemy
 * spawn settings and boss prefabs. UnloadZombieAsset walks every enemy prefab in every turn and
 * calls SmartPool.DestroyPool on each one.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MapConfig",  menuName = "Map/mapConfig", order = 1)]
[System.Serializable]
public class MapConfig : ScriptableObject
{
    [System.Serializable]
    public struct EnemyElement
    {
        public GameObject prefabEnemy;
        /// <summary>
        /// Limits the inspector slider for this integer to the range 0 to 10.
        /// </summary>
        [Range(0f, 10f)]
        public int priority;
        public EnemyElement(GameObject _prefab, int _priority)
        {
            prefabEnemy = _prefab;
            priority = _priority;
        }
    }

    [System.Serializable]
    public struct TurnConfig
    {
        public List<EnemyElement> zombieList;
        public float timeSpawn;
        public float probabilitySpawnOnAir;
        public float probabilityBoostZombie;

        public TurnConfig(List<EnemyElement> _list, float _timeSpawn , float probabilitySpawnOnAir , float probabilityBoostZombie)
        {
            zombieList = _list;
            timeSpawn = _timeSpawn;
            this.probabilitySpawnOnAir = probabilitySpawnOnAir;
            this.probabilityBoostZombie = probabilityBoostZombie;
        }
    }
    public List<TurnConfig> turnConfigs;

    public List<GameObject> bossPrefabs;


    public void UnloadZombieAsset()
    {
        // A prefab listed in several turns is passed to DestroyPool once for each listing.
        for (int i = 0; i < turnConfigs.Count; i++)
        {
            for (int j = 0; j < turnConfigs[i].zombieList.Count; j++)
            {
                SmartPool.DestroyPool(turnConfigs[i].zombieList[j].prefabEnemy);
            }
        }
    }
}
