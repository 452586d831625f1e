/*
 * Turns particle collisions into flying coins: for each collision callback, one coin prefab is
 * spawned from the pool at the first contact point and given the stored amount and target GUI
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CoinBehaviours : MonoBehaviour
{
    public GameObject prefabCoin;
    public TypeGUI typeGUI;

    private ParticleSystem particleSys;
    private List<ParticleCollisionEvent> collisionEvents;
    private int coinNumber;

    void OnEnable()
    {
        particleSys = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    /// <summary>
    /// Call before collisions occur; until then each spawned coin carries 0.
    /// </summary>
    public void InitialCoin(int coinNumber)
    {
        this.coinNumber = coinNumber;
    }

    void OnParticleCollision(GameObject other)
    {
        int numCollisionEvents = ParticlePhysicsExtensions.GetCollisionEvents(particleSys, other, collisionEvents);
        if (numCollisionEvents > 0)
        {
            GameObject coin = SmartPool.Spawn(prefabCoin, collisionEvents[0].intersection, prefabCoin.transform.rotation);
            CoinFly coinFly = coin.GetComponent<CoinFly>();
            coinFly.Initial(coinNumber, typeGUI);
        }
    }
}
