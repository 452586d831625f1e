/*
 * Flies a pooled rocket straight to a target point, then plays an explosion sound and effect,
 * spawns an ExplosionBox carrying the rocket's damage and returns itself to the pool. Nothing
 * moves until IntialRocketTarget is called.
 */
using System.Collections;
using UnityEngine;

public class RocketAirCratf : MonoBehaviour
{
    public GameObject effectExplosion;
    public GameObject boxEplosion;

    public float speed = 12f;
    Transform cachedTranform;
    private Vector3 targetPosition;
    private int powerDamage;

    public void IntialRocketTarget(Vector3 targetPosition, int powerDamage)
    {
        this.powerDamage = powerDamage;
        this.targetPosition = targetPosition;
        cachedTranform = GetComponent<Transform>();
        StartCoroutine(RocketMoveToTarget());
    }

    IEnumerator RocketMoveToTarget()
    {

        // Angle between up and the vector from target to rocket, signed by the target's side: a
        // target directly below gives 0, one level to the right gives 90.
        float _angle = Vector3.Angle(cachedTranform.position - targetPosition, Vector3.up) * Mathf.Sign(targetPosition.x - cachedTranform.position.x);
        transform.eulerAngles = new Vector3(0, 0, _angle);
        // Arrives once within about 0.32 units (square distance 0.1) of the target.
        while (Vector3.SqrMagnitude(cachedTranform.position - targetPosition) > 0.1f)
        {
            cachedTranform.position = Vector3.MoveTowards(cachedTranform.position, targetPosition, Time.deltaTime * speed);
            yield return null;
        }

        AudioManager.Instance.GameplaySound.PlaySoundExplosion();
        GameObject _effectExplosion = SmartPool.Spawn(effectExplosion, targetPosition, effectExplosion.transform.rotation);
        _effectExplosion.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(targetPosition.y);

        ExplosionBox _box = SmartPool.Spawn(boxEplosion, targetPosition, Quaternion.identity).GetComponent<ExplosionBox>();
        // The box's trigger uses this value for each collider that enters it later.
        _box.Damage = powerDamage;
        SmartPool.Despawn(gameObject);
    }
}
