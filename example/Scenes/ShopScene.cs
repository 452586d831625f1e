/*
 * Builds the shop scene entirely in code, with no scene asset. Build runs shared setup and
 * registers the showcase prefabs first. It then adds the shop audio, the character carousel with
 * its camera, and a canvas whose UIRootShop is the hub: most panels are wired to its fields and
 * methods. The item, upgrade and gem tables come back from their builders and go to RootStates, so
 * the root Animator decides which one is visible. The tab buttons are made last, and their array
 * positions are the indices passed to ShopButtonClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scn_Shop: the character carousel (drag Carousel), the character's stats with Buy or Play and Upgrade, the tabs
    /// Tab0 (characters), Tab1 (potions), Tab2 (gems) and Upgrade (tab 3), and Back to the title.
    /// </summary>
    public static class ShopScene
    {
        public static void Build()
        {
            // Runs before anything else here, so the shared objects that Persistent.Sound returns
            // already exist.
            Persistent.Build();
            // Comes before any shop object is made, so each character's showcase is registered by
            // the time the carousel needs it.
            RegisterShowcases();
            // Returns the shared sound controller and hands back its effects parent and music
            // source through the out parameters.
            SoundController sound = Persistent.Sound(out Transform effects, out AudioSource music);
            music.clip = Kit.Clip("music_shop");
            music.playOnAwake = true;
            // SoundShop sits under the shared sound controller, and its two sources are made under
            // the effects parent.
            SoundShop shopSound = Kit.Add<SoundShop>("SoundShop", sound.transform);
            shopSound.effectSource = Kit.Source(effects, "ShopEffects");
            shopSound.characterSource = Kit.Source(effects, "ShopCharacter");
            shopSound.buySucceedSound = Kit.Clip("buy_succeed");
            shopSound.coinRunSound = Kit.Clip("coin_run");
            shopSound.missGemSound = Kit.Clip("miss_gem");
            shopSound.panelAppearSound = Kit.Clip("panel_appear");
            shopSound.unlockCharacterSound = Kit.Clip("unlock_character");
            shopSound.upgradeAbilitiesSound = Kit.Clip("upgrade_abilities");

            Kit.Add<ShopDataController>("ShopData");
            CharacterShopController carousel = Kit.Add<CharacterShopController>("CharacterShop");
            // The Characters child is the container the carousel's character objects go under.
            carousel.characterContainer = Kit.Obj("Characters", carousel.transform).transform;
            carousel.lightFx = Kit.Add<ParticleSystem>("LightFx", carousel.transform);
            carousel.fogFx = Kit.Add<ParticleSystem>("FogFx", carousel.transform);
            carousel.colorActive = new Color(1f, 0.85f, 0.4f);
            carousel.colorDeactive = new Color(0.4f, 0.4f, 0.5f);
            Camera camera = Kit.Add<Camera>("Carousel");
            // The MainCamera tag lets Camera.main find this camera.
            camera.tag = "MainCamera";
            // At z = -10, sprites at z = 0 are in front of the camera's default view direction.
            camera.transform.position = new Vector3(0f, 0f, -10f);
            // The 2D collider covers an 18 by 10 area on the camera object.
            camera.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(18f, 10f);
            carousel.cameraSlider = camera.gameObject.AddComponent<CameraSlider>();

            Canvas canvas = Kit.Canvas("ShopCanvas");
            Transform ui = canvas.transform;
            UIRootShop root = canvas.gameObject.AddComponent<UIRootShop>();
            // The Animator is added before the buttons and panels below are wired, but it only
            // gets its states at RootStates, once all three tables exist.
            root.rootAnimator = canvas.gameObject.AddComponent<Animator>();
            Kit.Button(ui, "Back", root.BackToHome);
            Kit.Image(ui, "GemIcon", "gem");
            // Four digit slots start with only the last one (Gems Digit3) shown, so the counter
            // reads 0 until it is set. The Lerp display goes on the same object as the digit
            // display.
            UISpriteTextDisplayLerp gemDigits = ShopParts.Digits(ui, "Gems", 4).gameObject.AddComponent<UISpriteTextDisplayLerp>();
            UIGemShop gems = gemDigits.gameObject.AddComponent<UIGemShop>();
            gems.gemDisplay = gemDigits;
            // The gem counter has its own Animator, apart from the root's, for its MissingGem
            // shake.
            ShopParts.GemCounterStates(gems.gameObject.AddComponent<Animator>());

            BuildInformation(ui, root);
            UICharacterShop character = BuildCharacter(ui, root);
            GameObject item = BuildItems(ui);
            GameObject upgrade = BuildUpgrade(ui, root);
            GameObject gem = BuildGems(ui, root);
            // This needs the three tables returned above: entering Info hides all three, and each
            // other state shows only its own table.
            ShopParts.RootStates(root.rootAnimator, item, upgrade, gem);
            // Each array index is the value its click passes: Tab0 sends 0, Tab1 sends 1 and
            // Upgrade sends 3. Tab2 calls ActiveIAPTable instead of ShopButtonClick.
            root.shopButtons = new[]
            {
                ShopParts.Smart(ui, "Tab0", "tab_characters", () => root.ShopButtonClick(0)),
                ShopParts.Smart(ui, "Tab1", "tab_potions", () => root.ShopButtonClick(1)),
                ShopParts.Smart(ui, "Tab2", "tab_gems", root.ActiveIAPTable),
                ShopParts.Smart(ui, "Upgrade", "tab_upgrade", () => root.ShopButtonClick(3)),
            };
            // Index 3 is the Upgrade tab, so the character panel is given that tab's object as its
            // upgrade button.
            character.buttonUpgrade = root.shopButtons[3].gameObject;
        }

        /// <summary>The showcase prefabs, under the Resources paths the shop configs name (Shop/Showcase_NAME), made once a run.</summary>
        static void RegisterShowcases()
        {
            // Loops over every CharacterName value, one showcase per character.
            foreach (CharacterName name in Enum.GetValues(typeof(CharacterName)))
            {
                string path = "Shop/Showcase_" + name;
                // A prefab is made only when nothing loads at that path.
                if (Resources.Load<GameObject>(path) == null) EngineHost.RegisterPrefab(path, ShopParts.Showcase(name));
            }
        }

        /// <summary>The selected character's stat bars, with the help panel about them.</summary>
        static void BuildInformation(Transform ui, UIRootShop root)
        {
            UIInformationCharacter info = Kit.Ui("CharacterStats", ui).AddComponent<UIInformationCharacter>();
            // Makes one stat row per TypeDisplay value, in enum order, each pairing its type with
            // its display.
            info.uiDisplayAbilites = Array.ConvertAll((UIInformationCharacter.TypeDisplay[])Enum.GetValues(typeof(UIInformationCharacter.TypeDisplay)),
                type => ShopParts.Stat(info.transform, type));
            Kit.Button(info.transform, "StatsHelp", root.OpenTutorialInforCharacter);
            // The panel is returned to the root, which opens and closes it through the two
            // tutorial methods.
            root.uiInformationCharacterTutorial = HelpPanel(ui, "StatsTutorial", "AP is attack power, Speed attacks per second, Hp and Stamina your reserves with their regain per second, Cost the stamina an attack takes, Range its reach. The thin bar shows the next upgrade.", root.CloseTutorialInforCharacter);
        }

        /// <summary>The buy-or-play panel: weapon, talents, the price of a locked character and its buttons.</summary>
        static UICharacterShop BuildCharacter(Transform ui, UIRootShop root)
        {
            UICharacterShop character = Kit.Ui("CharacterPanel", ui).AddComponent<UICharacterShop>();
            Transform panel = character.transform;
            character.weaponTypeText = Kit.Text(panel, "Weapon");
            character.talentText = Kit.Text(panel, "Talent");
            // PriceTag groups the gem icon and the price digits under one object, so the two can
            // be shown or hidden together.
            character.gemUI = Kit.Ui("PriceTag", panel);
            Kit.Image(character.gemUI.transform, "PriceGem", "gem");
            character.priceGemText = ShopParts.Digits(character.gemUI.transform, "Price", 4);
            character.buttonBuy = Kit.Button(panel, "Buy", character.BuyProcess).gameObject;
            character.buttonPlay = Kit.Button(panel, "Play", root.LoadToGamePlay).gameObject;
            // Starts hidden and hides itself again 2 seconds after it is shown.
            character.effectUnlockCharacter = ShopParts.Effect(panel, "UnlockFx", 2f);
            return character;
        }

        /// <summary>Tab 1: the HP and ST potions, their prices, the selected one's text and count, and BuyItem.</summary>
        static GameObject BuildItems(Transform ui)
        {
            GameObject table = Kit.Panel(ui, "ItemTable");
            UIItemViewer items = table.AddComponent<UIItemViewer>();
            // Order matters here: index 0 is the HP potion and index 1 the ST potion. The same
            // indices are used by SelectItem and priceDisplays.
            items.itemInShops = new[] { Kit.Asset<ItemDataShop>("Data/Shop/ItemShop_HPPotion"), Kit.Asset<ItemDataShop>("Data/Shop/ItemShop_STPotion") };
            items.smartButton = new[]
            {
                ShopParts.Smart(table.transform, "HpPotion", "potion_hp", () => items.SelectItem(0)),
                ShopParts.Smart(table.transform, "StPotion", "potion_st", () => items.SelectItem(1)),
            };
            // Three digit slots, so each price starts as a single visible 0.
            items.priceDisplays = new[] { ShopParts.Digits(table.transform, "HpPotionPrice", 3), ShopParts.Digits(table.transform, "StPotionPrice", 3) };
            items.nameImage = Kit.Image(table.transform, "ItemName");
            items.description = Kit.Text(table.transform, "Description");
            items.displayOwnerNumber = Kit.Text(table.transform, "Owned");
            Kit.Button(table.transform, "BuyItem", items.ButtonBuyProcess);
            return table;
        }

        /// <summary>Tab 3: the character's portrait and words and the Strength, Vitality and Stamina rows; returns the table the root shows.</summary>
        static GameObject BuildUpgrade(Transform ui, UIRootShop root)
        {
            UIUpgradeViewer viewer = Kit.Ui("UpgradeViewer", ui).AddComponent<UIUpgradeViewer>();
            root.uiUpgradeViewer = viewer;
            // The table is a child of the viewer, and it is the table, not the viewer, that the
            // root Animator shows and hides.
            GameObject table = Kit.Panel(viewer.transform, "UpgradeTable");
            viewer.nameImg = Kit.Image(table.transform, "CharacterName");
            viewer.avatarImg = Kit.Image(table.transform, "Avatar");
            viewer.textConversation = Kit.Text(table.transform, "Conversation");
            // Makes one row per TypeUpgrade value, in enum order, each holding its type.
            viewer.elements = Array.ConvertAll((UIUpgradeViewer.TypeUpgrade[])Enum.GetValues(typeof(UIUpgradeViewer.TypeUpgrade)), type =>
            {
                string name = type.ToString();
                UIUpgradeElementShop row = Kit.Ui(name, table.transform).AddComponent<UIUpgradeElementShop>();
                row.typeUpgrade = type;
                // Two slots for the level and four for the price.
                row.levelDisplay = ShopParts.Digits(row.transform, name + "Level", 2);
                row.priceDisplay = ShopParts.Digits(row.transform, name + "Price", 4);
                row.sliderUpgradeValue = ShopParts.Bar(row.transform, name + "Bar");
                // The pressed look comes from the Press bool on this button's own Animator.
                row.buttonController = ShopParts.Simple(row.transform, "Upgrade" + name, row.ButtonUpgradeProcess);
                return row;
            });
            Kit.Button(table.transform, "UpgradeHelp", root.OpenTutorialUpgradeCharacter);
            root.uiUpgradeCharacterTutorial = HelpPanel(ui, "UpgradeTutorial", "Each upgrade raises two stats by a tenth of their base; the price grows with the level, up to level 9.", root.CloseTutorialUpgradeCharacter);
            return table;
        }

        /// <summary>Tab 2: the gem packs for sale and CloseGems.</summary>
        static GameObject BuildGems(Transform ui, UIRootShop root)
        {
            GameObject table = Kit.Panel(ui, "GemTable");
            UIIAPController iap = table.AddComponent<UIIAPController>();
            iap.dataConfigGem = Kit.Asset<IAPShopData>("Data/Shop/IAPShopData");
            // The array is sized from the pack list in the config, so adding a pack there adds a
            // button here.
            iap.buttonBuyGem = new IAPCoinElement[iap.dataConfigGem.coinIaps.Count];
            for (int i = 0; i < iap.buttonBuyGem.Length; i++)
            {
                // Names are 1-based: i = 0 gives GemPack1.
                string name = "GemPack" + (i + 1);
                // The button is made with no handler because the IAPCoinElement that handles it is
                // added to this same object on the next line. Its listener is attached after that.
                Button button = Kit.Button(table.transform, name, null);
                IAPCoinElement pack = iap.buttonBuyGem[i] = button.gameObject.AddComponent<IAPCoinElement>();
                button.onClick.AddListener(pack.ButtonClick);
                pack.quantifyGemDisplay = Kit.Text(button.transform, name + "Gems");
                pack.priceDisplay = Kit.Text(button.transform, name + "Price");
            }
            Kit.Button(table.transform, "CloseGems", root.CloseGemShop);
            return table;
        }

        /// <summary>
        /// Makes a panel holding the text and a close button named "Close" plus the panel name. The
        /// caller keeps the returned panel.
        /// </summary>
        static GameObject HelpPanel(Transform ui, string name, string text, UnityEngine.Events.UnityAction close)
        {
            GameObject panel = Kit.Panel(ui, name);
            Kit.Text(panel.transform, name + "Text", text);
            Kit.Button(panel.transform, "Close" + name, close);
            return panel;
        }
    }
}
