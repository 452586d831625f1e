using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy: walks to the player at its speed, strikes him every timeBetweenAttack while within
/// rangeAttack, takes hits net of armor through the HealthController beside it and, on death, posts
/// ZOMBIE_DEAD once and plays its "Dead" state (SMBZombieDead and SMBDeactive park and despawn it).
/// PUSH_BACK knocks it away from the player; ACTIVE_SUN kills it when it is tagged Underground.
/// </summary>
public class ZombieBehaviours : MonoBehaviour, ITakeDamageZombie
{
    /// <summary>The kind's stats asset, held by the prefab.</summary>
    public ZombieData baseZombieData;

    /// <summary>Reach along x; it stops walking there and strikes.</summary>
    public float rangeAttack = 1f;

    /// <summary>Seconds between strikes.</summary>
    public float timeBetweenAttack = 1.5f;

    /// <summary>What its strikes do to the player besides damage (Stun, Posion).</summary>
    public TypeDamageZombie typeDamage;

    public GameObject effectDeadHead;
    public GameObject effectDeadNoHead;

    /// <summary>Percent of base health and damage added per level: 10 levels double them.</summary>
    private readonly float bonusPerLevel = 10f;
    /// <summary>A boosted zombie's health, damage and armor are multiplied by this.</summary>
    private readonly float boostPower = 1.5f;
    private readonly float timeStun = 1.5f;
    private readonly float timePush = 0.3f;
    /// <summary>Fire burns 3 more times, 0.5 s apart, each for a fifth of the hit.</summary>
    private readonly int burnTicks = 3;
    private readonly float timeBurnTick = 0.5f;

    private ZombieData currentData;
    private HealthController health;
    private Collider2D col;
    private Animator anim;
    private GameObject fxBoost;
    private bool hitOnAnimation;
    private Transform player;
    private ITakeDamageCharacter playerDamage;
    private IEnumerator ienumPushBack;

    private int level;
    private bool isBoost;
    private bool isDead;
    private bool isPushing;
    private float nextAttackTime;
    private float stunEndTime;

    System.Action<Component, object> OnReceiveEventPushBackRef;
    System.Action<Component, object> OnReceiveEventSunRef;

    /// <summary>
    /// This zombie's stats for its level and boost once InitialZombie has run; on a prefab, the
    /// base asset itself.
    /// </summary>
    public ZombieData zombieData { get { return currentData != null ? currentData : baseZombieData; } }

    private Transform Player
    {
        get
        {
            if (player == null)
            {
                player = GameManager.Instance.Player.transform;
                playerDamage = player.GetComponent<ITakeDamageCharacter>();
            }
            return player;
        }
    }

    private void Awake()
    {
        currentData = Instantiate(baseZombieData);
        health = GetComponent<HealthController>();
        col = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        fxBoost = transform.Find("Fx_ZombieBoost").gameObject;
        // A RotateZombie lands the strike from its animator state instead of at the trigger.
        hitOnAnimation = GetComponent<RotateZombie>() != null;
        health.OnStateDead += OnDead;
        OnReceiveEventPushBackRef = (Component sender, object param) => { PushBack(); };
        OnReceiveEventSunRef = (Component sender, object param) => { SunBurn(); };
    }

    private void OnEnable()
    {
        this.RegisterListener(EventID.PUSH_BACK, OnReceiveEventPushBackRef);
        this.RegisterListener(EventID.ACTIVE_SUN, OnReceiveEventSunRef);
    }

    private void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.PUSH_BACK, OnReceiveEventPushBackRef);
        EventGameHandleExtension.UnRegistListener(EventID.ACTIVE_SUN, OnReceiveEventSunRef);
    }

    /// <summary>
    /// Called after every spawn. level is the current turn; health and damage grow with it, and a
    /// boost shows the Fx_ZombieBoost child and strengthens the zombie further.
    /// </summary>
    public void InitialZombie(int level, bool isBoost = false)
    {
        this.level = level;
        this.isBoost = isBoost;
        isDead = false;
        isPushing = false;
        nextAttackTime = 0;
        stunEndTime = 0;
        float power = (1f + level * bonusPerLevel / 100f) * (isBoost ? boostPower : 1f);
        currentData.health = Mathf.RoundToInt(baseZombieData.health * power);
        currentData.damage = Mathf.RoundToInt(baseZombieData.damage * power);
        currentData.armor = baseZombieData.armor * (isBoost ? boostPower : 1f);
        health.MaxHealth = currentData.health;
        health.ResetHealth();
        col.enabled = true;
        fxBoost.SetActive(isBoost);
    }

    /// <summary>
    /// Armor is taken off each hit (IgnoreDefense skips it) and every hit deals at least 1. Fire
    /// also burns for a while; Stun stops the zombie for timeStun.
    /// </summary>
    public void GetHurt(int damage, Vector3 postionGetDamage, TypeDamagePlayer typeDamage = TypeDamagePlayer.Normal)
    {
        if (isDead)
            return;
        if (typeDamage != TypeDamagePlayer.IgnoreDefense)
        {
            damage = Mathf.Max(1, damage - Mathf.RoundToInt(zombieData.armor));
        }
        switch (typeDamage)
        {
            case TypeDamagePlayer.Fire:
                StartCoroutine(CoroutineBurn(Mathf.Max(1, damage / 5)));
                break;
            case TypeDamagePlayer.Stun:
                stunEndTime = Time.time + timeStun;
                break;
        }
        health.CurrentHealth -= damage;
        if (!isDead)
        {
            anim.SetTrigger("Hurt");
        }
        this.PostEvent(EventID.ZOMBIE_GETHURT, damage);
    }

    /// <summary>
    /// Called by SMBZombieDead when the Dead state starts: the death effect of that kind.
    /// </summary>
    public void ActiveEffectDead(TypeEffectDead typeEffectDead)
    {
        GameObject prefab = typeEffectDead == TypeEffectDead.Head ? effectDeadHead : effectDeadNoHead;
        GameObject effect = SmartPool.Spawn(prefab, transform.position, prefab.transform.rotation);
        effect.transform.localScale = new Vector3(Mathf.Sign(transform.localScale.x), 1, 1);
        effect.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(transform.position.y);
    }

    /// <summary>
    /// Deals this zombie's damage to the player if both are alive and he is still within reach.
    /// RotateZombie calls it from the attack state.
    /// </summary>
    public void HitPlayer()
    {
        if (isDead || GameManager.Instance.isPlayerDie || Mathf.Abs(Player.position.x - transform.position.x) > rangeAttack)
            return;
        playerDamage.GetHurt(zombieData.damage, transform.position, typeDamage);
    }

    private void Update()
    {
        if (isDead || isPushing || GameManager.Instance.isPlayerDie || Time.time < stunEndTime)
        {
            anim.SetBool("Move", false);
            return;
        }
        // Faces the player: positive scale when left of him, as GameWaveController spawns it.
        float distance = Player.position.x - transform.position.x;
        float direct = Mathf.Sign(distance);
        transform.localScale = new Vector3(direct * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        if (Mathf.Abs(distance) > rangeAttack)
        {
            anim.SetBool("Move", true);
            // Walks along x only, keeping its lane; it stops a little inside its reach.
            Vector3 target = new Vector3(Player.position.x - direct * rangeAttack * 0.95f, transform.position.y, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, target, zombieData.speed * Time.deltaTime);
        }
        else
        {
            anim.SetBool("Move", false);
            if (Time.time >= nextAttackTime)
            {
                nextAttackTime = Time.time + timeBetweenAttack;
                anim.SetTrigger("Attack");
                if (!hitOnAnimation)
                {
                    HitPlayer();
                }
            }
        }
    }

    private void OnDead()
    {
        isDead = true;
        // No longer a target for rays and explosions.
        col.enabled = false;
        if (fxBoost.activeSelf)
        {
            fxBoost.SetActive(false);
        }
        // A Hurt or Attack still pending must not pull it out of the Dead state.
        anim.ResetTrigger("Hurt");
        anim.ResetTrigger("Attack");
        anim.SetBool("Move", false);
        anim.SetTrigger("Dead");
        this.PostEvent(EventID.ZOMBIE_DEAD, new DataZombieDead(zombieData, level, isBoost, transform.position));
    }

    /// <summary>
    /// Slides pushForce units away from the player over timePush.
    /// </summary>
    private void PushBack()
    {
        if (isDead)
            return;
        if (ienumPushBack != null)
        {
            StopCoroutine(ienumPushBack);
        }
        float distance = FindObjectOfType<AbilityCharacterController>().GetAbilities.pushForce;
        ienumPushBack = CoroutinePushBack(Mathf.Sign(transform.position.x - Player.position.x) * distance);
        StartCoroutine(ienumPushBack);
    }

    private IEnumerator CoroutinePushBack(float distance)
    {
        isPushing = true;
        Vector3 start = transform.position;
        Vector3 target = start + Vector3.right * distance;
        for (float timer = 0; timer < timePush; timer += Time.deltaTime)
        {
            if (isDead)
                yield break;
            transform.position = Vector3.Lerp(start, target, timer / timePush);
            yield return null;
        }
        if (!isDead)
        {
            transform.position = target;
        }
        isPushing = false;
    }

    private void SunBurn()
    {
        if (!isDead && CompareTag("Underground"))
        {
            health.CurrentHealth = 0;
        }
    }

    private IEnumerator CoroutineBurn(int damage)
    {
        // Sets after death are ignored by HealthController.
        for (int i = 0; i < burnTicks; i++)
        {
            yield return new WaitForSeconds(timeBurnTick);
            health.CurrentHealth -= damage;
        }
    }
}
