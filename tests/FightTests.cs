using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// Scn_Gameplay's fight, drops, waves and maps and pumpkin, and the enemy side's rules:
    /// hits net of armor, one ZOMBIE_DEAD a death, the player hurt but not while protected, the combo ended by a miss.
    /// </summary>
    public class FightTests : GameplayTest
    {
        /// <summary>Every ZOMBIE_DEAD posted since ListenForDeaths.</summary>
        readonly List<DataZombieDead> deaths = new List<DataZombieDead>();

        static GameObject Player => GameManager.Instance.Player;
        static HealthCharacter Health => Player.GetComponent<HealthCharacter>();
        static WeaponController Weapon => Player.GetComponentInChildren<WeaponController>();
        static RewardPlayerController Reward => Object.FindObjectOfType<RewardPlayerController>();
        static GameWaveController Waves => Object.FindObjectOfType<GameWaveController>();

        /// <summary>The zombies a weapon can hit now (on the ground and alive), optionally only the Underground ones or the others.</summary>
        static ZombieBehaviours[] Targets(bool? underground = null) => Object.FindObjectsOfType<ZombieBehaviours>()
            .Where(z => z.GetComponent<Collider2D>().enabled && (underground == null || z.CompareTag("Underground") == underground)).ToArray();

        static int HealthOf(ZombieBehaviours zombie) => zombie.GetComponent<HealthController>().CurrentHealth;

        /// <summary>The zombie a tap on that side (LEFT or RIGHT) hits first: the nearest target within the weapon's reach there.</summary>
        static ZombieBehaviours InReach(string side)
        {
            float x = Player.transform.position.x;
            return Targets().Where(z => (z.transform.position.x < x) == (side == "LEFT") && Mathf.Abs(z.transform.position.x - x) - 0.4f <= Weapon.rangeAttack)
                .OrderBy(z => Mathf.Abs(z.transform.position.x - x)).FirstOrDefault();
        }

        /// <summary>The side where a tap hits a zombie that matches while the other side is empty, else null.</summary>
        static string SideWith(Func<ZombieBehaviours, bool> match)
        {
            foreach (var (side, other) in new[] { ("LEFT", "RIGHT"), ("RIGHT", "LEFT") })
            {
                ZombieBehaviours zombie = InReach(side);
                if (zombie != null && match(zombie) && InReach(other) == null) return side;
            }
            return null;
        }

        static string PickUpText() => GameObject.Find("PickUpText").GetComponent<UnityEngine.UI.Text>().text;

        /// <summary>Unlocks the character, makes it the last one played, then enters gameplay with it.</summary>
        void EnterGameplayAs(CharacterName name, int seed = 1)
        {
            CharacterManagers.Instance.listCharaters[(int)name].UnlockCharacter();
            PlayerPrefs.SetInt("LastCharacterPlay", (int)name);
            EnterGameplay(seed);
        }

        void ListenForDeaths() => GameManager.Instance.RegisterListener(EventID.ZOMBIE_DEAD, (sender, param) => deaths.Add((DataZombieDead)param));

        /// <summary>Runs frames a tenth of a second at a time until done holds; false if it did not within the time.</summary>
        bool Until(Func<bool> done, float seconds)
        {
            for (float t = 0f; t < seconds; t += 0.1f)
            {
                if (done()) return true;
                Run("wait 0.1");
            }
            return done();
        }

        /// <summary>
        /// Strikes the targets as a weapon does (GetHurt, deadly), the Underground ones too unless spared, a quarter second apart,
        /// and takes the first level-up card when the board pauses the game, until done holds; false if it did not in time.
        /// </summary>
        bool KillUntil(Func<bool> done, float seconds, bool spareUnderground = true, ZombieBehaviours spare = null)
        {
            for (float t = 0f; t < seconds; t += 0.25f)
            {
                if (done()) return true;
                foreach (ZombieBehaviours zombie in Targets(spareUnderground ? false : null))
                {
                    if (zombie != spare) zombie.GetHurt(10000, zombie.transform.position);
                }
                if (Time.timeScale == 0f && Object.FindObjectOfType<LevelUpManager>().levelUpContainer.activeSelf) Run("tap Card0");
                Run("wait 0.25");
            }
            return done();
        }

        // ---- Fight a turn ----

        /// <summary>
        /// Charlotte: an attack costs 5 stamina, the next one waits 0.5 s. Zombies come from both ground edges and the air, some
        /// boosted (the effect on, health x1.5 over turn 1's +10%); they reach and hurt the player and die to the taps.
        /// </summary>
        [Fact]
        public void ZombiesComeFromBothSidesAndTheAirHurtThePlayerAndDieToTheAttackButtons()
        {
            EnterGameplay();
            ListenForDeaths();
            int full = Weapon.maxStamina;
            Run("tap LEFT", "tap RIGHT");
            Assert.Equal(full - 5, Weapon.CurrentStamina);
            Run("wait 0.5", "tap RIGHT");
            Assert.True(Weapon.CurrentStamina < full - 5);

            bool left = false, right = false, air = false, boosted = false;
            int lowest = Health.CurrentHealth;
            for (int i = 0; i < 30; i++)
            {
                Run(i % 2 == 0 ? "tap LEFT" : "tap RIGHT");
                for (int j = 0; j < 3; j++)
                {
                    Run("wait 0.25");
                    foreach (ZombieBehaviours zombie in Object.FindObjectsOfType<ZombieBehaviours>())
                    {
                        Vector3 at = zombie.transform.position;
                        left |= at.x < -7f;
                        right |= at.x > 7f;
                        air |= at.y > 1.5f;
                        boosted |= zombie.transform.Find("Fx_ZombieBoost").gameObject.activeSelf
                            && zombie.GetComponent<HealthController>().MaxHealth == Mathf.RoundToInt(zombie.baseZombieData.health * 1.1f * 1.5f);
                    }
                    lowest = Math.Min(lowest, Health.CurrentHealth);
                }
            }
            Assert.True(left && right && air && boosted, $"spawned left {left}, right {right}, from the air {air}, boosted {boosted}");
            Assert.True(lowest < Health.MaxHealth);
            Assert.NotEmpty(deaths);
            Assert.True(Reward.CurrentLevelCharacter > 1 || Reward.Exp > 0);
            Assert.Contains("Text Health: " + Health.CurrentHealth, Screen());
        }

        /// <summary>Each weapon is some character's (GameplayPrefabs); the tapped side's zombies die to it.</summary>
        [Theory]
        [InlineData(CharacterName.Charlotte, typeof(PistolController))]
        [InlineData(CharacterName.Alisa, typeof(ShotGunController))]
        [InlineData(CharacterName.Jame, typeof(MachineGunController))]
        [InlineData(CharacterName.Kito, typeof(MeleeController))]
        [InlineData(CharacterName.Hikari, typeof(ScytheWeaponController))]
        [InlineData(CharacterName.Elise, typeof(ArcherController))]
        public void EachWeaponKillsThroughTheAttackButtons(CharacterName name, Type weapon)
        {
            EnterGameplayAs(name);
            ListenForDeaths();
            Assert.Equal(name, CharacterManagers.Instance.CharacterSelected.config.nameCharacter);
            Assert.Equal(weapon, Weapon.GetType());
            for (int i = 0; i < 20 && deaths.Count == 0; i++) Fight(1);
            Assert.NotEmpty(deaths);
        }

        /// <summary>Kito's sword (attack 30) tapped as fast as it allows (0.6 s) on a Normal zombie (armor 2): 28, 31, 34.</summary>
        [Fact]
        public void SwingsAtTheAttackIntervalClimbTheMeleeCombo()
        {
            EnterGameplayAs(CharacterName.Kito);
            string side = null;
            Assert.True(Until(() => (side = SideWith(z => z.zombieData.typeZombie == ZombieData.ZombieType.NormalZombie)) != null, 20f));
            HealthController health = InReach(side).GetComponent<HealthController>();
            health.MaxHealth = 1000;
            health.CurrentHealth = 1000;
            var hits = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                int before = health.CurrentHealth;
                Run("tap " + side, "wait 0.65");
                hits.Add(before - health.CurrentHealth);
            }
            Assert.Equal(new[] { 28, 31, 34 }, hits);
        }

        /// <summary>Hikari's third scythe swing also sweeps behind her: with nothing there, its hit ahead is still no miss.</summary>
        [Fact]
        public void TheScythesThirdSwingThatHitsAheadIsNoMiss()
        {
            EnterGameplayAs(CharacterName.Hikari, 2);
            int misses = 0;
            GameManager.Instance.RegisterListener(EventID.RESET_COMBO, (sender, param) => misses++);
            string side = null;
            Assert.True(Until(() => (side = SideWith(z => true)) != null, 20f));
            HealthController health = InReach(side).GetComponent<HealthController>();
            health.MaxHealth = 1000;
            health.CurrentHealth = 1000;
            for (int i = 0; i < 3; i++)
            {
                Assert.Null(InReach(side == "LEFT" ? "RIGHT" : "LEFT"));
                int before = health.CurrentHealth;
                Run("tap " + side, "wait 0.75");
                Assert.True(health.CurrentHealth < before);
            }
            Assert.Equal(0, misses);
        }

        // ---- The enemy side's rules ----

        /// <summary>Charlotte's pistol (attack 20) on a Normal zombie (armor 2, 33 health at turn 1): 18 a hit, dead at the second.</summary>
        [Fact]
        public void APistolHitTakesArmorOffAndTheZombieDiesOnceWithOneZombieDead()
        {
            EnterGameplay();
            ListenForDeaths();
            string side = null;
            Assert.True(Until(() => (side = SideWith(z => z.zombieData.typeZombie == ZombieData.ZombieType.NormalZombie)) != null, 20f));
            ZombieBehaviours zombie = InReach(side);
            Assert.Equal(33, HealthOf(zombie));
            Run("tap " + side);
            Assert.Equal(15, HealthOf(zombie));
            Run("wait 0.6", "tap " + side);
            Assert.Equal(0, HealthOf(zombie));
            Run("wait 0.6", "tap " + side, "wait 0.6", "tap " + side);   // at the fallen zombie
            Assert.Single(deaths, d => d.data == zombie.zombieData);
        }

        /// <summary>Elise's arrows set to always burn (Fire): 28 - 2 armor at once, then a fifth of that each half second until dead.</summary>
        [Fact]
        public void TheArchersFireHitBurnsOnUntilTheZombieDies()
        {
            EnterGameplayAs(CharacterName.Elise);
            ListenForDeaths();
            ((ArcherController)Weapon).percentageIngmoreDamage = 100f;
            string side = null;
            Assert.True(Until(() => (side = SideWith(z => z.zombieData.typeZombie == ZombieData.ZombieType.NormalZombie)) != null, 20f));
            ZombieBehaviours zombie = InReach(side);
            Run("tap " + side);
            Assert.Equal(7, HealthOf(zombie));
            Run("wait 0.5");
            Assert.Equal(2, HealthOf(zombie));
            Run("wait 0.5");
            Assert.Equal(0, HealthOf(zombie));
            Run("wait 1");
            Assert.Single(deaths, d => d.data == zombie.zombieData);
        }

        [Fact]
        public void AZombieInReachHurtsThePlayerButNotWhileTheReviveShieldHolds()
        {
            EnterGameplay();
            Assert.True(Until(() =>
            {
                bool near = Targets().Any(z => Mathf.Abs(z.transform.position.x - Player.transform.position.x) <= z.rangeAttack);
                if (!near) Assert.Equal(Health.MaxHealth, Health.CurrentHealth);
                return near;
            }, 20f));
            Run("wait 0.5");
            Assert.True(Health.CurrentHealth < Health.MaxHealth);

            Assert.True(Until(() => GameManager.Instance.isPlayerDie, 40f));
            Run("wait 2", "tap ReviveVideo");
            for (int i = 0; i < 16; i++)
            {
                Run("wait 0.25");
                Assert.Equal(Health.MaxHealth, Health.CurrentHealth);
            }
            Assert.Contains(Targets(), z => Mathf.Abs(z.transform.position.x - Player.transform.position.x) <= z.rangeAttack);
            Run("wait 1.5");
            Assert.True(Health.CurrentHealth < Health.MaxHealth);
        }

        /// <summary>A hit, a tap on the empty side, a hit: the longest streak stays 1.</summary>
        [Fact]
        public void AMissEndsTheHitStreak()
        {
            EnterGameplay();
            string side = null;
            Assert.True(Until(() => (side = SideWith(z => true)) != null, 20f));
            string other = side == "LEFT" ? "RIGHT" : "LEFT";
            ComboViewer combo = Object.FindObjectOfType<ComboViewer>();
            Run("tap " + side);
            Assert.Equal(1, combo.MaxCombo);
            Run("wait 0.6");
            Assert.Null(InReach(other));
            Run("tap " + other, "wait 0.6");
            Assert.NotNull(InReach(side));
            Run("tap " + side);
            Assert.Equal(1, combo.MaxCombo);
        }

        // ---- Drops ----

        /// <summary>Each reward posts its event on arrival; the sender is then at its HUD bar. Gems are saved, potions counted.</summary>
        [Fact]
        public void KillsDropCoinsGemsAndPotionsThatFlyToTheirHudBarsAndAreAdded()
        {
            EnterGameplay();
            var bars = new Dictionary<EventID, TypeGUI>
            {
                [EventID.COIN_ADD] = TypeGUI.CoinBar, [EventID.GEM_ADD] = TypeGUI.GemBar,
                [EventID.HPPOTION_ADD] = TypeGUI.HealthPotionBar, [EventID.STPOTION_ADD] = TypeGUI.StaminaPotionBar,
            };
            var added = bars.Keys.ToDictionary(id => id, id => 0);
            var misses = new List<string>();
            ConvertCanvasToWorldSpace[] anchors = Object.FindObjectsOfType<ConvertCanvasToWorldSpace>();
            foreach (var (id, bar) in bars)
            {
                Vector2 at = anchors.Single(a => a.typeGui == bar).WorldPosition;
                GameManager.Instance.RegisterListener(id, (sender, value) =>
                {
                    added[id] += (int)value;
                    if (((Vector2)sender.transform.position - at).sqrMagnitude > 0.2f) misses.Add(id + " at " + sender.transform.position);
                });
            }
            int gems = GameManager.Instance.CurrentGem, hpPotions = GameManager.Instance.CurrentHpPotion, stPotions = GameManager.Instance.CurrentStPotion;

            Assert.True(KillUntil(() => added[EventID.COIN_ADD] > 0 && added[EventID.GEM_ADD] > 0 && added[EventID.HPPOTION_ADD] + added[EventID.STPOTION_ADD] > 0, 60f));
            Run("wait 1");
            Assert.Empty(misses);
            string screen = Screen();
            Assert.Equal(added[EventID.COIN_ADD], Reward.CurrentCoin);
            Assert.Contains("Text Coins: " + Reward.CurrentCoin, screen);
            gems += added[EventID.GEM_ADD];
            Assert.Equal(gems, GameManager.Instance.CurrentGem);
            Assert.Contains("Text Gems: " + gems, screen);
            Assert.Contains("\"gem\":" + gems, PlayerPrefs.GetString("GameData"));
            Assert.Equal(hpPotions + added[EventID.HPPOTION_ADD], GameManager.Instance.CurrentHpPotion);
            Assert.Equal(stPotions + added[EventID.STPOTION_ADD], GameManager.Instance.CurrentStPotion);
            Assert.Contains("Text HpPotionCount: " + (hpPotions + added[EventID.HPPOTION_ADD]), screen);
            Assert.Contains("Text StPotionCount: " + (stPotions + added[EventID.STPOTION_ADD]), screen);
        }

        // ---- Waves and maps ----

        /// <summary>
        /// Map01: turns 1 and 2 make wave 1, turn 3 is the boss turn; Map02 follows with its background. Zombies die as a weapon
        /// kills them; the Underground ones are left to the sun.
        /// </summary>
        [Fact]
        public void ClearedTurnsLeadThroughTheWaveWalkAndTheBossTurnToTheNextMap()
        {
            EnterGameplay();
            int suns = 0;
            GameManager.Instance.RegisterListener(EventID.ACTIVE_SUN, (sender, param) => suns++);
            Assert.True(Until(() => !Waves.IsEndTurn(), 10f));
            Assert.True(KillUntil(() => Waves.IsEndTurn(), 60f));
            Assert.Equal(1, suns);
            Assert.Contains("Text SunLabel: The sun rises", Screen());
            Assert.All(Object.FindObjectsOfType<ZombieBehaviours>().Where(z => z.CompareTag("Underground")), z => Assert.Equal(0, HealthOf(z)));
            Run("wait 3.5");
            Assert.Equal(1, Waves.CurrentTurn);
            Run("wait 1");
            Assert.Equal(2, Waves.CurrentTurn);
            Assert.Contains("Text BannerNextTurn", Screen());

            Assert.True(KillUntil(() => GameObject.Find("BannerClear") != null, 60f));
            float trailing = 0f;
            Assert.True(Until(() =>
            {
                trailing = Math.Max(trailing, Math.Abs(Camera.main.transform.position.x - Player.transform.position.x));
                return Waves.CurrentTurn == 3;
            }, 10f));
            Assert.True(trailing < 0.5f);
            float walked = Player.transform.position.x;
            Assert.InRange(walked, 12f, 15f);
            Assert.Equal(walked, Camera.main.transform.position.x, 2);
            string screen = Screen();
            Assert.Contains("Text BannerWarning", screen);
            Assert.Contains("Text Wave: 2", screen);
            Assert.True(KillUntil(() => Targets().Any(z => z.zombieData.typeZombie == ZombieData.ZombieType.Boss), 10f));

            BackgroundManager background = Object.FindObjectOfType<BackgroundManager>();
            Assert.True(KillUntil(() => background.CurrentIndex == 2, 60f));
            Assert.True(Until(() => Waves.CurrentTurn == 5, 10f));
            Assert.True(Player.transform.position.x > walked + 12f);
            Assert.NotNull(GameObject.Find("Env_Background02(Clone)"));
            Assert.True(Until(() => GameObject.Find("Env_Background01(Clone)") == null, 2f));
            Assert.True(Camera.main.transform.Find("Effect_Map02").gameObject.activeSelf);
            Assert.False(Camera.main.transform.Find("Effect_Map01").gameObject.activeSelf);
            Assert.Contains("Text Wave: 3", Screen());
            Assert.True(KillUntil(() => Targets().Any(z => z.zombieData.typeZombie == ZombieData.ZombieType.SpecialZombie), 40f));
        }

        /// <summary>One ordinary zombie spared while every other dies, Underground ones too: the turn lasts until it dies.</summary>
        [Fact]
        public void ATurnLastsUntilEveryCountedZombieIsDead()
        {
            EnterGameplay();
            ZombieBehaviours spared = null;
            Assert.True(Until(() => (spared = Targets(false).FirstOrDefault()) != null, 10f));
            KillUntil(() => false, 45f, spareUnderground: false, spare: spared);
            Assert.False(Waves.IsEndTurn());
            Assert.Equal(1, Waves.CurrentTurn);
            spared.GetHurt(10000, spared.transform.position);
            Assert.True(Until(() => Waves.CurrentTurn == 2, 1f));
        }

        // ---- Pumpkin ----

        /// <summary>Seed 1's turn-1 pumpkin carries gems: 3 to 5 times the wave.</summary>
        [Fact]
        public void ATappedPumpkinGivesItsRewardWithThePickupText()
        {
            EnterGameplay();
            Reward.probabilityPumpkin = 100f;
            var gems = new List<int>();
            GameManager.Instance.RegisterListener(EventID.GEM_ADD, (sender, value) => gems.Add((int)value));
            Assert.True(KillUntil(() => GameObject.Find("Pumpkin(Clone)") != null, 40f));
            Assert.Contains("Text PumpkinLabel", Screen());
            Run("tap Pumpkin");
            string text = PickUpText();
            Assert.EndsWith(" gems", text);
            int reward = int.Parse(text.Split(' ')[0]);
            Assert.InRange(reward, 3, 5);
            Run("wait 3");
            Assert.Contains(reward, gems);
            Assert.Contains("\"gem\":" + GameManager.Instance.CurrentGem, PlayerPrefs.GetString("GameData"));
            Assert.Null(GameObject.Find("Pumpkin(Clone)"));
        }

        /// <summary>
        /// A pumpkin of each other reward, spawned as RewardPlayerController does when its time comes, tapped once zombies have
        /// hurt the player and an attack has spent stamina: wave 1's coins (70 to 150) fly to the HUD, health or stamina fill up,
        /// rockets fall around the player on the zombies there.
        /// </summary>
        [Theory]
        [InlineData(TypeReward.Coin)]
        [InlineData(TypeReward.FullHealth)]
        [InlineData(TypeReward.FullStamina)]
        [InlineData(TypeReward.SupportRocket)]
        public void EachPumpkinRewardIsGivenWithItsText(TypeReward reward)
        {
            EnterGameplay();
            ListenForDeaths();
            var coins = new List<int>();
            GameManager.Instance.RegisterListener(EventID.COIN_ADD, (sender, value) => coins.Add((int)value));
            Assert.True(Until(() => Health.CurrentHealth < Health.MaxHealth - 10, 20f));
            Run("tap LEFT");
            Assert.True(Weapon.CurrentStamina < Weapon.maxStamina);
            int deathsBefore = deaths.Count, coinsBefore = Reward.CurrentCoin;
            coins.Clear();

            SmartPool.Spawn(Reward.pumpkinPrefab, Vector3.zero, Quaternion.identity).GetComponent<Pumpkin>().Initial(reward);
            Run("tap Pumpkin");
            string text = PickUpText();
            switch (reward)
            {
                case TypeReward.Coin:
                    Assert.EndsWith(" coins", text);
                    int value = int.Parse(text.Split(' ')[0]);
                    Assert.InRange(value, 70, 150);
                    Run("wait 2");
                    Assert.Contains(value, coins);
                    Assert.Equal(coinsBefore + coins.Sum(), Reward.CurrentCoin);
                    Assert.Contains("Text Coins: " + Reward.CurrentCoin, Screen());
                    break;
                case TypeReward.FullHealth:
                    Assert.Equal("Recover health", text);
                    Assert.Equal(Health.MaxHealth, Health.CurrentHealth);
                    break;
                case TypeReward.FullStamina:
                    Assert.Equal("Recover stamina", text);
                    Assert.Equal(Weapon.maxStamina, Weapon.CurrentStamina);
                    break;
                case TypeReward.SupportRocket:
                    Assert.Equal("Support Rocker", text);
                    Run("wait 2");
                    Assert.True(deaths.Count > deathsBefore);
                    break;
            }
        }
    }
}
