using System.Collections;
using UnityEngine;

/// <summary>
/// The air spawner (GameWaveController.airSpawner): takes a zombie spawned at the origin, lifts it
/// heightDrop above a random point of the ground box and lowers it there, carrying itself along;
/// the zombie cannot walk or be hit until it lands. Then the spawner returns to the pool.
/// </summary>
public class ZombieSpawnFromAir : MonoBehaviour
{
    public float heightDrop = 6f;
    public float speedDrop = 5f;

    public void InitialZombieForAir(Transform zombie)
    {
        GameWaveController wave = FindObjectOfType<GameWaveController>();
        Vector3 ground = new Vector3(Random.Range(wave.PosGroundBL.x, wave.PosGroundBR.x), Random.Range(wave.PosGroundBL.y, wave.PosGroundAL.y));
        StartCoroutine(CoroutineDrop(zombie, ground));
    }

    private IEnumerator CoroutineDrop(Transform zombie, Vector3 ground)
    {
        ZombieBehaviours behaviours = zombie.GetComponent<ZombieBehaviours>();
        Collider2D col = zombie.GetComponent<Collider2D>();
        behaviours.enabled = false;
        col.enabled = false;
        zombie.position = ground + Vector3.up * heightDrop;
        transform.position = zombie.position;
        while (zombie.position.y > ground.y)
        {
            // The drop waits while the player is dead, as the walkers do.
            if (!GameManager.Instance.isPlayerDie)
            {
                zombie.position = Vector3.MoveTowards(zombie.position, ground, speedDrop * Time.deltaTime);
                transform.position = zombie.position;
            }
            yield return null;
        }
        behaviours.enabled = true;
        col.enabled = true;
        SmartPool.Despawn(gameObject);
    }
}
