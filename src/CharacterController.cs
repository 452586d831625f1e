/*
 * Drives the player character. It links the on-screen left and right buttons and the weapon's and
 * health's events to attacks, hurt handling and death. Incoming hits become reduced damage plus
 * hurt text and effects. Timed states such as boosts, poison, shield and moving run in coroutines
 * that set and clear flags in StatusCharacter and typeBoostAttack. Each repeatable timed effect
 * keeps its running coroutine in a field, so a new trigger stops the old run and restarts the
 * timer. Awake must run before OnEnable, because the subscriptions use the components it caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterController : MonoBehaviour, ITakeDamageCharacter
{
    public AudioClip soundDie;

    [Space(20)]
    [Header("Text hurt setting")]
    public Transform textPos;

    public GameObject prefabTextHurt;

    [Space(20)]
    [Header("Effect hurt setting")]
    public GameObject effectHurt01;
    public GameObject effectHurt02;

    [Space(20)]
    [Header("Awake effect")]
    public GameObject effectLevelUp;
    public GameObject effectShied;
    public GameObject effectActiveSkill;
    public GameObject effectActiveSkillRecoverSt;
    public GameObject effectActiveSkillSupportRocket;
    public GameObject effectActiveSkillTimeRecover;
    public GameObject effectRecoverHP;
    public GameObject effectRecoverST;
    public GameObject effectRescure;

    [Space(20)]
    [Header("Persistent effect")]
    public GameObject effectSkillReduceDamage;
    public GameObject effectSkillBoostAttack;
    public GameObject effectSkillBoostLongRange;
    public GameObject effectGetPoison;

    [Space(20)]
    [Header("Hurt Text")]
    public GameObject prefabTextHp;

    public GameObject prefabTextSt;

    /// <summary>
    /// Smallest (x) and largest (y) forward distance of one CharacterMove, drawn at random in
    /// MovingProcess.
    /// </summary>
    public Vector2 limitDistaneMove = new Vector2(12f, 15f);
    public float speedMoving = 5f;
    public float defaultAttackSpeed = 1f;
    /// <summary>
    /// World y at which both hurt effects are finally placed, whatever height the hit came from.
    /// </summary>
    public float offetYAxistEffect = 0.5f;

    private Animator anim;
    private HealthCharacter healthController;
    private WeaponController weaponController;

    /// <summary>
    /// Handles of the running timed coroutines, kept so that a repeated trigger can stop the old
    /// run before starting a new one.
    /// </summary>
    private IEnumerator
        ienumAttackBoostEffect,
        ienumReduceDamageEffect,
        ienumLongRangeBoostEffect,
        ienumActivePosion,
        ienumShieldEffect;
    /// <summary>
    /// Flag set of the boosts now active; WaitForDeactiveSkill sets and clears it, and every attack
    /// passes it to the weapon.
    /// </summary>
    private TypeBoost
        typeBoostAttack;

    /// <summary>
    /// Percentage cut from each incoming hit in GetHurt: 30 removes 30% before truncation.
    /// </summary>
    public float ReduceDamage { get; set; }
    public bool IsFullHealth => (healthController.MaxHealth == healthController.CurrentHealth);
    public bool IsFullStamina => (weaponController.maxStamina == weaponController.CurrentStamina);
    public CharacterState StatusCharacter { get; private set; }
    /// <summary>
    /// Only the StopAttack flag is tested here; Moving, Poison, ActiveSkill and Die are not checked
    /// before an attack in this class.
    /// </summary>
    private bool CanAttack => ((StatusCharacter & CharacterState.StopAttack) == 0);
    /// <summary>
    /// Caches the components the event handlers use. Every FX child found gets the character's
    /// starting y.
    /// </summary>
    private void Awake()
    {
        healthController = GetComponent<HealthCharacter>();
        weaponController = GetComponentInChildren<WeaponController>();
        anim = GetComponent<Animator>();
        FXSortingLayerBaseOnYAxis[] fxs = GetComponentsInChildren<FXSortingLayerBaseOnYAxis>();
        foreach (FXSortingLayerBaseOnYAxis fx in fxs)
        {
            fx.Initial(transform.position.y);
        }
    }
    /// <summary>
    /// Only buttons found when enabling are subscribed: LEFT calls FaceLeftAttack, RIGHT calls
    /// FaceRightAttack, and other types are ignored. OnDisable removes the same handlers, so a
    /// disabled character no longer reacts to clicks or events.
    /// </summary>
    private void OnEnable()
    {
        ButtonControlCharacter[] btnControllCharacters = FindObjectsOfType<ButtonControlCharacter>();
        foreach (ButtonControlCharacter btn in btnControllCharacters)
        {
            switch (btn.typeControl)
            {
                case ButtonControlCharacter.TypeControl.LEFT:
                    btn.OnClick += FaceLeftAttack;
                    break;
                case ButtonControlCharacter.TypeControl.RIGHT:
                    btn.OnClick += FaceRightAttack;
                    break;
                default:
                    break;
            }
        }

        weaponController.OnStateAttack += OnActionAttack;
        healthController.OnStateDead += OnActionDead;
    }

    private void OnDisable()
    {
        ButtonControlCharacter[] btnControllCharacters = FindObjectsOfType<ButtonControlCharacter>();
        foreach (ButtonControlCharacter btn in btnControllCharacters)
        {
            switch (btn.typeControl)
            {
                case ButtonControlCharacter.TypeControl.LEFT:
                    btn.OnClick -= FaceLeftAttack;
                    break;
                case ButtonControlCharacter.TypeControl.RIGHT:
                    btn.OnClick -= FaceRightAttack;
                    break;
                default:
                    break;
            }
        }

        weaponController.OnStateAttack -= OnActionAttack;
        healthController.OnStateDead -= OnActionDead;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Keyboard mirror of the two buttons: A acts as LEFT and D as RIGHT.
    /// </summary>
    private void EditorInput()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            FaceLeftAttack();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            FaceRightAttack();
        }
    }
    /// <summary>
    /// Passes direction 1 with the active boosts; FaceRightAttack passes -1.
    /// </summary>
    private void FaceLeftAttack()
    {
        if (!CanAttack)
            return;
        weaponController.Attack(typeBoostAttack, 1);
    }
    private void FaceRightAttack() {
        if (!CanAttack)
            return;
        weaponController.Attack(typeBoostAttack, -1);
    }
    /// <summary>
    /// While protected, the hit is ignored entirely, poison included. Otherwise damage is cut by
    /// ReduceDamage percent, truncated, then clamped to at least 1. Damage 20 with ReduceDamage 30
    /// loses (int)6 and deals 14. Damage 1 with ReduceDamage 100 falls to 0 and is raised back to
    /// 1.
    /// </summary>
    public void GetHurt(int damage, Vector3 positionGetDamage, TypeDamageZombie typeDamage)
    {
        if (healthController.isProtected)
            return;
        switch (typeDamage)
        {
            // Every poison hit restarts the 10-second poison timer; Stun changes nothing here.
            case TypeDamageZombie.Posion:
                CharacterGetPoison();
                break;
            case TypeDamageZombie.Stun:
                break;
        }
        anim.SetTrigger("Hurt");

        int reduceValue = (int)(damage * (ReduceDamage / 100));
        damage -= reduceValue;
        damage = Mathf.Clamp(damage, 1, int.MaxValue);
        healthController.CurrentHealth -= damage;

        // Hurt text appears only while health is not exactly 0.
        if (healthController.CurrentHealth != 0)
        {
            GameObject txtPrefabTemp = SmartPool.Spawn(prefabTextHurt, textPos.position, Quaternion.identity);
            txtPrefabTemp.GetComponent<TextNumber>().InitialDigit(damage, transform.position.y);
        }
        GameObject effectTemp = SmartPool.Spawn(effectHurt01, new Vector3(transform.position.x, positionGetDamage.y), effectHurt01.transform.rotation);
        // The effects face away from the attacker: a hit from x=3 on a character at x=0 gives
        // -Sign(3) = -1. The spawn y is then replaced by offetYAxistEffect.
        effectTemp.transform.localScale = new Vector3(-Mathf.Sign(positionGetDamage.x - transform.position.x), 1, 1);
        effectTemp.transform.position = new Vector3(transform.position.x, offetYAxistEffect);

        GameObject effectTemp02 = SmartPool.Spawn(effectHurt02, new Vector3(transform.position.x, positionGetDamage.y), effectHurt02.transform.rotation);
        effectTemp02.transform.localScale = new Vector3(-Mathf.Sign(positionGetDamage.x - transform.position.x), 1, 1);
        effectTemp02.transform.position = new Vector3(transform.position.x, offetYAxistEffect);
    }

    /// <summary>
    /// Refills stamina and health and starts a shield; the shield coroutine clears the ActiveSkill
    /// flag set here 1.5 s later.
    /// </summary>
    public void CharacterLevelUp()
    {
        StatusCharacter |= CharacterState.ActiveSkill;
        weaponController.ResetStamina();
        healthController.ResetHealth();
        effectLevelUp.SetActive(true);
        CharacterActiveShield();
    }
    /// <summary>
    /// The three persistent boosts share one activation effect and Awaken01; SupportRocket alone
    /// uses Awaken02. ActiveSkill stays set until WaitForActiveSkillEffect's delay ends.
    /// </summary>
    public void CharacterActiveSkill(SkillSupportBonus skillBonus)
    {
        AudioManager.Instance.GameplaySound.PlaySoundBuffSkill();
        StatusCharacter |= CharacterState.ActiveSkill;
        switch (skillBonus.typeSkillBonus)
        {
            case TypeSkillBonus.DamageReduce:
            case TypeSkillBonus.AttackBoost:
            case TypeSkillBonus.LongRange:
                effectActiveSkill.SetActive(true);
                anim.SetTrigger("Awaken01");
                break;
            case TypeSkillBonus.StaminaRecover:
                effectActiveSkillRecoverSt.SetActive(true);
                anim.SetTrigger("Awaken01");
                break;
            case TypeSkillBonus.SupportRocket:
                effectActiveSkillSupportRocket.SetActive(true);
                anim.SetTrigger("Awaken02");
                break;
            case TypeSkillBonus.TimeRecover:
                effectActiveSkillTimeRecover.SetActive(true);
                anim.SetTrigger("Awaken01");
                break;
        }
        StartCoroutine(WaitForActiveSkillEffect(skillBonus));
    }
    public void ActiveEffectRecover(TypePotion typePotion, int valueBonus)
    {
        AudioManager.Instance.GameplaySound.PlaySoundUsePotion();
        GameObject prefab = null;
        switch (typePotion)
        {
            case TypePotion.HP:
                prefab = prefabTextHp;
                effectRecoverHP.SetActive(true);
                break;
            case TypePotion.ST:
                effectRecoverST.SetActive(true);
                prefab = prefabTextSt;
                break;
        }
        // The recovered amount is shown 1 unit below the character.
        Vector3 position = new Vector3(transform.position.x, transform.position.y - 1f);
        TextNumber txt = SmartPool.Spawn(prefab, position, Quaternion.identity).GetComponent<TextNumber>();
        txt.InitialDigit(valueBonus, 0);
    }

    /// <summary>
    /// Forces a negative x scale before walking; the camera follows until MovingProcess stops it.
    /// </summary>
    public void CharacterMove()
    {
        StatusCharacter |= CharacterState.Moving; 
        transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        anim.SetBool("Move", true);
        Camera.main.GetComponent<CameraFollowCharacter>().InitialFollowCharacter(transform);
        StartCoroutine(MovingProcess());
    }
    /// <summary>
    /// Protection starts at once. WaitForRecureCharacter starts the shield 0.3 s later, and the
    /// shield keeps protection for another 4.7 s, so about 5 s in all.
    /// </summary>
    public void ReviveCharacter()
    {
        GameManager.Instance.isPlayerDie = false;
        StatusCharacter &= ~CharacterState.Die;
        healthController.isProtected = true;
        weaponController.ResetStamina();
        healthController.ResetHealth();
        StartCoroutine(WaitForRecureCharacter());
    }

    public void FootStepSound()
    {
        AudioManager.Instance.GameplaySound.PlaySoundFootStep();
    }

    public void ActiveSkillAnimation02Sound()
    {
        weaponController.PlaySound();
    }

    public void ActiveSkillAnimation01Sound()
    {
        AudioManager.Instance.GameplaySound.PlaySoundHitGround();
    }

    /// <summary>
    /// Animation speed is defaultAttackSpeed / attackSpeed clamped to 1..1.5, so it can only speed
    /// up: attackSpeed 0.8 gives 1.25, 0.5 gives 2 cut to 1.5, 2 gives 0.5 raised to 1. The sign of
    /// direct sets facing.
    /// </summary>
    private void OnActionAttack(float direct)
    {
        anim.SetTrigger("Attack");
        float tempAttackSpeedRatio = defaultAttackSpeed / weaponController.attackSpeed;
        tempAttackSpeedRatio = Mathf.Clamp(tempAttackSpeedRatio, 1, 1.5f);
        anim.speed = tempAttackSpeedRatio;
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * direct, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Sets Die and GameManager's isPlayerDie, which pauses MovingProcess, then shows the revive
    /// screen.
    /// </summary>
    private void OnActionDead()
    {
        AudioManager.Instance.GameplaySound.PlaySoundPlayerDie(soundDie);
        anim.SetTrigger("Dead");
        StatusCharacter |= CharacterState.Die;
        GameManager.Instance.isPlayerDie = true;
        FindObjectOfType<UIGameOverController>().ShowReviveGameOver();
    }


    /// <summary>
    /// Each case waits 1.1 s (SupportRocket 0.75 s) before any persistent effect starts;
    /// ActiveSkill is cleared only after this delay.
    /// </summary>
    private IEnumerator WaitForActiveSkillEffect(SkillSupportBonus skillBonus)
    {
        switch (skillBonus.typeSkillBonus)
        {
            case TypeSkillBonus.AttackBoost:
                yield return new WaitForSeconds(1.1f);
                // If skill is running cancel skill effect
                if (ienumAttackBoostEffect != null)
                {
                    StopCoroutine(ienumAttackBoostEffect);
                }
                // WaitForDeactiveSkill waits timeEffect - 1.2 s, so the boost ends timeEffect -
                // 0.1 s after activation: timeEffect 10 gives 1.1 + 8.8 = 9.9 s.
                ienumAttackBoostEffect = WaitForDeactiveSkill(skillBonus.timeEffect, effectSkillBoostAttack);
                StartCoroutine(ienumAttackBoostEffect);
                break;
            case TypeSkillBonus.DamageReduce:
                yield return new WaitForSeconds(1.1f);
                // Same restart rule as AttackBoost; this branch only shows effectSkillReduceDamage
                // and sets no boost flag.
                if (ienumReduceDamageEffect != null)
                {
                    StopCoroutine(ienumReduceDamageEffect);
                }
                ienumReduceDamageEffect = WaitForDeactiveSkill(skillBonus.timeEffect, effectSkillReduceDamage);
                StartCoroutine(ienumReduceDamageEffect);
                break;
            case TypeSkillBonus.LongRange:
                yield return new WaitForSeconds(1.1f);
                if (ienumLongRangeBoostEffect != null)
                {
                    StopCoroutine(ienumLongRangeBoostEffect);
                }
                ienumLongRangeBoostEffect = WaitForDeactiveSkill(skillBonus.timeEffect, effectSkillBoostLongRange);
                StartCoroutine(ienumLongRangeBoostEffect);
                break;
            case TypeSkillBonus.StaminaRecover:
                yield return new WaitForSeconds(1.1f);
                break;
            case TypeSkillBonus.SupportRocket:
                yield return new WaitForSeconds(0.75f);
                break;
            case TypeSkillBonus.TimeRecover:
                yield return new WaitForSeconds(1.1f);
                break;
        }
        StatusCharacter &= ~CharacterState.ActiveSkill;
    }
    private IEnumerator WaitForRecureCharacter()
    {
        effectActiveSkill.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        anim.SetTrigger("Awaken01");
        CharacterActiveShield();
    }
    /// <summary>
    /// Target x is the current x plus a random 12..15 by default, with y and z forced to 0. At
    /// speedMoving 5, a 12-unit walk takes 2.4 s, and the loop waits without moving while
    /// isPlayerDie is set. Within 0.1 units it snaps to the target, stops the camera and starts the
    /// next wave. Moving is cleared only after that.
    /// </summary>
    private IEnumerator MovingProcess()
    {
        Vector3 _randomTargetPosition = new Vector3(transform.position.x + UnityEngine.Random.Range(limitDistaneMove.x, limitDistaneMove.y), 0, 0);
        while (Mathf.Abs(_randomTargetPosition.x - transform.position.x) > 0.1f)
        {
            if (!GameManager.Instance.isPlayerDie)
            {
                transform.position = Vector3.MoveTowards(transform.position, _randomTargetPosition, (Time.deltaTime) * speedMoving);
            }
            yield return null;
        }
        transform.position = _randomTargetPosition;
        anim.SetBool("Move", false);
        Camera.main.GetComponent<CameraFollowCharacter>().StopFollow();
        FindObjectOfType<GameWaveController>().NextWaveProcess();
        StatusCharacter &= ~CharacterState.Moving;
    }
    /// <summary>
    /// Only the attack and range effects map to boost flags; any other effect is just shown and
    /// hidden. A stopped run leaves its flag and effect on, and the replacing run sets them again,
    /// so only the last run clears them.
    /// </summary>
    private IEnumerator WaitForDeactiveSkill(float timeAlive, GameObject persistentEffect)
    {
        persistentEffect.SetActive(true);
        if (persistentEffect == effectSkillBoostAttack)
        {
            typeBoostAttack |= TypeBoost.AttackBoost;
        }
        else if (persistentEffect == effectSkillBoostLongRange)
        {
            typeBoostAttack |= TypeBoost.RangeBoost;
        }
        yield return new WaitForSeconds(timeAlive - 1.2f);
        if (persistentEffect == effectSkillBoostAttack)
        {
            typeBoostAttack &= ~TypeBoost.AttackBoost;
        }
        else if (persistentEffect == effectSkillBoostLongRange)
        {
            typeBoostAttack &= ~TypeBoost.RangeBoost;
        }
        persistentEffect.SetActive(false);
    }
    /// <summary>
    /// The shield cures poison at once, clears StopAttack and protects for 1.5 + 3.2 = 4.7 s.
    /// effectShied appears after 1.5 s, at the moment ActiveSkill is cleared.
    /// </summary>
    private IEnumerator WaitForActiveShieldEffect()
    {
        if (ienumActivePosion != null)
        {
            StopCoroutine(ienumActivePosion);
            effectGetPoison.SetActive(false);
            StatusCharacter &= ~CharacterState.Poison;
        }
        StatusCharacter &= ~CharacterState.StopAttack;
        healthController.isProtected = true;
        yield return new WaitForSeconds(1.5f);
        StatusCharacter &= ~CharacterState.ActiveSkill;
        effectShied.SetActive(true);
        yield return new WaitForSeconds(3.2f);
        healthController.isProtected = false;
    }
    /// <summary>
    /// A new shield replaces one still running, so the older one cannot end protection early.
    /// </summary>
    private void CharacterActiveShield()
    {
        if (ienumShieldEffect != null) StopCoroutine(ienumShieldEffect);
        ienumShieldEffect = WaitForActiveShieldEffect();
        StartCoroutine(ienumShieldEffect);
    }
    private void CharacterGetPoison()
    {
        if (ienumActivePosion != null)
        {
            StopCoroutine(ienumActivePosion);
        }
        ienumActivePosion = CoroutineActivePoison();
        StartCoroutine(ienumActivePosion);
    }
    /// <summary>
    /// Posts ACTIVE_HURTMODE and shows the poison effect for 10 s; the shield can end this early by
    /// stopping the coroutine.
    /// </summary>
    private IEnumerator CoroutineActivePoison()
    {
        this.PostEvent(EventID.ACTIVE_HURTMODE);
        effectGetPoison.SetActive(true);
        StatusCharacter |= CharacterState.Poison;
        yield return new WaitForSeconds(10f);
        StatusCharacter &= ~CharacterState.Poison;
        effectGetPoison.SetActive(false);
    }
}
