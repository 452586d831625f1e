/*
 * Drives in-run rewards for the player: coins, experience and levels, item drops from killed
 * zombies, and a pumpkin spawned at a random time with one of five reward types, granted through
 * ActiveRewardKillPumpkin. A ZOMBIE_DEAD event spawns a drop at once. Half a second later it
 * counts the kill, checks the zombies remaining in the wave and adds experience, which may level
 * the character up. A COIN_ADD event adds coins. Awake finds the scene controllers and sets level
 * 1. Start caches the player's components through GameManager and registers the listeners, which
 * OnDisable removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardPlayerController : MonoBehaviour
{
    /// <summary>
    /// 1 Lần thêm bao nhiêu gía trị tí leej spawn pumpkin
    /// </summary>
    [Range(0, 100)]
    public float probabilityPumpkin;

    #region Mr.Pumpkin

    public GameObject pumpkinPrefab;

    #endregion

    #region RewardSpecail

    public GameObject coinFly;
    public GameObject gemFly;

    public GameObject fxCoinPrefabs;
    public GameObject fxGemPrefabs;
    public GameObject fxHpPotionPrefabs;
    public GameObject fxStPotionPrefabs;

    #endregion

    #region RocketFX

    public GameObject prefabsRocketItems;

    #endregion

    /// <summary>
    /// Run-local coin total that starts at 0; nothing in this class saves it.
    /// </summary>
    private int coin = 0;
    /// <summary>
    /// Experience toward the next level; LevelUp subtracts each reached threshold, so this holds
    /// only the surplus.
    /// </summary>
    private int exp = 0;
    /// <summary>
    /// Sum of the thresholds of completed levels; it excludes progress within the current level.
    /// </summary>
    private int totalExp = 0;
    private int expNextLevel = 0;

    /// <summary>
    /// Buffer reused for weighted item picks and cleared before each fill.
    /// </summary>
    private List<TypeItem> itemDropRandomList;

    private TypeReward[] arrayReward;

    #region Controller

    private AbilityCharacterController abilitiesController;
    private UIGameplayController uiGameplay;
    private UIUpgradeAbilitiesManager uiUpgradeAbilitiesManager;
    private GameWaveController gameWaveController;
    private CharacterController playerController;
    private LevelUpManager levelUpManager;
    private HealthCharacter healthPlayer;
    private WeaponController weaponPlayer;
    private UITextItemPickUp uiTextItemPickup;

    #endregion
    #region RegistEvent

    System.Action<Component, object> OnReciveEventRefAddCoin;
    System.Action<Component, object> OnReciveEventRefEnemyDead;

    #endregion

    private bool detectTouch;

    /// <summary>
    /// Incremented half a second after each kill, in DelayCheckZombieDead.
    /// </summary>
    public int TotalZombieKill { get; set; }

    public int CurrentCoin
    {
        get { return coin; }
        set
        {
            // Posts the change before storing it, e.g. going from 100 to 150 posts 50; the upgrade
            // UI is rechecked with the new total.
            this.PostEvent(EventID.COIN_CHANGE, value - coin);
            uiUpgradeAbilitiesManager.RecheckElement(value);
            coin = value;
        }
    }

    public int Exp
    {
        get { return exp; }
        set
        {
            exp = value;
            // The bar receives the fraction still missing, computed before any level-up: exp 40 of
            // 100 gives 0.6.
            uiGameplay.ChangeExpPanel(1f - (float)exp / expNextLevel);

            // Levels up at most once per assignment, and never while the player is dead. Example
            // with threshold 100: setting exp to 130 makes LevelUp leave 30 at level 2, then the
            // threshold is recomputed for level 2; any surplus beyond that waits for the next
            // assignment.
            if (exp >= expNextLevel && !GameManager.Instance.isPlayerDie)
            {
                LevelUp();
                expNextLevel = RPGSys.ExpReachNewLevel(CurrentLevelCharacter);
            }
        }
    }

    public int TotalExp
    {
        get { return totalExp; }
    }

    /// <summary>
    /// Chỉ số người chơi 
    /// </summary>
    public int CurrentLevelCharacter { get; private set; }

    /// <summary>
    /// Chỉ số tăng upgrade khi người chơi lên level và xem quảng cáo
    /// </summary>
    public int adsSkillPowerUp = 3;

    [Range(0f, 100f)]
    public float probabilityAdsSkill = 10f;

    /// <summary>
    ///Chỉ số tiền và ngọc nhận được khi tiêu diệt pumpkin (nhân với wave hiện tại)
    /// </summary>
    public Vector2 limitedRandomGold = new Vector2(70f, 150f);

    /// <summary>
    /// Pumpkin gem reward: a value from 3 to 5, rounded, times the current wave.
    /// </summary>
    public Vector2 limitedRandomGem = new Vector2(3f, 5f);

    #region Method

    private void Awake()
    {
        itemDropRandomList = new List<TypeItem>();
        #region Find Controller
        gameWaveController = FindObjectOfType<GameWaveController>();
        abilitiesController = FindObjectOfType<AbilityCharacterController>();
        uiGameplay = FindObjectOfType<UIGameplayController>();
        levelUpManager = FindObjectOfType<LevelUpManager>();
        uiTextItemPickup = FindObjectOfType<UITextItemPickUp>();
        uiUpgradeAbilitiesManager = FindObjectOfType<UIUpgradeAbilitiesManager>();
        #endregion
        // Pumpkin rewards are drawn uniformly from these five entries.
        arrayReward = new TypeReward[]
        {
            TypeReward.Coin, TypeReward.Gem, TypeReward.FullHealth , TypeReward.FullStamina , TypeReward.SupportRocket
        };

        //Initial
        CurrentLevelCharacter = 1;
        expNextLevel = RPGSys.ExpReachNewLevel(CurrentLevelCharacter);
    }

    void Start()
    {
        // Requires an object tagged "Player" to exist by Start, since GameManager finds it by that
        // tag.
        healthPlayer = GameManager.Instance.Player.GetComponent<HealthCharacter>();
        weaponPlayer = GameManager.Instance.Player.GetComponentInChildren<WeaponController>();
        playerController = GameManager.Instance.Player.GetComponent<CharacterController>();
        playerController = GameManager.Instance.Player.GetComponent<CharacterController>();
        OnReciveEventRefEnemyDead = (Component sender, object param) => { ZombieDeadRewardProcess((DataZombieDead)param); };
        this.RegisterListener(EventID.ZOMBIE_DEAD, OnReciveEventRefEnemyDead);
        OnReciveEventRefAddCoin = (Component sender, object param) => { AddCoin((int)param); };
        this.RegisterListener(EventID.COIN_ADD, OnReciveEventRefAddCoin);
    }

    void OnDisable()
    {
        EventGameHandleExtension.UnRegistListener(EventID.ZOMBIE_DEAD, OnReciveEventRefEnemyDead);
        EventGameHandleExtension.UnRegistListener(EventID.COIN_ADD, OnReciveEventRefAddCoin);
    }
    #endregion

    #region Method Increase Pumpkin

    /// <summary>
    /// Nếu pumpkin được spawn, hoặc hồi sinh chúng ta sẽ giảm tỉ lệ spawn pumkin cho lần tiếp theo
    /// </summary>
    /// <param name="value"> Lượng giảm tỉ lệ spawn pumpkin</param>
    public void IncreaseChangeSpawnPumpkin(float value)
    {
        // Adds the value, so a negative one lowers the chance. The result is clamped, e.g. 95 + 10
        // gives 100 and 5 - 10 gives 0.
        probabilityPumpkin += value;
        probabilityPumpkin = Mathf.Clamp(probabilityPumpkin, 0, 100);
    }

    /// <summary>
    /// Bắt đầu lượt mới Rewardcontroller sẽ kiểm tra có nên spawn rương hay không , nếu có nó bắt đầu quá trình tạo rương 
    /// </summary>
    public void NewTurnIncoming(float timeInTurm)
    {
        // Rolls 0 to 100 against the percentage, e.g. a probabilityPumpkin of 30 spawns in about
        // 30% of turns; 0 never spawns.
        float prob = Random.Range(0f, 100f);
        if (prob < probabilityPumpkin)
        {
           StartCoroutine(CoroutineWaitForSpawnPumpkin(timeInTurm));
        }
    }

    /// <summary>
    /// Chờ thời gian spawn random, kết thúc thời gian thì random item sẽ tạo ra được gán cho Pumpkin ạnh khởi tạo giá trị
    /// </summary>
    IEnumerator CoroutineWaitForSpawnPumpkin(float timeInTurn)
    {
        // Spreads the delay by up to 5 seconds either way, e.g. 20 becomes 15 to 25. With 3 the
        // range is -2 to 8, and negative draws clamp to 0 so the pumpkin appears at once.
        timeInTurn = Random.Range(timeInTurn - 5, timeInTurn + 5);
        timeInTurn = Mathf.Clamp(timeInTurn, 0, float.MaxValue);
        yield return new WaitForSeconds(timeInTurn);
        TypeReward _typeReward = arrayReward[Random.Range(0, arrayReward.Length)];
        // Spawned at the world origin, with the pumpkin given its reward type at spawn time.
        SmartPool.Spawn(pumpkinPrefab, Vector3.zero, Quaternion.identity).GetComponent<Pumpkin>().Initial(_typeReward);
    }

    public void ActiveRewardKillPumpkin(TypeReward typeReward,Vector3 positionDead)
    {
        int _reward = 0;
        switch (typeReward)
        {
            case TypeReward.Coin:
                // E.g. a roll of 99.6 rounds to 100, and times wave 3 gives 300 coins, delivered
                // through the flying coin effect.
                _reward = Mathf.RoundToInt(Random.Range(limitedRandomGold.x,limitedRandomGold.y)) * gameWaveController.CurrenWave;
               CoinFly _goldFly =  SmartPool.Spawn(coinFly, positionDead, coinFly.transform.rotation).GetComponent<CoinFly>();
                _goldFly.Initial(_reward,TypeGUI.CoinBar);
                break;
            case TypeReward.Gem:
                _reward = Mathf.RoundToInt(Random.Range(limitedRandomGem.x, limitedRandomGem.y)) * gameWaveController.CurrenWave;
                CoinFly _gemFly = SmartPool.Spawn(gemFly, positionDead, gemFly.transform.rotation).GetComponent<CoinFly>();
                _gemFly.Initial(_reward, TypeGUI.GemBar);
                break;
            case TypeReward.FullHealth:
                // Restores full health and also runs the zombie push effect; the stamina case does
                // the same.
                playerController.ActiveEffectRecover(TypePotion.HP,healthPlayer.MaxHealth);
                healthPlayer.RecoverHp(healthPlayer.MaxHealth);
                gameWaveController.ActiveEffectPushingZombie();
                break;
            case TypeReward.FullStamina:
                playerController.ActiveEffectRecover(TypePotion.ST, weaponPlayer.maxStamina);
                weaponPlayer.RecoverSt(weaponPlayer.maxStamina);
                gameWaveController.ActiveEffectPushingZombie();
                break;
            case TypeReward.SupportRocket:
                StartCoroutine(RocketSpawnProcess());
                break;
        }
        // The reward value stays 0 for health, stamina and rocket, and the pickup text still
        // receives it.
        uiTextItemPickup.ShowTextRewardItems(typeReward, _reward);
    }

    #endregion

    #region Process Spawn Skill

    /// <summary>
    /// Kích hoạt tên lửa từ sau trời điều khiển bởi Rewardcontroller trả về sau 0,5s
    /// </summary>
    IEnumerator RocketSpawnProcess()
    {
        // The player position is captured before the delay, so the rockets target where the player
        // stood when the reward fired.
        Vector3 _playerPos = GameManager.Instance.Player.transform.position;
        float _bonusValue = 5f;
        // Damage is attack power times 5, truncated to int, e.g. attack power 12 gives 60.
        int _rocketDamage = (int)(abilitiesController.GetAbilities.strength.attackPower * _bonusValue);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 5; i++)
        {
            // Targets run from 4 units left to 4 units right of the player in steps of 2 (-4, -2,
            // 0, 2, 4), with slight vertical jitter. Each rocket starts at height 5, within 5
            // units either side of the player.
            Vector3 _randomPosTarget = new Vector3(_playerPos.x - 4 + i * 2, Random.Range(-0.15f, 0.15f));
            GameObject _rocket = Instantiate(prefabsRocketItems, new Vector3(Random.Range(_playerPos.x - 5, _playerPos.x + 5), 5), Quaternion.identity);
            _rocket.GetComponent<RocketAirCratf>().IntialRocketTarget(_randomPosTarget, _rocketDamage);
            // Five rockets launch 0.1 s apart after the initial 0.5 s wait.
            yield return new WaitForSeconds(0.1f);
        }
    }
    #endregion

    #region Process Increase Gold
    private void AddCoin(int coinBonus)
    {
        CurrentCoin += coinBonus;
    }
    #endregion

    #region Level

    void LevelUp()
    {
        // Counts the threshold of the level being left; the surplus carries into the next level and
        // is counted there.
        totalExp += RPGSys.ExpReachNewLevel(CurrentLevelCharacter);
        exp -= RPGSys.ExpReachNewLevel(CurrentLevelCharacter);

        CurrentLevelCharacter++;
        uiGameplay.ChangeLevelCharacter(CurrentLevelCharacter);

        gameWaveController.ActiveEffectPushingZombie();
        // The single & evaluates both sides, so the ad readiness check runs even when the roll
        // fails. Only when both are true does the level-up use adsSkillPowerUp; otherwise the
        // power-up is 1.
        if(CheckProbabilityShowAdsSkill() & ServiceManagerExtension.CheckAdsVideoReally())
            levelUpManager.ActiveLevelUp(true,adsSkillPowerUp);
        else levelUpManager.ActiveLevelUp(false, 1);

        // The tutorial event is posted on reaching level 2 and again on reaching level 3.
        if (CurrentLevelCharacter == 3 || CurrentLevelCharacter == 2)
        {
            this.PostEvent(EventID.SHOW_TUTORIAL);
        }
        AudioManager.Instance.GameplaySound.PlayLevelUpSound();
    }

    /// <summary>
    /// Runs the zombie push effect first, then refills the health and stamina bars in the UI and
    /// revives the character.
    /// </summary>
    public void RevivePlayer()
    {
        gameWaveController.ActiveEffectPushingZombie();
        uiGameplay.ResetHealth();
        uiGameplay.ResetStamina();
        playerController.ReviveCharacter();
        AudioManager.Instance.GameplaySound.PlaySoundRevive();
    }
    #endregion

    #region ZombieDeadProcess

    void ZombieDeadRewardProcess(DataZombieDead dataDead)
    {
       // The drop spawns immediately; the kill count, wave check and experience follow after 0.5
       // s.
       SpawnItems(dataDead);
       StartCoroutine(DelayCheckZombieDead(dataDead));
    }

    void SpawnItems(DataZombieDead dataDead)
    {
        TypeItem _type = TypeItem.None;
        // A boosted non-boss zombie ignores its item list and drops one of four types with equal
        // chance: Random.Range(0, 4) yields 0 to 3, and 3 falls to Coin. A boosted boss uses its
        // list below.
        if (dataDead.isBoost && dataDead.data.typeZombie != ZombieData.ZombieType.Boss)
        {
            switch (Random.Range(0,4))
            {
                case 0:
                    _type = TypeItem.Diamond;
                    break;
                case 1:
                    _type = TypeItem.HealthItem;
                    break;
                case 2:
                    _type = TypeItem.StaminaItem;
                    break;
                default:
                    _type = TypeItem.Coin;
                    break;
            }
        }
        else
        {
            if (dataDead.data.itemList.Count == 0)
                return;

            if (dataDead.data.itemList.Count == 1)
            {
                _type = dataDead.data.itemList[0].item;
            }
            else
            {
                // Weighted pick that adds each item once per point of priority. For example, Coin
                // at priority 3 and Diamond at 1 give [Coin, Coin, Coin, Diamond], a 75% coin
                // chance; an item with priority 0 never drops.
                itemDropRandomList.Clear();
                for (int i = 0; i < dataDead.data.itemList.Count; i++)
                {
                    for (int j = 0; j < dataDead.data.itemList[i].priority; j++)
                    {
                        itemDropRandomList.Add(dataDead.data.itemList[i].item);
                    }
                }
                _type = itemDropRandomList[Random.Range(0, itemDropRandomList.Count)];
            }
        }

        // An item list may name None, in which case the roll gives no drop.
        if (_type == TypeItem.None) return;
   
        CoinBehaviours _item = null;
        GameObject _prefabs = null;
        int value = 0;

        // The base value rises by one every five levels: levels 0 to 4 give 1, and level 12 gives
        // 3.
        value = (dataDead.level/ 5) + 1;
        switch (dataDead.data.typeZombie)
        {
            case ZombieData.ZombieType.WeakZombie:
                value = value;
                break;
            case ZombieData.ZombieType.NormalZombie:
            case ZombieData.ZombieType.RangerZombie:
                // Example at base 3: Normal or Ranger gives 3 + 1 + 1 = 5, Strong 6, Special 9,
                // Boss 30; Weak and Underground keep 3.
                value = value + (value / 2) + 1;
                break;
            case ZombieData.ZombieType.StrongZombie:
                value = value * 2;             
                break;
            case ZombieData.ZombieType.SpecialZombie:
                value = value * 3;
                break;
            case ZombieData.ZombieType.Boss:
                value = value * 10;
                break;
            case ZombieData.ZombieType.Underground:
                value = value ;
                break;
        }
        // The boost doubles after the type multiplier, e.g. 5 becomes 10.
        if (dataDead.isBoost)
            value *= 2;

        switch (_type)
        {
            case TypeItem.Coin:
                _prefabs = fxCoinPrefabs;
                break;
            case TypeItem.Diamond:
                _prefabs = fxGemPrefabs;
                // A diamond drop is roughly halved, e.g. 10 becomes 6; potions always give 1,
                // whatever the zombie.
                value = (value / 2) + 1;
                break;
            case TypeItem.HealthItem:
                _prefabs = fxHpPotionPrefabs;
                value = 1;
                break;
            case TypeItem.StaminaItem:
                _prefabs = fxStPotionPrefabs;
                value = 1;
                break;
        }

        // Spawns 0.3 units above the death point, using the coin prefab's rotation for every type;
        // sorting is then based on the death point's y.
        _item = SmartPool.Spawn(_prefabs, new Vector3(dataDead.positionDead.x, dataDead.positionDead.y + 0.3f), fxCoinPrefabs.transform.rotation).GetComponent<CoinBehaviours>();
        _item.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(dataDead.positionDead.y);
        _item.InitialCoin(value);
    }

    IEnumerator DelayCheckZombieDead(DataZombieDead data)
    {
        yield return new WaitForSeconds(0.5f);
        TotalZombieKill++;
        // Underground kills do not trigger the wave's remaining-zombie check.
        if(data.data.typeZombie != ZombieData.ZombieType.Underground) //Ground Element
        gameWaveController.CheckZombieRemain();
        int _expReward = RPGSys.ExpRewardZombieDie(data.data.typeZombie, data.level);
        // bonusExp is a percentage and its share is truncated to int: a reward of 40 with a bonus
        // of 25 gives 40 + 10 = 50.
        Exp += _expReward + (int)(_expReward * abilitiesController.GetAbilities.bonusExp / 100f);
    }
    #endregion

    #region Calculate Value Skill

    private bool CheckProbabilityShowAdsSkill()
    {
        // E.g. a probabilityAdsSkill of 10 gives about a 10% chance per level-up.
        return Random.Range(0f, 100f) < probabilityAdsSkill;
    }
    #endregion
}
