using UnityEngine;

public class Fx_ZombieBoost : MonoBehaviour
{
    public GameObject fxDestroy;

    public float offsetY = 0.5f;

    /// <summary>
    /// flag when despawn blood.
    /// In despawn this pool and SmartPool call OnDisable so we  cal skip disable call when we use SmartPool.
    /// </summary>
    private bool isReset = false;


    /// <summary>
    /// Any disable, including a pool despawn, spawns fxDestroy offsetY above this object and sorted
    /// by its own y. fxDestroy must carry FXSortingLayerBaseOnYAxis.
    /// </summary>
    private void OnDisable()
    {
        GameObject effect = SmartPool.Spawn(fxDestroy, new Vector3(transform.position.x, transform.position.y + offsetY), fxDestroy.transform.rotation);
        effect.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(transform.position.y);
    }
}
