using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules the jobs rest on: the initial save, the event bus and the upgrade prices.</summary>
    public class RulesTests : GameTest
    {
        [Fact]
        public void FirstRunStartsFromTheInitialData()
        {
            GameData initial = Resources.Load<GameData>("Data/SaveData/InitialGameData");
            Assert.Equal(JsonUtility.ToJson(initial), JsonUtility.ToJson(GameManager.Instance.GetGameData));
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
    }
}
