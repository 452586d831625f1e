/*
 * Drives the shop scene through scripted taps and drags, then checks gem totals, unlock keys,
 * saved character JSON, potion counts and the text that Screen() renders. Every test starts from
 * the shop, reached by tapping Start on the title scene, so the expected numbers follow from the
 * initial save of 150 gems and Charlotte selected. The store refuses purchases unless BillingStore
 * is switched to paid, and Restart() reloads from saved data, which is how persistence is checked.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    /// <summary>Scn_Shop's parts and their progress after a restart; the game starts with 150 gems, Charlotte unlocked.</summary>
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Runs before every test, so each test body starts on the shop scene rather than the
        /// title.
        /// </summary>
        public ShopTests() => Run("tap Start", "wait 1");

        /// <summary>
        /// Read live from the singletons on each access, so values reflect the state after the last
        /// Run call.
        /// </summary>
        static int Gems => GameManager.Instance.CurrentGem;
        static CharacterDataController Selected => CharacterManagers.Instance.CharacterSelected;

        [Fact]
        public void DraggingTheCarouselSelectsTheNextCharacterWithItsStats()
        {
            Assert.Contains("Button Play", Screen());
            Assert.Contains("Button Upgrade", Screen());
            Assert.Contains("Bar RegainHpBar: 0.28", Screen());   // Charlotte's 1 HP/s of the highest, Kito's 3.6 at the last upgrade
            // A -30 drag moves the carousel one character on from Charlotte, landing on Alisa.
            Run("drag Carousel -30", "wait 1");
            string screen = Screen();
            Assert.Equal(CharacterName.Alisa, Selected.config.nameCharacter);
            Assert.Contains("Text Weapon: ShotGun", screen);
            Assert.Contains("Text APValue: 24", screen);
            Assert.Contains("Bar APBar: 0.33", screen);
            // Alisa is locked, so Buy replaces Play and her price is shown.
            Assert.Contains("Text Price: 100", screen);
            Assert.Contains("Button Buy", screen);
            Assert.DoesNotContain("Button Play", screen);
        }

        [Fact]
        public void BuyingSpendsGemsAndUnlocks()
        {
            // 150 starting gems minus Alisa's price of 100 leaves the 50 checked below.
            Run("drag Carousel -30", "tap Buy", "wait 1");
            Assert.Equal(50, Gems);
            Assert.True(PlayerPrefs.HasKey("Alisa_Unlock"));
            Assert.Contains("Button Play", Screen());
            Assert.Contains("Text Gems: 50", Screen());
        }

        [Fact]
        public void BuyingWithTooFewGemsOpensTheGemTab()
        {
            // A -70 drag goes further than one step, to Kito, whose price exceeds 150, so no gems
            // are spent and no unlock key is written.
            Run("drag Carousel -70", "tap Buy");
            Assert.Equal(150, Gems);
            Assert.False(PlayerPrefs.HasKey("Kito_Unlock"));
            // The gem shop shows its missing-gem state through an Animator state rather than a
            // separate screen.
            Assert.True(Object.FindObjectOfType<UIGemShop>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MissingGem"));
            Assert.Contains("Button GemPack1", Screen());
        }

        [Fact]
        public void UpgradingSpendsGemsAndRaisesLevelPriceAndStats()
        {
            // The first strength upgrade costs 10 (150 to 140), and the shown price for the next
            // level rises to 20.
            Run("tap Upgrade", "wait 1", "tap UpgradeStrength", "wait 1");
            string screen = Screen();
            Assert.Equal(140, Gems);
            Assert.Equal(1, Selected.NumberUpgradeStregth);
            // The upgrade count is stored in the character's JSON under its own name key, not as a
            // separate pref.
            Assert.Contains("\"timeUpgradeStr\":1", PlayerPrefs.GetString("Charlotte"));
            Assert.Contains("Text StrengthLevel: 2", screen);
            Assert.Contains("Text StrengthPrice: 20", screen);
            Assert.Contains("Text APValue: 22", screen);
            Assert.Contains("Text SpeedValue: 2.1", screen);
        }

        [Fact]
        public void UpgradingWithTooFewGemsOpensTheGemTabAndClosingReturnsToUpgrades()
        {
            Run("tap Upgrade", "wait 1");
            // Set directly to 5, below the first upgrade price of 10, to force the too-few-gems
            // path.
            GameManager.Instance.CurrentGem = 5;
            Run("tap UpgradeStrength", "wait 1");
            Assert.Equal(0, Selected.NumberUpgradeStregth);
            Assert.Equal(5, Gems);
            Assert.Contains("Button GemPack1", Screen());
            Run("tap CloseGems", "wait 1");
            Assert.Contains("Button UpgradeStrength", Screen());
            Assert.DoesNotContain("GemPack1", Screen());
        }

        [Fact]
        public void BuyingAPotionAddsOne()
        {
            // The potion costs 15 (150 to 135) and raises the count by one to 3.
            Run("tap Tab1", "wait 1", "tap StPotion", "tap BuyItem", "wait 1");
            Assert.Equal(135, Gems);
            Assert.Equal(3, GameManager.Instance.CurrentStPotion);
            Assert.Contains("Text Owned: 3", Screen());
        }

        [Fact]
        public void TheStoreRefusesAGemPackAndClosingReturnsToTheLastTab()
        {
            Run("tap Tab1", "tap Tab2", "wait 1");
            Assert.Contains("Text GemPack2Gems: 55", Screen());
            Run("tap GemPack2", "wait 1");
            // A refused purchase leaves only a log line in Output and no gem change.
            Assert.Contains("purchase of gem_pack_2 refused", Output.ToString());
            Assert.Equal(150, Gems);
            Run("tap CloseGems", "wait 1");
            Assert.Contains("Button BuyItem", Screen());
        }

        /// <summary>A pack the store pays for adds its gems, saved.</summary>
        [Fact]
        public void APaidGemPackAddsItsGemsAndSavesThem()
        {
            Run("tap Tab2", "wait 1");
            // The finally block turns the paid flag off again even if Run throws, so later tests
            // still see a refusing store.
            try
            {
                BillingStore.SetPaidForTest(true);
                Run("tap GemPack2", "wait 1");
            }
            finally
            {
                BillingStore.SetPaidForTest(false);
            }
            // Reading gems after a restart shows the 55 from the pack were saved, not just held in
            // memory: 150 plus 55 is 205.
            Restart();
            Assert.Equal(205, Gems);
        }

        [Fact]
        public void BackLoadsTheTitle()
        {
            Run("tap Back", "wait 1");
            Assert.StartsWith("Scene Scn_Home", Screen());
        }

        [Fact]
        public void PlaySavesTheCharacterAndLoadsGameplayWithATip()
        {
            Run("drag Carousel -30", "tap Buy", "tap Play", "wait 1");
            // Alisa, selected by the one-step drag, is saved as 1.
            Assert.Equal(1, PlayerPrefs.GetInt("LastCharacterPlay"));
            Assert.StartsWith("Scene Scn_Gameplay", Screen());
            Assert.Contains("Text Tip:", Screen());
        }

        /// <summary>A setting switched off, a character bought and upgraded, a potion bought, then played.</summary>
        [Fact]
        public void ProgressIsKeptAfterARestart()
        {
            // Settings is opened from the title, and tapping SoundBackground switches background
            // sound off before returning to the shop.
            Run("tap Back", "wait 1", "tap Settings", "tap SoundBackground", "tap CloseSetting", "tap Start", "wait 1");
            Run("drag Carousel -30", "tap Buy", "tap Upgrade", "wait 1", "tap UpgradeVitality", "tap Tab1", "wait 1", "tap BuyItem", "tap Play");
            Restart();
            Assert.True(Object.FindObjectOfType<SoundController>().soundBackgroundContainer.GetComponent<AudioSource>().mute);
            Run("tap Settings");
            Assert.Contains("Button SoundBackground [checkbox_off]", Screen());
            Run("tap CloseSetting", "tap Start", "wait 1");
            // The 20 left combines the Alisa purchase, one vitality upgrade and one potion, all
            // taken from 150.
            Assert.Equal(20, Gems);
            Assert.Equal(3, GameManager.Instance.CurrentHpPotion);
            Assert.Equal(CharacterName.Alisa, Selected.config.nameCharacter);
            Assert.Equal(1, Selected.NumberUpgradeVitality);
            Assert.Contains("Button Play", Screen());
        }
    }
}
