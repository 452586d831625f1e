using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Scn_Gameplay's level up, support skills, coin upgrades, potions, pause and speed,
    /// tutorial, death and revive, game over; Charlotte (pistol, 120 health, 60 stamina) plays.
    /// </summary>
    public class PlayTests : GameplayTest
    {
        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
        static GameObject Player => GameManager.Instance.Player;
        static HealthCharacter Health => Player.GetComponent<HealthCharacter>();
        static WeaponController Weapon => Player.GetComponentInChildren<WeaponController>();
        static RewardPlayerController Reward => Find<RewardPlayerController>();

        /// <summary>The screen's lines, to check a whole line.</summary>
        static string[] Lines() => Screen().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();

        /// <summary>Gives one level's experience, as kills do, and waits for the level-up table.</summary>
        void LevelUp()
        {
            Reward.Exp += RPGSys.ExpReachNewLevel(Reward.CurrentLevelCharacter);
            Run("wait 1.1");
        }

        /// <summary>
        /// Weighs a support skill in the level-up's skill list as a designer would (0 keeps it out). The support pick made
        /// before any support skill is owned draws by these weights; the first one taken adds itself and two companions to
        /// the offers with the weights they have then.
        /// </summary>
        static void Weigh(string name, int weight)
        {
            LevelUpManager levelUp = Find<LevelUpManager>();
            int i = levelUp.listSkillData.FindIndex(d => d.skill.nameSkill == name);
            levelUp.listSkillData[i] = new LevelUpManager.DataSkillProperty(levelUp.listSkillData[i].skill, weight);
        }

        /// <summary>Makes the next level-up offer this support skill, always on Card0, and no other support skill.</summary>
        static void OfferSupport(string name)
        {
            LevelUpManager levelUp = Find<LevelUpManager>();
            levelUp.probabilySupportSkillAppear = 100f;
            foreach (LevelUpManager.DataSkillProperty data in levelUp.listSkillData.ToArray())
            {
                if (data.skill is SkillSupportBonus) Weigh(data.skill.nameSkill, data.skill.nameSkill == name ? 3 : 0);
            }
        }

        /// <summary>Takes a support skill by tapping its level-up card; it goes to the first free slot.</summary>
        void TakeSupport(string name)
        {
            OfferSupport(name);
            LevelUp();
            TapCard(name);
        }

        /// <summary>Taps the level-up card showing this skill.</summary>
        void TapCard(string name)
        {
            string line = Lines().First(l => l.StartsWith("Text Card") && l.EndsWith("Name: " + name));
            Run("tap " + line.Substring(5, 5), "wait 0.6");
        }

        /// <summary>A zombie's hit on the player, through ITakeDamageCharacter as ZombieBehaviours deals it.</summary>
        static void Hit(int damage) =>
            Player.GetComponent<ITakeDamageCharacter>().GetHurt(damage, Player.transform.position + Vector3.right, TypeDamageZombie.Normal);

        // ---- Level up ----

        [Fact]
        public void KillsFillTheExpBarAndALevelPausesOnThreeCardsOneTapAppliesAndResumes()
        {
            EnterGameplay(1);
            Fight(8);
            Assert.InRange(Reward.Exp, 1, 99);
            Assert.Contains("Text Exp: " + Reward.Exp + "%", Screen());
            for (int i = 0; i < 20 && Time.timeScale > 0f; i++) Fight(1);

            string screen = Screen();
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("Text Level: 2", screen);
            Assert.Equal(3, new[] { "Button Card0", "Button Card1", "Button Card2" }.Count(screen.Contains));
            Assert.Contains("Text Card0Name: Speed", screen);
            float interval = Weapon.attackSpeed;
            Run("tap Card0", "wait 1");
            Assert.Equal(interval * 0.9f, Weapon.attackSpeed, 4);
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("Card0", Screen());
        }

        /// <summary>The ad card (the offer's first eligible ability) grants its bonus × adsSkillPowerUp only after the video.</summary>
        [Fact]
        public void TheAdCardPlaysARewardedVideoThenAppliesTheBonusTimesThePower()
        {
            EnterGameplay(1);
            Reward.probabilityAdsSkill = 100f;
            LevelUp();
            Assert.Contains("Text AdCard1Name: Regeneration", Screen());
            Assert.Contains("Text AdCard1Value: Regeneration : 3", Screen());
            float regain = Health.speedRegainHP;
            Run("tap AdCard1", "wait 0.5");
            Assert.Contains("VMAX: showing rewarded video", Output.ToString());
            Assert.Equal(regain + 1 * Reward.adsSkillPowerUp, Health.speedRegainHP);
            Assert.Equal(1f, Time.timeScale);
        }

        // ---- Support skills ----

        [Fact]
        public void ASupportCardFillsASlotWhoseTapBoostsAttackThenCoolsDown()
        {
            EnterGameplay(1);
            TakeSupport("Rage");
            Assert.Contains("Button Skill0", Lines());
            int damage = Weapon.damage;
            Run("tap Skill0", "wait 1");
            Assert.Equal(damage * 3 / 2, Weapon.damage);
            Assert.Contains("Button Skill0 (disabled)", Screen());
            Assert.Contains("Bar Skill0Cooldown: 0.9", Screen());
            Fight(5);
            Assert.Equal(damage, Weapon.damage);
            Fight(11);
            Assert.DoesNotContain("Skill0 (disabled)", Screen());
            Assert.DoesNotContain("Skill0Cooldown", Screen());
        }

        /// <summary>
        /// Each other skill's own effect from its slot: Iron skin takes 30% off a hit, Deep breath refills stamina, Air strike's
        /// rockets explode on the zombies (100 damage each: attack 20 × 5) with no attack of the player's, Eagle eye's shots pierce
        /// with the range-boost hit effect.
        /// </summary>
        [Theory]
        [InlineData("Iron skin")]
        [InlineData("Deep breath")]
        [InlineData("Air strike")]
        [InlineData("Eagle eye")]
        public void EachSupportSkillHasItsOwnEffect(string name)
        {
            EnterGameplay(1);
            TakeSupport(name);
            switch (name)
            {
                case "Iron skin":
                    Run("tap Skill0", "wait 4");
                    int health = Health.CurrentHealth;
                    Hit(10);
                    Assert.Equal(health - 7, Health.CurrentHealth);
                    break;
                case "Deep breath":
                    Run("tap LEFT", "wait 0.5", "tap RIGHT", "wait 0.1");
                    Assert.DoesNotContain("Text Stamina: 60", Lines());
                    Run("tap Skill0");
                    Assert.Contains("Text Stamina: 60", Lines());
                    break;
                case "Air strike":
                    Run("wait 4");
                    int kills = Reward.TotalZombieKill;
                    Run("tap Skill0", "wait 4");
                    Assert.True(Reward.TotalZombieKill > kills);
                    break;
                case "Eagle eye":
                    Run("tap Skill0", "wait 5.5", "tap LEFT");
                    bool left = GameObject.Find("FxRangeHit(Clone)") != null;
                    Run("wait 0.6", "tap RIGHT");
                    bool right = GameObject.Find("FxRangeHit(Clone)") != null;
                    Assert.True(left || right);
                    break;
            }
        }

        /// <summary>Time warp ends the other slots' cooldowns at once; its own keeps running.</summary>
        [Fact]
        public void TimeWarpEndsTheOtherSlotsCooldown()
        {
            EnterGameplay(1);
            OfferSupport("Rage");
            LevelUp();
            Weigh("Time warp", 1000);
            TapCard("Rage");
            LevelUp();
            TapCard("Time warp");
            Run("tap Skill0", "wait 2");
            Assert.Contains("Button Skill0 (disabled)", Screen());
            Run("tap Skill1", "wait 0.1");
            Assert.Contains("Button Skill0", Lines());
            Assert.DoesNotContain("Skill0Cooldown", Screen());
            Assert.Contains("Button Skill1 (disabled)", Screen());
            Assert.Contains("Skill1Cooldown", Screen());
        }

        /// <summary>During the walk between waves the slots take no taps; on arrival they are back.</summary>
        [Fact]
        public void SupportSlotsAreOffDuringTheWalkBetweenWaves()
        {
            EnterGameplay(1);
            TakeSupport("Rage");
            CharacterController character = Player.GetComponent<CharacterController>();
            for (int i = 0; i < 80 && (character.StatusCharacter & CharacterState.Moving) == 0; i++)
            {
                Fight(1);
                if (Time.timeScale == 0f) Run("tap Card0", "wait 0.6");
            }
            int damage = Weapon.damage;
            Run("tap Skill0", "wait 1");
            Assert.Equal(damage, Weapon.damage);
            Assert.DoesNotContain("Button Skill0", Lines());
            Run("wait 3");
            Assert.Equal(0, (int)(character.StatusCharacter & CharacterState.Moving));
            Run("tap Skill0", "wait 1");
            Assert.True(Weapon.damage > damage);
        }

        // ---- Coin upgrades ----

        /// <summary>Prices: attack 12, health 10, stamina 8; the first purchase gives attack +10, health +50, stamina +20.</summary>
        [Fact]
        public void CoinUpgradesAreEnabledOnlyWhenAffordableAndSpendRunCoins()
        {
            EnterGameplay(1);
            Assert.Contains("Button UpgradeStamina (disabled)", Lines());
            Reward.PostEvent(EventID.COIN_ADD, 10);
            Run("wait 0.1");
            string[] lines = Lines();
            Assert.Contains("Button UpgradeAttack (disabled)", lines);
            Assert.Contains("Button UpgradeHealth", lines);
            Assert.Contains("Button UpgradeStamina", lines);

            Run("tap UpgradeHealth", "wait 1");
            lines = Lines();
            Assert.Equal(0, Reward.CurrentCoin);
            Assert.Contains("Text HealthMax: 170", lines);
            Assert.Contains("Text UpgradeHealthPrice: 12", lines);
            Assert.Contains("Button UpgradeStamina (disabled)", lines);

            Reward.PostEvent(EventID.COIN_ADD, 20);
            int damage = Weapon.damage;
            Run("tap UpgradeAttack", "tap UpgradeStamina", "wait 1");
            lines = Lines();
            Assert.Equal(damage + 10, Weapon.damage);
            Assert.Contains("Text StaminaMax: 80", lines);
            Assert.Contains("Text UpgradeAttackPrice: 14", lines);
            Assert.Contains("Text Coins: 0", lines);
            Assert.Contains("Button UpgradeAttack (disabled)", lines);
        }

        /// <summary>Each purchase adds twice the purchase count to the price; every tenth purchase the bonus steps up.</summary>
        [Fact]
        public void PricesClimbByThePurchaseCountAndTheTenthPurchaseGivesDouble()
        {
            EnterGameplay(1);
            Reward.PostEvent(EventID.COIN_ADD, 8 + 10 + 14 + 20 + 28 + 38 + 50 + 64 + 80 + 98);
            for (int i = 0; i < 9; i++) Run("tap UpgradeStamina");
            Assert.Equal(60 + 9 * 20, Weapon.maxStamina);
            Assert.Contains("Text UpgradeStaminaPrice: 98", Lines());
            Run("tap UpgradeStamina", "wait 0.1");
            Assert.Equal(60 + 9 * 20 + 40, Weapon.maxStamina);
            Assert.Equal(0, Reward.CurrentCoin);
            Assert.Contains("Text UpgradeStaminaPrice: 118", Lines());
            Assert.Contains("Button UpgradeStamina (disabled)", Lines());
        }

        // ---- Potions in play ----

        /// <summary>Charlotte starts with two of each potion; none is spent at full stamina, each restores 50% of the maximum.</summary>
        [Fact]
        public void PotionsRestoreHealthAndStaminaAndTheLowerCountsAreSavedAtTheEnd()
        {
            EnterGameplay(1);
            Run("tap StPotion");
            Assert.Contains("Text StPotionCount: 2", Lines());
            Assert.Contains("Text HpPotionCount: 2", Lines());
            Hit(100);
            int health = Health.CurrentHealth;
            Run("tap HpPotion");
            Assert.Equal(health + 60, Health.CurrentHealth);
            Fight(1);
            Assert.True(Weapon.CurrentStamina < 60);
            Run("tap StPotion");
            Assert.Equal(60, Weapon.CurrentStamina);
            string[] lines = Lines();
            Assert.Contains("Text HpPotionCount: 1", lines);
            Assert.Contains("Text StPotionCount: 1", lines);

            Hit(1000);
            Run("wait 1.5", "tap Skip", "wait 1");
            Restart();
            Assert.Equal(1, GameManager.Instance.CurrentHpPotion);
            Assert.Equal(1, GameManager.Instance.CurrentStPotion);
        }

        /// <summary>
        /// Five saved potions show as three (a run's limit), a potion at full health is not spent, and the button goes off
        /// at zero with the two others still saved.
        /// </summary>
        [Fact]
        public void ARunUsesAtMostThreePotionsAndNoneAtFullHealth()
        {
            GameManager.Instance.CurrentHpPotion += 3;
            EnterGameplay(1);
            Assert.Contains("Text HpPotionCount: 3", Lines());
            Run("tap HpPotion");
            Assert.Equal(5, GameManager.Instance.CurrentHpPotion);
            Assert.Contains("Text HpPotionCount: 3", Lines());
            for (int i = 0; i < 3; i++)
            {
                Hit(50);
                Run("tap HpPotion");
            }
            Assert.Equal(2, GameManager.Instance.CurrentHpPotion);
            Assert.Contains("Button HpPotion (disabled)", Lines());
        }

        // ---- Pause, speed, home ----

        [Fact]
        public void PauseStopsTimeResumeKeepsTheSpeedAndHomeGoesToTheShopAtNormalSpeed()
        {
            EnterGameplay(1);
            Run("tap Pause");
            Assert.Equal(0f, Time.timeScale);
            float time = Time.time;
            Run("wait 2");
            Assert.Equal(time, Time.time);
            Run("tap Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("Button Resume", Lines());

            Run("tap Speed");
            Assert.Equal(1.5f, Time.timeScale);
            Assert.Contains("Button Speed [speed_x2]", Lines());
            Run("tap Pause", "tap Resume");
            Assert.Equal(1.5f, Time.timeScale);
            Run("tap Speed");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("Button Speed [speed_x1]", Lines());

            Run("tap Speed", "tap Pause", "tap Home", "wait 3");
            Assert.Equal("Scene Scn_Shop", Lines()[0]);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameManager.TypeSpeedGame.x1, GameManager.Instance.CurrentSpeedGame);
        }

        // ---- Tutorial ----

        /// <summary>Shows this tutorial step, paused, and taps Next.</summary>
        void TutorialStep(string text)
        {
            Assert.Contains("Text TutorialText: " + text, Lines());
            Assert.Equal(0f, Time.timeScale);
            Run("tap TutorialNext", "wait 0.1");
        }

        /// <summary>From Scn_Home into Scn_Gameplay with the tutorial as saved, until it asks (5 s after the scene loads).</summary>
        void PlayUntilTheTutorialAsks()
        {
            Random.InitState(1);
            Run("tap Start", "wait 2", "tap Play", "wait 1");
            for (int i = 0; i < 60 && !Screen().Contains("TutorialAsk"); i++) Run("wait 0.1");
            Assert.InRange(Time.timeSinceLevelLoad, 5f, 5.15f);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void TheTutorialAsksAfterFiveSecondsAndYesWalksTheHudSteps()
        {
            PlayUntilTheTutorialAsks();
            Run("tap TutorialYes");
            Assert.Equal(1f, Time.timeScale);
            Run("wait 1");
            TutorialStep("Zombies come from both sides. Tap LEFT or RIGHT to attack that side.");
            Assert.Equal(1f, Time.timeScale);
            Run("wait 3");
            TutorialStep("Every attack costs stamina; it comes back over time.");
            TutorialStep("Kill zombies for experience, coins and gems.");
            Assert.Equal(1f, Time.timeScale);

            LevelUp();
            Run("wait 1");
            Transform board = Find<LevelUpManager>().levelUpContainer.transform;
            Assert.Equal("Tutorial", board.parent.name);
            TutorialStep("Level up! Choose one of the three cards.");
            TutorialStep("A card raises an ability or gives you a support skill.");
            Assert.Equal("GameplayCanvas", board.parent.name);
            Run("tap Card0", "wait 3");
            Transform healthBar = Find<UIGameplayController>().uiHealth.transform.parent;
            Assert.Equal("Tutorial", healthBar.parent.name);
            TutorialStep("This is your health.");
            Assert.Equal("GameplayCanvas", healthBar.parent.name);
            TutorialStep("Tap the health potion to recover health.");
            TutorialStep("This is your stamina.");
            TutorialStep("Tap the stamina potion to recover stamina.");
            Assert.Equal(1f, Time.timeScale);

            LevelUp();
            Run("wait 1");
            TutorialStep("At this level the cards are support skills.");
            Assert.Equal(3, Lines().Count(l => l.StartsWith("Button Card")));
            Assert.DoesNotContain(Lines(), l => l.StartsWith("Text Card") && l.Contains("Cost"));
            Run("tap Card0", "wait 1.1");
            Assert.Contains("Text TutorialText: Tap your support skill to use it.", Lines());
            Run("tap Skill0", "wait 0.1");
            Assert.Equal(1f, Time.timeScale);
            Run("wait 5");
            TutorialStep("Spend the coins of this run on attack, health and stamina.");
            Run("wait 5");
            TutorialStep("Each upgrade costs more than the last. Good luck!");
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("TutorialNext", Screen());
        }

        /// <summary>No then yes keeps asking next run; no, no turns it off for good (DisablePopUpTutorial saved).</summary>
        [Fact]
        public void NoAsksAgainNextRunUnlessASecondNoTurnsTheTutorialOff()
        {
            PlayUntilTheTutorialAsks();
            Run("tap TutorialNo");
            Assert.Contains("Text TutorialAgainText: Ask about the guide again next time?", Lines());
            Run("tap TutorialYes");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PlayerPrefs.HasKey("DisablePopUpTutorial"));

            Restart();
            PlayUntilTheTutorialAsks();
            Run("tap TutorialNo", "tap TutorialNo");
            Assert.True(PlayerPrefs.HasKey("DisablePopUpTutorial"));
            Assert.Contains("Button TutorialOk", Lines());
            Run("tap TutorialOk");
            Assert.Equal(1f, Time.timeScale);

            Restart();
            Random.InitState(1);
            Run("tap Start", "wait 2", "tap Play", "wait 8");
            Assert.DoesNotContain("Tutorial", Screen());
            Assert.Equal(1f, Time.timeScale);
        }

        // ---- Death and revive ----

        /// <summary>Dies at once (a zombie's hit of 1000) and waits for the revive offer.</summary>
        void Die()
        {
            Hit(1000);
            Run("wait 1.5");
            Assert.True(GameManager.Instance.isPlayerDie);
            Assert.Equal(0f, Time.timeScale);
        }

        /// <summary>The first death offers a free video (an ad is ready), later ones gems: 1, then 4; a revive shields for 5 s.</summary>
        [Fact]
        public void DeathOffersAReviveByVideoThenByGemsAndARevivalShieldsAndResumes()
        {
            EnterGameplay(1);
            Die();
            string[] lines = Lines();
            Assert.Contains("Button ReviveVideo", lines);
            Assert.DoesNotContain("Button Revive", lines);
            Run("tap ReviveVideo", "wait 0.1");
            Assert.Contains("VMAX: showing rewarded video", Output.ToString());
            Assert.False(GameManager.Instance.isPlayerDie);
            Assert.Equal(0, (int)(Player.GetComponent<CharacterController>().StatusCharacter & CharacterState.Die));
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(120, Health.CurrentHealth);
            Hit(50);
            Assert.Equal(120, Health.CurrentHealth);
            Assert.Equal(150, GameManager.Instance.CurrentGem);

            Run("wait 5.5");
            Die();
            lines = Lines();
            Assert.Contains("Text ReviveCost: 1", lines);
            Assert.DoesNotContain("Button ReviveVideo", lines);
            Run("tap Revive", "wait 0.1");
            Assert.Equal(149, GameManager.Instance.CurrentGem);
            Assert.Equal(1f, Time.timeScale);

            Run("wait 5.5");
            Die();
            Assert.Contains("Text ReviveCost: 4", Lines());
            Run("tap Revive", "wait 0.1");
            Assert.Equal(145, GameManager.Instance.CurrentGem);
            Assert.False(GameManager.Instance.isPlayerDie);
        }

        [Fact]
        public void TooFewGemsForARevivalShowsTheMessageAndTheOfferStays()
        {
            EnterGameplay(1);
            GameManager.Instance.CurrentGem = 0;
            Die();
            Run("tap ReviveVideo", "wait 5.5");
            Die();
            Run("tap Revive", "wait 0.1");
            Assert.Contains("Text PopUpText: You don't enough gem to revive !", Lines());
            Assert.True(GameManager.Instance.isPlayerDie);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0, GameManager.Instance.CurrentGem);
            Run("tap ClosePopUp");
            Assert.Contains("Button Revive", Lines());
        }

        // ---- Game over ----

        /// <summary>
        /// Left alone for 10 s the revive offer gives way to the records; this first run beats the empty records, which are
        /// saved, reported to both boards, followed by the interstitial ad and the run's analytics; Rank shows the boards.
        /// A second run that kills nothing gets no mark and leaves the better record saved.
        /// </summary>
        [Fact]
        public void GameOverShowsSavesAndReportsTheRecordsThenTheAdAndAnalytics()
        {
            EnterGameplay(1);
            for (int i = 0; i < 20 && Time.timeScale > 0f; i++) Fight(1);
            Run("tap Card0", "wait 5");
            int kills = Reward.TotalZombieKill, exp = Reward.TotalExp;
            Assert.True(kills > 0 && exp > 0 && Find<ComboViewer>().MaxCombo > 0);
            Die();
            Run("wait 12");

            string[] lines = Lines();
            Assert.Contains("Text ExpRecordValue: " + exp, lines);
            Assert.Contains("Text KillRecordValue: " + kills, lines);
            Assert.Contains("Text ComboRecordValue: " + Find<ComboViewer>().MaxCombo, lines);
            int seconds = (int)Time.timeSinceLevelLoad;
            Assert.Contains("Text TimeRecordValue: 00:" + seconds.ToString("00"), lines);
            Assert.Contains("Text NewHighScore: New high score!", lines);
            Assert.Contains("Text KillRecordNew: New record!", lines);
            Assert.Contains("Button Rank", lines);
            RecordingData saved = JsonUtility.FromJson<RecordingData>(PlayerPrefs.GetString("Recorder"));
            Assert.Equal(kills, saved.numberKill);
            Assert.Equal(exp, saved.exp);
            string output = Output.ToString();
            Assert.Contains("Social: score " + exp + " reported to YOUR_LEADERBOARD_ID_EXPERIMENT", output);
            Assert.Contains("Social: score " + kills + " reported to YOUR_LEADERBOARD_ID_KILL", output);
            Assert.Contains("VMAX: showing ad YOUR_INTERSTITIAL_ADSPOT_ID", output);
            Assert.Contains("Analytics: event Charlotte / END_MAP = 1", output);
            Assert.Contains("Analytics: event Charlotte / TIME_PLAY = " + seconds, output);
            Assert.Contains("Analytics: event Charlotte / Speed = 1", output);

            Run("tap Rank");
            Assert.Contains("  YOUR_LEADERBOARD_ID_KILL: local ", Output.ToString());

            Restart();
            EnterGameplay(1);
            Die();
            Run("tap Skip", "wait 3");
            string screen = Screen();
            Assert.Contains("Text KillRecordValue: 0", screen);
            Assert.DoesNotContain("New high score!", screen);
            Assert.DoesNotContain("New record!", screen);
            saved = JsonUtility.FromJson<RecordingData>(PlayerPrefs.GetString("Recorder"));
            Assert.Equal(kills, saved.numberKill);
            Assert.Equal(exp, saved.exp);
        }
    }
}
