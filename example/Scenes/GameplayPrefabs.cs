/*
 * Builds every gameplay prefab in code and registers each one under a Resources path, so the scene
 * builder and the prefabs themselves can fetch one another through Get. Register runs the builders
 * in dependency order. Effects and floating numbers come first, then the flying rewards, drops,
 * explosion box, rocket, pumpkin and air spawner, then the seven characters, the seven zombie
 * kinds and two backgrounds. Each later builder looks up earlier ones with Get. The first
 * character's path also serves as a marker that registration has happened, so a second call in the
 * same world returns at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The gameplay prefabs, registered under their Resources paths as the project's prefab assets would be:
    /// Characters/Char_&lt;Name&gt; (seven), Zombies/Zombie_&lt;Kind&gt; (one per ZombieData.ZombieType, named in Map/MapNN),
    /// Backgrounds/Env_BackgroundNN, and under Gameplay/ the drops, flying rewards, pumpkin, rocket, air spawner,
    /// sun, floating numbers and effects the scene's components hold.
    /// </summary>
    internal static class GameplayPrefabs
    {
        /// <summary>Each character's weapon, as its shop config (Data/Shop/ConfigShop_&lt;Name&gt;.weaponType) names it.</summary>
        static readonly (CharacterName name, string weapon)[] characters =
        {
            (CharacterName.Charlotte, "Pistol"), (CharacterName.Alisa, "ShotGun"), (CharacterName.Kito, "Melee"),
            (CharacterName.Jame, "MachineGun"), (CharacterName.Hikari, "Scythe"), (CharacterName.Elise, "Archer"),
            (CharacterName.Ichiko, "Melee"),
        };

        /// <summary>A prefab registered here (Resources.Load of a path this class registers).</summary>
        public static GameObject Get(string path) => Resources.Load<GameObject>(path) ?? throw new InvalidOperationException("Missing prefab " + path);

        /// <summary>Registers every gameplay prefab, once per world (a reset clears them).</summary>
        public static void Register()
        {
            // Char_Charlotte is registered only by the character loop, which runs after effects
            // and items, so its presence means an earlier call got that far. Without this check, a
            // second Register in the same world would build every prefab again.
            if (Resources.Load<GameObject>("Characters/Char_Charlotte") != null) return;
            // Effects must run first. Items, Character and Zombie fetch FxItemHit, FxExplosion,
            // the hurt effects and the floating numbers with Get, which throws
            // InvalidOperationException for a path that is not yet registered.
            Effects();
            Items();
            // Each tuple gives one Char_<Name> prefab with the weapon its entry names. Kito and
            // Ichiko both get Melee.
            foreach (var (name, weapon) in characters) Character(name, weapon);
            // The float becomes the zombie's rangeAttack and the enum its typeDamage. Ranger gets
            // 3, Boss 1.5, Strong 1.2 and the other four 1.
            Zombie("Weak", 1f, TypeDamageZombie.Normal);
            Zombie("Normal", 1f, TypeDamageZombie.Normal);
            Zombie("Ranger", 3f, TypeDamageZombie.Normal);
            Zombie("Strong", 1.2f, TypeDamageZombie.Stun);
            // Only Special rotates (RotateZombie plus an SMBZombieRotate on its Attack state).
            // Only Boss uses the NoHead death effect, and only Underground gets the Underground
            // tag.
            Zombie("Special", 1f, TypeDamageZombie.Posion, rotate: true);
            Zombie("Boss", 1.5f, TypeDamageZombie.Stun, dead: TypeEffectDead.NoHead);
            Zombie("Underground", 1f, TypeDamageZombie.Normal, underground: true);
            // Index 1 becomes Env_Background01 with forest sprites, and index 2 becomes
            // Env_Background02 with city sprites.
            Background(1, "forest");
            Background(2, "city");
        }

        /// <summary>
        /// Every registration goes through here, and the path passed in is the one Get later loads
        /// with Resources.Load.
        /// </summary>
        static void Add(string path, GameObject prefab) => EngineHost.RegisterPrefab(path, prefab);

        static void Effects()
        {
            // The second argument is timeAlive, which sets both the particle duration and the
            // FX_AutoDeactive time. The two hurt effects last 0.4 s and the death effects 1 s.
            Add("Gameplay/FxHurt01", GameplayKit.Effect("FxHurt01", 0.4f));
            Add("Gameplay/FxHurt02", GameplayKit.Effect("FxHurt02", 0.4f));
            // FxShot gets FxBulletFallSound before it is registered, so the stored prefab already
            // carries that component.
            GameObject shot = GameplayKit.Effect("FxShot", 0.5f);
            shot.AddComponent<FxBulletFallSound>();
            Add("Gameplay/FxShot", shot);
            Add("Gameplay/FxBoostHit", GameplayKit.Effect("FxBoostHit", 0.5f));
            Add("Gameplay/FxRangeHit", GameplayKit.Effect("FxRangeHit", 0.5f));
            // Passing false leaves out FXSortingLayerBaseOnYAxis. FxRangeSwing, FxItemHit, both
            // pick-up effects and the sun are the effects built without it.
            Add("Gameplay/FxRangeSwing", GameplayKit.Effect("FxRangeSwing", 0.5f, false));
            Add("Gameplay/FxZombieDeadHead", GameplayKit.Effect("FxZombieDeadHead", 1f));
            Add("Gameplay/FxZombieDeadNoHead", GameplayKit.Effect("FxZombieDeadNoHead", 1f));
            Add("Gameplay/FxBoostEnd", GameplayKit.Effect("FxBoostEnd", 0.5f));
            Add("Gameplay/FxItemHit", GameplayKit.Effect("FxItemHit", 0.5f, false));
            Add("Gameplay/FxPickUpCoin", GameplayKit.Effect("FxPickUpCoin", 1f, false));
            Add("Gameplay/FxPickUpGem", GameplayKit.Effect("FxPickUpGem", 1f, false));
            Add("Gameplay/FxExplosion", GameplayKit.Effect("FxExplosion", 1f));
            // The sun is an unsorted 3 s effect with a text child, so it has a readable line while
            // it is active.
            GameObject sun = GameplayKit.Effect("Sun", 3f, false);
            Kit.Text(sun.transform, "SunLabel", "The sun rises");
            Add("Gameplay/Sun", sun);
            // All four floating number prefabs come from one builder. Only their names differ: the
            // character takes Hurt, Hp and St, and the upgrade manager takes Ap, Hp and St.
            Add("Gameplay/HurtNumber", GameplayKit.TextNumberPrefab("HurtNumber"));
            Add("Gameplay/HpNumber", GameplayKit.TextNumberPrefab("HpNumber"));
            Add("Gameplay/StNumber", GameplayKit.TextNumberPrefab("StNumber"));
            Add("Gameplay/ApNumber", GameplayKit.TextNumberPrefab("ApNumber"));
        }

        /// <summary>Drops, the rewards flying to the HUD, the pumpkin, the rocket and the air spawner.</summary>
        static void Items()
        {
            // Each flying reward must exist before the drops below, because they fetch it by path.
            Add("Gameplay/CoinFly", Fly("CoinFly", EventID.COIN_ADD));
            Add("Gameplay/GemFly", Fly("GemFly", EventID.GEM_ADD));
            Add("Gameplay/HpPotionFly", Fly("HpPotionFly", EventID.HPPOTION_ADD));
            Add("Gameplay/StPotionFly", Fly("StPotionFly", EventID.STPOTION_ADD));
            // Each drop is paired with the flying reward it sends and the TypeGUI bar it heads
            // for. GameplayScene places ConvertCanvasToWorldSpace points with these same four
            // TypeGUI values (the coin and gem counters, and the two potion buttons).
            Add("Gameplay/DropCoin", Drop("DropCoin", "Gameplay/CoinFly", TypeGUI.CoinBar));
            Add("Gameplay/DropGem", Drop("DropGem", "Gameplay/GemFly", TypeGUI.GemBar));
            Add("Gameplay/DropHpPotion", Drop("DropHpPotion", "Gameplay/HpPotionFly", TypeGUI.HealthPotionBar));
            Add("Gameplay/DropStPotion", Drop("DropStPotion", "Gameplay/StPotionFly", TypeGUI.StaminaPotionBar));

            // The explosion box is registered before the rocket is built. The rocket holds this
            // same object through the local variable and does not load it back by path.
            GameObject box = EngineHost.NewPrefab("ExplosionBox");
            BoxCollider2D trigger = box.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            // This is a 2.5 by 3 trigger area with timeLife 0.5. ZombieMask is 1 << 9 = 512, the
            // bit for layer 9 only.
            trigger.size = new Vector2(2.5f, 3f);
            ExplosionBox explosion = box.AddComponent<ExplosionBox>();
            explosion.timeLife = 0.5f;
            explosion.layerInteract = GameplayKit.ZombieMask;
            Add("Gameplay/ExplosionBox", box);

            GameObject rocket = EngineHost.NewPrefab("Rocket");
            RocketAirCratf aircraft = rocket.AddComponent<RocketAirCratf>();
            // FxExplosion was registered in Effects, so this Get succeeds. If Items ran before
            // Effects, it would throw here.
            aircraft.effectExplosion = Get("Gameplay/FxExplosion");
            aircraft.boxEplosion = box;
            aircraft.speed = 12f;
            Add("Gameplay/Rocket", rocket);

            Add("Gameplay/Pumpkin", Pumpkin());

            GameObject air = EngineHost.NewPrefab("AirSpawner");
            ZombieSpawnFromAir spawner = air.AddComponent<ZombieSpawnFromAir>();
            spawner.heightDrop = 6f;
            spawner.speedDrop = 5f;
            Add("Gameplay/AirSpawner", air);
        }

        /// <summary>
        /// All four flying rewards share CoinFly, speed 10 and the FxItemHit effect; only eventID
        /// tells them apart.
        /// </summary>
        static GameObject Fly(string name, EventID id)
        {
            GameObject go = EngineHost.NewPrefab(name);
            CoinFly fly = go.AddComponent<CoinFly>();
            fly.eventID = id;
            fly.hitEffect = Get("Gameplay/FxItemHit");
            fly.speed = 10f;
            return go;
        }

        /// <summary>A drop: its particles land 0.3 s after it appears and send one flying reward to the HUD bar.</summary>
        static GameObject Drop(string name, string fly, TypeGUI bar)
        {
            // A drop is itself a sorted 1 s pooled effect. CoinBehaviours on it holds the flying
            // prefab that Get returns for the path passed in, plus the bar to aim at.
            GameObject go = GameplayKit.Effect(name, 1f);
            CoinBehaviours coin = go.AddComponent<CoinBehaviours>();
            coin.prefabCoin = Get(fly);
            coin.typeGUI = bar;
            return go;
        }

        /// <summary>The flying pumpkin: tapped (a collider for OnMouseDown) it gives its reward; "disappear" hides it.</summary>
        static GameObject Pumpkin()
        {
            GameObject go = EngineHost.NewPrefab("Pumpkin");
            Animator anim = go.AddComponent<Animator>();
            // Fly shows the label and Disappear hides it. The disappear trigger reaches Disappear
            // from any state. Neither state names a next state, so each one holds until it is left
            // by a transition.
            anim.AddState("Fly", 1f, null, StateClip.Make(show: new[] { "PumpkinLabel" }));
            anim.AddState("Disappear", 1f, null, StateClip.Make(hide: new[] { "PumpkinLabel" }));
            anim.AddTransition("Disappear", "disappear");
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("pumpkin");
            go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            // The looping Trail particle system under the pumpkin becomes its effectFly.
            GameObject trail = Kit.Obj("Trail", go.transform);
            ParticleSystem.MainModule main = trail.AddComponent<ParticleSystem>().main;
            main.loop = true;
            Pumpkin pumpkin = go.AddComponent<Pumpkin>();
            pumpkin.effectPickUpCoin = Get("Gameplay/FxPickUpCoin");
            pumpkin.effectPickUpGem = Get("Gameplay/FxPickUpGem");
            pumpkin.effectFly = trail.GetComponent<ParticleSystem>();
            // There is one color per reward kind, and these five match the colors set on
            // UITextItemPickUp in GameplayScene.
            pumpkin.healthColor = Color.red;
            pumpkin.stamimaColor = Color.green;
            pumpkin.coinColor = Color.yellow;
            pumpkin.gemColor = Color.cyan;
            pumpkin.supportRocketColor = Color.magenta;
            // The StateClips find PumpkinLabel by this name under the pumpkin when their state is
            // entered. If it is renamed, Set finds nothing and silently skips the show and hide.
            Kit.Text(go.transform, "PumpkinLabel", "Pumpkin");
            return go;
        }

        // ---- characters ----

        /// <summary>
        /// A character: tag Player at the origin, an Animator with the states the code triggers, HealthCharacter,
        /// CharacterController with its effects and numbers, and the weapon child its shop config names.
        /// </summary>
        static void Character(CharacterName name, string weapon)
        {
            GameObject go = EngineHost.NewPrefab("Char_" + name);
            // Layer 10 lies outside ZombieMask, which covers layer 9 only, so anything filtered
            // with that mask leaves the character out.
            go.tag = "Player";
            go.layer = 10;
            CharacterAnimator(go.AddComponent<Animator>());
            // Sprite and sound names come from the enum name, e.g. char_Charlotte and
            // die_Charlotte for CharacterName.Charlotte.
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("char_" + name);
            go.AddComponent<HealthCharacter>();
            CharacterController cc = go.AddComponent<CharacterController>();
            cc.soundDie = Kit.Clip("die_" + name);
            // TextPos is an empty child 2.2 units above the character's origin, handed to
            // CharacterController alongside the three floating number prefabs.
            cc.textPos = Kit.Obj("TextPos", go.transform).transform;
            cc.textPos.localPosition = new Vector3(0f, 2.2f);
            cc.prefabTextHurt = Get("Gameplay/HurtNumber");
            cc.prefabTextHp = Get("Gameplay/HpNumber");
            cc.prefabTextSt = Get("Gameplay/StNumber");
            cc.effectHurt01 = Get("Gameplay/FxHurt01");
            cc.effectHurt02 = Get("Gameplay/FxHurt02");
            // fx is the character's own transform, so every effect child below sits under the
            // character and moves with it.
            Transform fx = go.transform;
            // ChildEffect children start inactive and switch themselves off after their time, e.g.
            // 1.5 s for level up and 3.2 s for the shield. The LastingEffect children further down
            // loop until the code turns them off.
            cc.effectLevelUp = GameplayKit.ChildEffect(fx, "FxLevelUp", 1.5f);
            cc.effectShied = GameplayKit.ChildEffect(fx, "FxShield", 3.2f);
            cc.effectActiveSkill = GameplayKit.ChildEffect(fx, "FxActiveSkill", 1.1f);
            cc.effectActiveSkillRecoverSt = GameplayKit.ChildEffect(fx, "FxRecoverStSkill", 1.1f);
            cc.effectActiveSkillSupportRocket = GameplayKit.ChildEffect(fx, "FxRocketSkill", 0.75f);
            cc.effectActiveSkillTimeRecover = GameplayKit.ChildEffect(fx, "FxTimeSkill", 1.1f);
            cc.effectRecoverHP = GameplayKit.ChildEffect(fx, "FxRecoverHp", 1f);
            cc.effectRecoverST = GameplayKit.ChildEffect(fx, "FxRecoverSt", 1f);
            cc.effectRescure = GameplayKit.ChildEffect(fx, "FxRescue", 1f);
            cc.effectSkillReduceDamage = GameplayKit.LastingEffect(fx, "FxReduceDamage");
            cc.effectSkillBoostAttack = GameplayKit.LastingEffect(fx, "FxBoostAttack");
            cc.effectSkillBoostLongRange = GameplayKit.LastingEffect(fx, "FxLongRange");
            cc.effectGetPoison = GameplayKit.LastingEffect(fx, "FxPoison");
            // The weapon is built last. Weapon fetches FxShot, FxBoostHit, FxRangeHit and
            // FxRangeSwing with Get, so Effects must have run.
            Weapon(go.transform, weapon);
            // For Alisa this path is Characters/Char_Alisa.
            Add("Characters/Char_" + name, go);
        }

        /// <summary>
        /// Triggers Hurt, Attack, Dead, Awaken01, Awaken02; bool Move; int Combo (read by the attack clips only). The walk
        /// and awaken clips' events call CharacterController's FootStepSound and ActiveSkillAnimation01/02Sound.
        /// </summary>
        static void CharacterAnimator(Animator anim)
        {
            // Each AddState takes a name, a length in seconds, the state to move to when that
            // length runs out (none when omitted or null), and an optional behaviour. Idle, Move
            // and Dead have no next state, so they hold.
            anim.AddState("Idle", 1f);
            anim.AddState("Move", 1f, null, StateClip.Make(message: "FootStepSound"));
            // Attack and Hurt (0.3 s) and the two Awaken states (1.1 s and 0.75 s) fall back to
            // Idle when their time is up. SMBChracterAttack is Attack's behaviour.
            anim.AddState("Attack", 0.3f, "Idle", ScriptableObject.CreateInstance<SMBChracterAttack>());
            anim.AddState("Hurt", 0.3f, "Idle");
            anim.AddState("Dead", 1f);
            anim.AddState("Awaken01", 1.1f, "Idle", StateClip.Make(message: "ActiveSkillAnimation01Sound"));
            anim.AddState("Awaken02", 0.75f, "Idle", StateClip.Make(message: "ActiveSkillAnimation02Sound"));
            // A transition with only a target and a parameter has no source state, so the Dead,
            // Awaken01 and Awaken02 triggers fire from any state.
            anim.AddTransition("Dead", "Dead");
            anim.AddTransition("Awaken01", "Awaken01");
            anim.AddTransition("Awaken02", "Awaken02");
            // Attack fires from Idle, Move, Attack and Hurt, so an attack can cut into a hurt and
            // can restart itself. The Hurt trigger below is not listed from Hurt, so a second hit
            // during a hurt does not restart it.
            foreach (string from in new[] { "Idle", "Move", "Attack", "Hurt" })
            {
                anim.AddTransition("Attack", "Attack", 1, from);
            }
            foreach (string from in new[] { "Idle", "Move", "Attack" })
            {
                anim.AddTransition("Hurt", "Hurt", 1, from);
            }
            // The bool Move switches Idle to Move when 1 and Move to Idle when 0. A Move set
            // during Attack or Hurt takes effect only once that state has returned to Idle after
            // 0.3 s.
            anim.AddTransition("Move", "Move", 1, "Idle");
            anim.AddTransition("Idle", "Move", 0, "Move");
        }

        /// <summary>The weapon child: its ray starts at the character's x and y 0.5 (1 up, offset -0.5), across every zombie lane.</summary>
        static void Weapon(Transform parent, string type)
        {
            GameObject go = Kit.Obj("Weapon", parent);
            // The weapon child sits 0.4 left of and 1 above the character's origin.
            go.transform.localPosition = new Vector3(-0.4f, 1f);
            GameObject shot = Get("Gameplay/FxShot"), boostHit = Get("Gameplay/FxBoostHit"), rangeHit = Get("Gameplay/FxRangeHit");
            WeaponController weapon;
            switch (type)
            {
                case "Pistol":
                case "Archer":
                    // Archer shares the Pistol branch. The conditional assigns an ArcherController
                    // to a PistolController variable, so it must derive from it, and the is-test
                    // then adds Archer's Fire damage type and 30 ignore percentage.
                    PistolController pistol = type == "Pistol" ? go.AddComponent<PistolController>() : go.AddComponent<ArcherController>();
                    pistol.effectShot = shot;
                    pistol.prefEffectAttackBoostGetHit = boostHit;
                    pistol.prefEffectRangeBoostGetHit = rangeHit;
                    if (pistol is ArcherController archer)
                    {
                        archer.typeSpecialDamage = TypeDamagePlayer.Fire;
                        archer.percentageIngmoreDamage = 30f;
                    }
                    weapon = pistol;
                    break;
                case "ShotGun":
                    ShotGunController shotgun = go.AddComponent<ShotGunController>();
                    shotgun.effectShot = shot;
                    shotgun.prefEffectAttackBoostGetHit = boostHit;
                    shotgun.preEffectLongRangeHit = rangeHit;
                    // The shotgun's extra setting is rangeSpread 1.5. It is the only branch that
                    // fills preEffectLongRangeHit instead of prefEffectRangeBoostGetHit.
                    shotgun.rangeSpread = 1.5f;
                    weapon = shotgun;
                    break;
                case "MachineGun":
                    MachineGunController gun = go.AddComponent<MachineGunController>();
                    gun.effectShot = shot;
                    gun.prefEffectAttackBoostGetHit = boostHit;
                    gun.prefEffectRangeBoostGetHit = rangeHit;
                    gun.numberChain = 3;
                    gun.speedChain = 0.05f;
                    weapon = gun;
                    break;
                // Melee and Scythe get no shot effect. They take FxRangeSwing as
                // prefEffectRangeBoost and a timeCombo of 1.
                case "Melee":
                    MeleeController melee = go.AddComponent<MeleeController>();
                    melee.prefEffectAttackBoostGetHit = boostHit;
                    melee.prefEffectRangeBoost = Get("Gameplay/FxRangeSwing");
                    melee.timeCombo = 1f;
                    weapon = melee;
                    break;
                case "Scythe":
                    ScytheWeaponController scythe = go.AddComponent<ScytheWeaponController>();
                    scythe.prefEffectAttackBoostGetHit = boostHit;
                    scythe.prefEffectRangeBoost = Get("Gameplay/FxRangeSwing");
                    scythe.timeCombo = 1f;
                    weapon = scythe;
                    break;
                default:
                    // Any weapon string not listed throws, so a new entry in characters needs a
                    // case here first.
                    throw new ArgumentException("Unknown weapon " + type);
            }
            // Settings that every branch shares are set through the common WeaponController after
            // the switch. Sounds are named by weapon type, e.g. weapon_Pistol and hit_Pistol, so
            // Kito and Ichiko both use the Melee clips.
            weapon.layerMask = GameplayKit.ZombieMask;
            weapon.rangeBonus = 2f;
            weapon.weaponSound = Kit.Clip("weapon_" + type);
            weapon.weaponHit = Kit.Clip("hit_" + type);
        }

        // ---- zombies ----

        /// <summary>
        /// A zombie of one kind (its ZombieData under Data/Zombies/): layer Zombie, a collider tall enough for the weapon ray
        /// from every lane, HealthController, ZombieBehaviours, the Fx_ZombieBoost child, a health label and its animator.
        /// </summary>
        static void Zombie(string kind, float range, TypeDamageZombie damage, bool rotate = false, bool underground = false, TypeEffectDead dead = TypeEffectDead.Head)
        {
            // The data asset is loaded by kind, e.g. Data/Zombies/Boss, and its health becomes the
            // HealthController's MaxHealth.
            ZombieData data = Kit.Asset<ZombieData>("Data/Zombies/" + kind);
            GameObject go = EngineHost.NewPrefab("Zombie_" + kind);
            go.layer = GameplayKit.ZombieLayer;
            // Only the Underground kind is given a tag here.
            if (underground) go.tag = "Underground";
            ZombieAnimator(go.AddComponent<Animator>(), rotate, dead);
            go.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("zombie_" + kind);
            go.AddComponent<HealthController>().MaxHealth = data.health;
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            // With height 2.6 and offset 0.5, the box spans from 0.8 below to 1.8 above the
            // zombie's origin (0.5 − 1.3 and 0.5 + 1.3).
            box.size = new Vector2(0.8f, 2.6f);
            box.offset = new Vector2(0f, 0.5f);
            ZombieBehaviours zombie = go.AddComponent<ZombieBehaviours>();
            zombie.baseZombieData = data;
            zombie.rangeAttack = range;
            // Every kind gets timeBetweenAttack 1.5 and the same two death effects; only range,
            // damage type, rotation, tag and death style vary.
            zombie.timeBetweenAttack = 1.5f;
            zombie.typeDamage = damage;
            zombie.effectDeadHead = Get("Gameplay/FxZombieDeadHead");
            zombie.effectDeadNoHead = Get("Gameplay/FxZombieDeadNoHead");
            if (rotate) go.AddComponent<RotateZombie>();
            // Fx_ZombieBoost starts inactive, and FxBoostEnd is set as its fxDestroy.
            GameObject boost = Kit.Obj("Fx_ZombieBoost", go.transform);
            boost.AddComponent<ParticleSystem>();
            boost.AddComponent<Fx_ZombieBoost>().fxDestroy = Get("Gameplay/FxBoostEnd");
            boost.SetActive(false);
            // The label is named after the kind and sits 2.4 up, above the collider's 1.8 top.
            // HealthLabel rewrites it every frame as current/max, e.g. 40/100.
            Text label = Kit.Text(go.transform, kind);
            label.transform.localPosition = new Vector3(0f, 2.4f);
            go.AddComponent<HealthLabel>().text = label;
            Add("Zombies/Zombie_" + kind, go);
        }

        /// <summary>
        /// Idle (entry), Walk (bool Move), Attack and Hurt (triggers, from Idle/Walk/Attack), Dead from any state
        /// (SMBZombieDead) then Deactive (SMBDeactive returns it to the pool).
        /// </summary>
        static void ZombieAnimator(Animator anim, bool rotate, TypeEffectDead deadEffect)
        {
            // Each zombie prefab gets its own SMBZombieDead carrying the death effect chosen for
            // that kind.
            SMBZombieDead dead = ScriptableObject.CreateInstance<SMBZombieDead>();
            dead.typeEffectDead = deadEffect;
            anim.AddState("Idle", 1f);
            anim.AddState("Walk", 1f);
            anim.AddState("Attack", 0.5f, "Idle", rotate ? ScriptableObject.CreateInstance<SMBZombieRotate>() : null);
            anim.AddState("Hurt", 0.3f, "Idle");
            // Dead lasts 1 s and then moves to Deactive, which after 0.1 s moves to Idle, so the
            // animator ends in Idle once SMBDeactive has run.
            anim.AddState("Dead", 1f, "Deactive", dead);
            anim.AddState("Deactive", 0.1f, "Idle", ScriptableObject.CreateInstance<SMBDeactive>());
            anim.AddTransition("Dead", "Dead");
            // The same bool Move drives the Walk state here, while the character's animator names
            // that state Move.
            anim.AddTransition("Walk", "Move", 1, "Idle");
            anim.AddTransition("Idle", "Move", 0, "Walk");
            // Unlike on the character, a zombie's Attack and Hurt both fire from Idle, Walk and
            // Attack but never from Hurt, so neither restarts a hurt.
            foreach (string from in new[] { "Idle", "Walk", "Attack" })
            {
                anim.AddTransition("Attack", "Attack", 1, from);
                anim.AddTransition("Hurt", "Hurt", 1, from);
            }
        }

        // ---- backgrounds ----

        /// <summary>Env_BackgroundNN: a far and a near layer, each a ParrallaxSpriteController tiling one wide sprite.</summary>
        static void Background(int index, string theme)
        {
            // The "00" format pads the index to two digits: 1 gives Env_Background01.
            GameObject go = EngineHost.NewPrefab("Env_Background" + index.ToString("00"));
            // Far sits 10 units back and 2 units up; Near sits at the prefab's origin.
            foreach (var (layer, z, y) in new[] { ("Far", 10f, 2f), ("Near", 0f, 0f) })
            {
                GameObject part = Kit.Obj(layer, go.transform);
                part.transform.localPosition = new Vector3(0f, y, z);
                ParrallaxSpriteController parallax = part.AddComponent<ParrallaxSpriteController>();
                // Names follow theme and layer, e.g. bg_city_near for the texture and
                // mat_bg_city_near for its material.
                var texture = new Texture2D(1, 1) { name = "bg_" + theme + "_" + layer.ToLowerInvariant() };
                parallax.sprites = new[] { Sprite.Create(texture, new Rect(0f, 0f, 2000f, 1000f), new Vector2(0.5f, 0.5f)) };
                parallax.spriteMaterial = new Material { name = "mat_" + texture.name };
                parallax.sortingLayerName = "Background";
                parallax.typeSpawn = ParrallaxSpriteController.Type.Continuous;
                parallax.numberInitial = 3;
            }
            Add("Backgrounds/Env_Background" + index.ToString("00"), go);
        }
    }
}
