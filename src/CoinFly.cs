/*
 * Moves a pooled coin or item toward the world position of a matching GUI marker. On arrival it
 * posts its event with the carried value, plays a coin or item sound, spawns a hit effect and
 * returns itself to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoinFly : MonoBehaviour
{
    public GameObject hitEffect;
    public EventID eventID;

    public float speed = 10f;
    private int bonusValue;

    private TypeGUI targetGUI;
    private Vector3 targetPosition;

    /// <summary>
    /// Takes the first ConvertCanvasToWorldSpace whose typeGui matches; with no match,
    /// targetPosition keeps its previous value.
    /// </summary>
    public void Initial(int coinNumber, TypeGUI typeGUI)
    {
        this.bonusValue = coinNumber;

        var allTargetGui = UnityEngine.Object.FindObjectsOfType<ConvertCanvasToWorldSpace>();
        for (int i = 0; i < allTargetGui.Length; i++)
        {
            if (allTargetGui[i].typeGui == typeGUI)
            {
                targetPosition = allTargetGui[i].WorldPosition;
                break;
            }
        }

        StartCoroutine(CoroutineMoveProcess());
    }

    private IEnumerator CoroutineMoveProcess()
    {

        // Stops once within about 0.45 units of the target (square distance 0.2).
        while (Vector3.SqrMagnitude(targetPosition - transform.position) > 0.2f)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
            yield return null;
        }
        this.PostEvent(eventID, bonusValue);
        if (eventID == EventID.COIN_ADD){
            AudioManager.Instance.GameplaySound.PlaySoundCoinHitUI();
        }
        else {
            AudioManager.Instance.GameplaySound.PlaySoundItemHitUI();
        }
        SmartPool.Spawn(hitEffect, targetPosition, Quaternion.identity);
        SmartPool.Despawn(gameObject);
    }
}
