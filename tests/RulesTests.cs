using System;
using System.Collections.Generic;
using Ultimate;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The rules the jobs rest on: saving, the event bus, the balance formulas, purchases and leaderboards.</summary>
    public class RulesTests : GameTest
    {
        [Fact]
        public void FirstRunStartsFromTheInitialDataAndSavedDataRoundTrips()
        {
            GameData initial = Resources.Load<GameData>("Data/SaveData/InitialGameData");
            int initialGem = initial.gem;
            Assert.Equal(JsonUtility.ToJson(initial), JsonUtility.ToJson(GameManager.Instance.GetGameData));

            int hpPotions = GameManager.Instance.CurrentHpPotion + 3;
            GameManager.Instance.CurrentHpPotion = hpPotions;
            GameManager.Instance.CurrentGem = initialGem + 7;
            Assert.Equal(initialGem, initial.gem);
            Restart();
            Assert.Equal(initialGem + 7, GameManager.Instance.CurrentGem);
            Assert.Equal(hpPotions, GameManager.Instance.CurrentHpPotion);
        }

        /// <summary>The bus lives across a scene load; a removed listener is no longer called.</summary>
        [Fact]
        public void EventReachesEveryListenerAndNotARemovedOne()
        {
            var calls = new List<string>();
            MonoBehaviour sender = ServiceManager.Instance;
            Action<Component, object> first = (from, param) => calls.Add("first " + (from == sender) + " " + param);
            Action<Component, object> second = (from, param) => calls.Add("second " + param);
            sender.RegisterListener(EventID.COIN_ADD, first);
            sender.RegisterListener(EventID.COIN_ADD, second);
            Run("tap Start", "wait 1");

            sender.PostEvent(EventID.COIN_ADD, 3);
            EventGameHandleExtension.UnRegistListener(EventID.COIN_ADD, first);
            sender.PostEvent(EventID.COIN_ADD, 4);
            Assert.Equal(new[] { "first True 3", "second 3", "second 4" }, calls);
        }

        /// <summary>Every character's stats as the shop's upgrades compute them: all grow, the attack interval shrinks.</summary>
        [Fact]
        public void UpgradesRaiseEveryStatAndShortenTheAttackInterval()
        {
            foreach (CharacterDataController character in CharacterManagers.Instance.listCharaters)
            {
                for (int i = 1; i <= 9; i++)
                {
                    Abilities abilities = character.GetCurrentAbilities;
                    Strength strength = abilities.strength;
                    Vitality vitality = abilities.vitality;
                    Stamina stamina = abilities.stamina;
                    character.UpgradeStrength();
                    character.UpgradeVitality();
                    character.UpgradeStamina();
                    string at = character.config.nameCharacter + " upgrade " + i;
                    Assert.True(abilities.strength.attackPower > strength.attackPower, at);
                    Assert.True(abilities.strength.attackSpeed < strength.attackSpeed, at);
                    Assert.True(abilities.vitality.healthPoints > vitality.healthPoints, at);
                    Assert.True(abilities.vitality.healthRegain > vitality.healthRegain, at);
                    Assert.True(abilities.stamina.staminaPoints > stamina.staminaPoints, at);
                    Assert.True(abilities.stamina.staminaRegain > stamina.staminaRegain, at);
                }
            }
        }

        /// <summary>Free and paid characters alike pay more for each next upgrade level.</summary>
        [Fact]
        public void UpgradePricesGrowWithLevel()
        {
            foreach (int costBuy in new[] { 0, 1500 })
            {
                int last = 0;
                for (int level = 1; level <= 9; level++)
                {
                    int price = RPGSys.GetPriceUpgradeAbilities(costBuy, level);
                    Assert.True(price > last, "cost " + costBuy + " level " + level);
                    last = price;
                }
            }
        }

        /// <summary>A turn's budget is spent in kills, so each kill, each turn and each level needs a positive amount.</summary>
        [Fact]
        public void ExpBudgetsRewardsAndThresholdsStayAboveZero()
        {
            for (int level = 0; level <= 100; level++)
            {
                Assert.True(RPGSys.ExpEachTurn(level) > 0, "turn " + level);
                Assert.True(RPGSys.ExpReachNewLevel(level + 1) > 0, "level " + (level + 1));
                foreach (ZombieData.ZombieType type in Enum.GetValues(typeof(ZombieData.ZombieType)))
                {
                    Assert.True(RPGSys.ExpRewardZombieDie(type, level) > 0, type + " at " + level);
                }
            }
        }

        /// <summary>A gem pack bought the way the gem shop's button buys it: refused adds nothing, paid adds the pack and saves it.</summary>
        [Fact]
        public void GemPackAddsGemsOnlyWhenPaid()
        {
            IAPCoinElement pack = new GameObject("Pack").AddComponent<IAPCoinElement>();
            pack.quantifyGemDisplay = new GameObject("Gems").AddComponent<Text>();
            pack.priceDisplay = new GameObject("Price").AddComponent<Text>();
            pack.Initial(ServiceManagerExtension.GetIAPDataFromService(1), 1);
            int gems = GameManager.Instance.CurrentGem;

            pack.ButtonClick();
            Assert.Equal(gems, GameManager.Instance.CurrentGem);
            try
            {
                BillingStore.SetPaidForTest(true);
                pack.ButtonClick();
            }
            finally
            {
                BillingStore.SetPaidForTest(false);
            }
            int coin = (int)IapConsumeScriptable.Init.IapConsumeList[1].coin;
            Assert.True(coin > 0);
            Restart();
            Assert.Equal(gems + coin, GameManager.Instance.CurrentGem);
        }

        [Fact]
        public void GameOverScoresReachTheExpAndKillBoards()
        {
            ServiceManagerExtension.PostDataLeaderboard(new RecordingData { exp = 900001, numberKill = 900002 });
            Assert.Equal(900001, BestScore(0));
            Assert.Equal(900002, BestScore(1));
        }

        static long BestScore(int board)
        {
            long best = -1;
            Social.LoadScores(LeaderBoardScriptable.Init.LeaderBoardList[board].android, scores => best = scores.Length == 1 ? scores[0].value : -1);
            return best;
        }
    }
}
