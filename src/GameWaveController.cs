/*
 * Runs the endless sequence of spawn turns across maps: each turn gets an experience budget, turns
 * it into a weighted random list of zombie prefabs, spawns them over the turn's time inside a
 * ground box around the player, and counts deaths down to decide when the turn ends. Control moves
 * through coroutines: WaitForNextTurn advances the counters and starts SpawningZombie; deaths call
 * CheckZombieRemain, which leads to EndTurnProcess and either the second turn of the same wave or
 * NextWave. After a wave the character walks on, and NextWaveProcess recomputes the box and starts
 * the next turn. The last turn of a map adds its bosses and switches to the next map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameWaveController : MonoBehaviour
{
    /// <summary>
    /// Where a zombie enters: the left or right edge of the ground box, or through the air spawner.
    /// </summary>
    private enum TypeSpawn
    {
        Left,
        Righ,
        Air
    }

    public GameObject effectSun;
    public GameObject airSpawner;

    private int currentTurn; // Total turn, begin from 0
    private int currentMapIndex; // Current map in Scene
    private int currentTurnInMap; // From 0 to 3,6 or 9 in map
    private MapConfig currentMapConfig; // Current map to play with each Map Index

    private MapDataController mapDataController; // Loading raw data of map is prepared before

    private List<GameObject> randomEnemyList; // Random from data of Map, Enemy with higher priority will appear more 
    private List<GameObject> zombieListWillSpawn; // Number things to spawning in each turn, caculate each turn
    private int numberZombieRemain; // Number things remain alive
    private float timeWaitingRandom; // Random time for next zombie will appear

    private Transform playerTranform;
    private UIGameplayController uiGameplay;
    private SkillSupportManager supportSkills;
    private BackgroundManager backgroundManager;
    private RewardPlayerController rewardPlayerController;

    /// <summary>
    /// Most zombies of a turn allowed alive at once, read from the player's limitedZombie ability
    /// in Start.
    /// </summary>
    private int limitedZombieEachturn;
    /// <summary>
    /// Zombies spawned so far this turn; reset to 0 when the turn's count reaches zero.
    /// </summary>
    private int numberZombieSpawedInTurn;

    public float widthGroundY = 2;
    public float widthGroundX = 15;

    private readonly float timeWaitForNextTurn = 4f;
    private readonly float timeWaitForStartGame = 4f;

    /// <summary>
    /// Two turns make a wave by integer division: turns 1 and 2 give wave 1, turns 3 and 4 give
    /// wave 2.
    /// </summary>
    public int CurrenWave { get { return (currentTurn + 1)/2; } }
    public int CurrentTurn { get { return currentTurn; } }
    /// <summary>
    /// Valid only after WaitForNextTurn has moved currentTurnInMap up from its starting -1.
    /// </summary>
    private MapConfig.TurnConfig CurrentTurnConfig { get { return currentMapConfig.turnConfigs[currentTurnInMap]; } }
    /// <summary>
    /// Caches the player's transform on first use, falling back to a lookup by the Player tag;
    /// WaitForSunDestroy and WaitForNextWave read the field directly and rely on this getter having
    /// run, which GetPositionGroundBox in Start does.
    /// </summary>
    private Transform PlayerTranfrom
    {
        get
        {
            if (playerTranform == null)
            {
                playerTranform = GameManager.Instance.Player.transform;
                if (playerTranform == null)
                {
                    playerTranform = GameObject.FindGameObjectWithTag("Player").transform;
                }
            }
            return playerTranform;
        }
    }
    /// <summary>
    /// BL and BR lie on the lower edge (player y minus half the height), AL and AR on the upper
    /// edge; L corners sit at player x minus half the width, R corners at plus.
    /// </summary>
    public Vector3 PosGroundBL { get; private set; }
    public Vector3 PosGroundBR { get; private set; }
    public Vector3 PosGroundAL { get; private set; }
    public Vector3 PosGroundAR { get; private set; }

    private void Awake()
    {
        randomEnemyList = new List<GameObject>();
        zombieListWillSpawn = new List<GameObject>();
        uiGameplay = FindObjectOfType<UIGameplayController>();
        supportSkills = FindObjectOfType<SkillSupportManager>();
        backgroundManager = FindObjectOfType<BackgroundManager>();
        rewardPlayerController = FindObjectOfType<RewardPlayerController>();
        mapDataController = FindObjectOfType<MapDataController>();
        currentTurn = 0;
        // -1 so the first increment in WaitForNextTurn lands on turn 0 of map 0, while currentTurn
        // becomes 1.
        currentTurnInMap = -1;
        currentMapIndex = 0;
        currentMapConfig = mapDataController.LoadMap(currentMapIndex);
    }

    private void Start()
    {
        GetPositionGroundBox();
        // Reading GetAbilities here also makes AbilityCharacterController build its working
        // abilities and cache its references.
        limitedZombieEachturn = FindObjectOfType<AbilityCharacterController>().GetAbilities.limitedZombie;
        StartCoroutine(CoroutineWaitForStartGame());
    }

    private IEnumerator CoroutineWaitForStartGame()
    {
        yield return new WaitForSeconds(timeWaitForStartGame);
        NextTurn();
    }

    public void ActiveEffectPushingZombie()
    {
        // Lengthens the gap before the next spawn by 0.6 s while zombies are pushed back.
        timeWaitingRandom += 0.6f;
        EventGameHandleExtension.PostEvent(this, EventID.PUSH_BACK);
    }

    public void SpawnZombieFromHold(GameObject zombiePref, Vector3 positionSpawn)
    {
        ZombieBehaviours zombie = SmartPool.Spawn(zombiePref, positionSpawn, Quaternion.identity).GetComponent<ZombieBehaviours>();
        // Spawned without the boost roll that edge spawns get.
        zombie.InitialZombie(currentTurn);
    }

    public bool IsEndTurn()
    {
        return numberZombieRemain == 0;
    }

    private IEnumerator SpawningZombie()
    {
        CaculateZombiesWillSpawn(currentTurn);

        float _totalTime = CurrentTurnConfig.timeSpawn;
        float _totalZombieWillSpawn = zombieListWillSpawn.Count;

        float _timer = 0;
        timeWaitingRandom = 0;
        int _order = 0;
        while (_order < zombieListWillSpawn.Count)
        {
            // While the player is dead nothing spawns, but the loop keeps yielding each frame.
            if (!GameManager.Instance.isPlayerDie)
            {
                if (Time.time > (_timer + timeWaitingRandom))
                {
                    _timer = Time.time;
                    numberZombieSpawedInTurn++;
                    SpawnZombieRandomPosition(zombieListWillSpawn[_order]);
                    _order++;
                    // Each gap is drawn between 0 and twice the mean gap, so spawns spread over
                    // about timeSpawn: 30 s with 15 zombies gives gaps between 0 and 4 s, 2 s on
                    // average.
                    timeWaitingRandom = Random.Range(0, _totalTime * 2 / (_totalZombieWillSpawn));
                    // After each spawn, waits until the number alive is back within the limit.
                    yield return LimitedZombieAppear();
                }
            }
            yield return null;
        }
    }

    private IEnumerator LimitedZombieAppear()
    {
        // Alive is spawned minus counted off, since Count minus numberZombieRemain is how many
        // were counted: 20 planned, 8 spawned and 14 remaining means 6 counted and 2 alive.
        // Underground zombies are counted off as they spawn, so they never hold this back.
        while (numberZombieSpawedInTurn - (zombieListWillSpawn.Count - numberZombieRemain) > limitedZombieEachturn)
        {
            yield return null;
        }
    }

    private void CaculateZombiesWillSpawn(int currentTurn)
    {
        zombieListWillSpawn.Clear();
        int numberExp = RPGSys.ExpEachTurn(currentTurn);

        // On the last turn of a map the bosses' reward is taken out of the budget first, so bosses
        // replace part of the regular zombies.
        if (currentTurnInMap == currentMapConfig.turnConfigs.Count - 1)
        {
            List<GameObject> bossLists = currentMapConfig.bossPrefabs;
            
            for(int i = 0; i < bossLists.Count; i++)
            {
                numberExp -= RPGSys.ExpRewardZombieDie(bossLists[i].GetComponent<ZombieBehaviours>().zombieData.typeZombie, currentTurn);
            }
        }

        // Draws from the priority-weighted list until the budget is used; the last draw may
        // overshoot it, and a budget of 0 or less adds no regular zombies.
        while (numberExp > 0)
        {
            ZombieBehaviours zombieGenerate = randomEnemyList[Random.Range(0, randomEnemyList.Count)].GetComponent<ZombieBehaviours>();
            numberExp -= RPGSys.ExpRewardZombieDie(zombieGenerate.baseZombieData.typeZombie, currentTurn);
            zombieListWillSpawn.Add(zombieGenerate.gameObject);
        }

        if (currentTurnInMap == currentMapConfig.turnConfigs.Count - 1)
        {
            int random = 0;
            List<GameObject> bossLists = currentMapConfig.bossPrefabs;
            for (int i = 0; i < bossLists.Count; i++)
            {
                // Each insert index is at least the previous one and below the boss count, so
                // bosses land among the first entries: with 2 bosses the first goes to 0 or 1 and
                // the second to that index or later.
                random = Random.Range(random, bossLists.Count);
                zombieListWillSpawn.Insert(random, bossLists[i]);
            }
        }

        // Bosses and Underground zombies are included in the count that must reach zero.
        numberZombieRemain = zombieListWillSpawn.Count;
    }

    private void GetPositionGroundBox()
    {
        // The box is centred on the player with z 0: a player at (0, 0) with the default sizes
        // gives BL (-7.5, -1) and AR (7.5, 1).
        PosGroundBL = new Vector3(PlayerTranfrom.position.x - widthGroundX / 2, PlayerTranfrom.position.y - widthGroundY / 2);
        PosGroundBR = new Vector3(PlayerTranfrom.transform.position.x + widthGroundX / 2, PlayerTranfrom.transform.position.y - widthGroundY / 2);
        PosGroundAL = new Vector3(PlayerTranfrom.transform.position.x - widthGroundX / 2, PlayerTranfrom.transform.position.y + widthGroundY / 2);
        PosGroundAR = new Vector3(PlayerTranfrom.transform.position.x + widthGroundX / 2, PlayerTranfrom.transform.position.y + widthGroundY / 2);
    }

    private void InitialRandomZombieList(List<MapConfig.EnemyElement> turnConfig)
    {
        randomEnemyList.Clear();
        foreach (var enemy in turnConfig)
        {
            // Each prefab appears priority times, so priorities 3 and 1 give a 3-in-4 and 1-in-4
            // chance per draw, and priority 0 leaves a prefab out.
            for (int i = 0; i < enemy.priority; i++)
            {
                randomEnemyList.Add(enemy.prefabEnemy);
            }
        }

        if (randomEnemyList.Count == 0)
        {
            Debug.LogError("Zombie don't setting priority!");
        }
    }

    private void SpawnZombieRandomPosition(GameObject zombiePref)
    {
        // An Underground zombie comes up from its hold inside the ground box and is not one the turn waits for (its
        // death is not counted, RewardPlayerController); the sun ends it when the turn is over.
        if (zombiePref.CompareTag("Underground"))
        {
            SpawnZombieFromHold(zombiePref, new Vector3(Random.Range(PosGroundBL.x, PosGroundBR.x), Random.Range(PosGroundBL.y, PosGroundAL.y)));
            CheckZombieRemain();
            return;
        }

        TypeSpawn typeSpawn;

        // probabilitySpawnOnAir is a percentage: with 30, a roll above 30 out of 100 (about 70
        // percent) picks a side, and left or right is then an even chance.
        if (Random.Range(0f, 100f) > CurrentTurnConfig.probabilitySpawnOnAir)
        {
            typeSpawn = Random.Range(0, 2) == 0 ? TypeSpawn.Left : TypeSpawn.Righ;
        }
        else
        {
            typeSpawn = TypeSpawn.Air;
        }
        SpawnZombie(zombiePref, typeSpawn);
    }

    private void SpawnZombie(GameObject zombiePref, TypeSpawn typeSpawn)
    {
        Vector3 positionSpawn = Vector3.zero;

        switch (typeSpawn)
        {
            case TypeSpawn.Left:
                // Edge spawns take the box's x edge and a random y inside it; an Air spawn is left
                // at the origin and handed to ZombieSpawnFromAir below.
                positionSpawn = new Vector3(PosGroundBL.x, Random.Range(PosGroundBL.y, PosGroundAL.y));
                break;
            case TypeSpawn.Righ:
                positionSpawn = new Vector3(PosGroundBR.x, Random.Range(PosGroundBR.y, PosGroundAR.y));
                break;
        }

        ZombieBehaviours zombie = SmartPool.Spawn(zombiePref, positionSpawn, Quaternion.identity).GetComponent<ZombieBehaviours>();
        if (typeSpawn != TypeSpawn.Air)
        {
            // Only edge spawns can be boosted, with a probabilityBoostZombie percent chance.
            if (Random.Range(0f, 100f) < CurrentTurnConfig.probabilityBoostZombie)
            {
                zombie.InitialZombie(currentTurn, true);
            }
            else
            {
                zombie.InitialZombie(currentTurn);
            }
        }
        else
        {
            zombie.InitialZombie(currentTurn);
        }

        // Positive x scale for a zombie left of the player and negative otherwise, mirroring it by
        // side; an Air zombie is judged from its origin position.
        zombie.transform.localScale = zombie.transform.position.x < GameManager.Instance.Player.transform.position.x ? new Vector3(Mathf.Abs(zombie.transform.localScale.x), zombie.transform.localScale.y, zombie.transform.localScale.z) : new Vector3(-Mathf.Abs(zombie.transform.localScale.x), zombie.transform.localScale.y, zombie.transform.localScale.z);

        if (typeSpawn == TypeSpawn.Air)
        {
            ZombieSpawnFromAir airspawner = SmartPool.Spawn(airSpawner, Vector3.zero, Quaternion.identity).GetComponent<ZombieSpawnFromAir>();
            airspawner.InitialZombieForAir(zombie.transform);
        }
    }

    public void CheckZombieRemain()
    {
        // Called once per counted zombie; the turn ends when the count reaches zero or below.
        numberZombieRemain--;

        if (numberZombieRemain <= 0)
        {
            numberZombieSpawedInTurn = 0;
            // Underground zombies still in the scene delay the end of the turn through
            // WaitForSunDestroy.
            if (GameObject.FindGameObjectsWithTag("Underground").Length > 0)
            {
                StartCoroutine(WaitForSunDestroy());
            }
            else
            {
                EndTurnProcess();
            }
        }
    }

    private IEnumerator WaitForSunDestroy()
    {
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Underground");

        for (int i = 0; i < zombies.Length; i++)
        {
            // One sun is spawned, at the player's x and y 2.25, if any Underground zombie still
            // has health; the 4 s wait runs either way.
            if (zombies[i].GetComponent<HealthController>().CurrentHealth > 0)
            {
                SmartPool.Spawn(effectSun, new Vector3(playerTranform.position.x, 2.25f), effectSun.transform.rotation);
                EventGameHandleExtension.PostEvent(this, EventID.ACTIVE_SUN);
                break;
            }
        }

        // wait for sun appear 3s + delay 1 s
        yield return new WaitForSeconds(4f);

        EndTurnProcess();
    }

    private void EndTurnProcess()
    {
        // The extra increment keeps the next map starting on an odd turn: after turn 3 of a
        // three-turn map, currentTurn goes to 4 and WaitForNextTurn makes it 5, wave 3.
        if (currentTurnInMap == (currentMapConfig.turnConfigs.Count - 1))
        {
            NextWave();
            currentTurn++;
        }
        else
        {
            // Otherwise an odd turn is followed by the second turn of the same wave, and an even
            // turn closes the wave.
            if ((currentTurn % 2) == 0)
                NextWave();
            else
                NextTurn();
        }
    }

    private void NextTurn()
    {
        StartCoroutine(WaitForNextTurn());
    }

    private void NextWave()
    {
        AudioManager.Instance.GameplaySound.PlaySoundWaveClear();
        uiGameplay.WaveClear();
        // On the last turn of the map the next background is loaded, and 2 s later the finished
        // map's assets are unloaded and the background switched.
        if (currentTurnInMap == (currentMapConfig.turnConfigs.Count - 1))
        {
            backgroundManager.LoadNewbackground();
            StartCoroutine(WaitForChangeBackground());
        }

        StartCoroutine(WaitForNextWave());
    }

    private IEnumerator WaitForChangeBackground()
    {
        yield return new WaitForSeconds(2);
        mapDataController.UnloadAsset(currentMapConfig);
        backgroundManager.ChangeBackground();
    }

    private IEnumerator WaitForNextWave()
    {
        // One second after the wave clear, support skills are disabled and the character is set
        // moving.
        yield return new WaitForSeconds(1);
        supportSkills.DisableSkill();
        playerTranform.GetComponent<CharacterController>().CharacterMove();
    }

    public void NextWaveProcess()
    {
        EventGameHandleExtension.PostEvent(this, EventID.RECACULATE_CANVAS);
        supportSkills.EnableSkill();

        // After the increment in WaitForNextTurn the coming turn is the map's last, so the boss
        // music and warning come now.
        if (currentTurnInMap == (currentMapConfig.turnConfigs.Count - 2))
        {
            AudioManager.Instance.GameplaySound.PlayBossMusic();
            uiGameplay.Warning();
        }

        // Recomputed because the player may have moved during the wave change.
        GetPositionGroundBox();
        StartCoroutine(WaitForNextTurn());
    }

    private IEnumerator WaitForNextTurn()
    {
        currentTurn++;
        currentTurnInMap++;
        uiGameplay.ChangeWaveNumber(CurrenWave);
        // Past the map's last turn, move to the next map, wrapping to map 0 after numberMap maps,
        // and load its config.
        if (currentTurnInMap >= currentMapConfig.turnConfigs.Count)
        {
            currentTurnInMap = 0;
            currentMapIndex++;

            if (currentMapIndex == mapDataController.numberMap)
            {
                currentMapIndex = 0;
            }
            currentMapConfig = mapDataController.LoadMap(currentMapIndex);
        }

        // Even turns within a map open a wave with a short wait, and the very first turn also
        // shows the ready cue and posts the tutorial event; odd turns show the next-turn UI and
        // wait timeWaitForNextTurn.
        if ((currentTurnInMap % 2) == 0)
        {
            if (currentTurn == 1)
            {
                uiGameplay.Really();
                AudioManager.Instance.GameplaySound.PlaySoundReady();
                yield return new WaitForSeconds(1.5f);
                EventGameHandleExtension.PostEvent(this, EventID.SHOW_TUTORIAL);
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
        }
        else
        {
            uiGameplay.NextTurn();
            yield return new WaitForSeconds(timeWaitForNextTurn);
        }
        // The reward controller learns the spawn time before the weighted list is built and
        // spawning starts.
        rewardPlayerController.NewTurnIncoming(CurrentTurnConfig.timeSpawn);
        InitialRandomZombieList(currentMapConfig.turnConfigs[currentTurnInMap].zombieList);
        StartCoroutine(SpawningZombie());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
        }
    }
}
