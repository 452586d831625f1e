using UnityEngine;

/// <summary>
/// On a zombie whose strike lands when its animator enters the attack state (SMBZombieRotate)
/// rather than when ZombieBehaviours triggers "Attack".
/// </summary>
public class RotateZombie : MonoBehaviour
{
    public void CallStartAttack()
    {
        GetComponent<ZombieBehaviours>().HitPlayer();
    }
}
