/*
 * Builds the gameplay scene from code. It adds the shared persistent objects and sound, the
 * registered prefabs, and the camera with one weather effect per map. It adds the controller
 * objects for waves, maps, rewards, abilities and backgrounds. It then builds a HUD canvas whose
 * root carries the three managers the rest of the HUD is wired into. Build's order matters:
 * GameplayPrefabs.Register runs before anything fetches a prefab by path. Inside Hud, the tutorial
 * and game-over builders run last because they take the managers, bars, buttons and panels made
 * earlier.
 */
using System.Collections.Generic;
using Dralaza.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scn_Gameplay: the camera with its map effects, the wave, map, reward, ability and background controllers, and
    /// the HUD canvas (UIGameplayController, LevelUpManager and SkillSupportManager on its root) with the LEFT/RIGHT
    /// attack buttons, bars, counters, potions, coin upgrades, support slots, level-up cards, tutorial, pause and
    /// game-over panels. The selected character (Characters/Char_&lt;Name&gt;) is spawned by UIGameplayController.Awake.
    /// </summary>
    public static class GameplayScene
    {
        /// <summary>
        /// Each of the ten ability skills is loaded from Data/Skills/&lt;name&gt; and given 5 in
        /// its DataSkillProperty. The six support skills below are given 3.
        /// </summary>
        static readonly string[] abilitySkills = { "ApUp", "SpeedUp", "HpUp", "HpRegainUp", "StaminaUp", "StaminaRegainUp", "PushBack", "ExpUp", "ReduceCost", "EventUp" };
        static readonly string[] supportSkills = { "DamageReduce", "AttackBoost", "StaminaRecover", "SupportRocket", "TimeRecover", "LongRange" };

        /// <summary>
        /// These are the tutorial's step texts, in order, handed to
        /// UITutorialController.arrayTexts. The bars and buttons wired in Tutorial are the HUD
        /// parts these lines talk about.
        /// </summary>
        static readonly string[] tutorialTexts =
        {
            "Zombies come from both sides. Tap LEFT or RIGHT to attack that side.",
            "Every attack costs stamina; it comes back over time.",
            "Kill zombies for experience, coins and gems.",
            "Level up! Choose one of the three cards.",
            "A card raises an ability or gives you a support skill.",
            "This is your health.",
            "Tap the health potion to recover health.",
            "This is your stamina.",
            "Tap the stamina potion to recover stamina.",
            "At this level the cards are support skills.",
            "Tap your support skill to use it.",
            "Spend the coins of this run on attack, health and stamina.",
            "Each upgrade costs more than the last. Good luck!",
        };

        public static void Build()
        {
            // Persistent.Build runs before Persistent.Sound, which hands back the effects parent
            // and the music source that Sounds needs.
            Persistent.Build();
            Persistent.Sound(out Transform effects, out AudioSource music);
            // Register must come before every GameplayPrefabs.Get in this scene, because Get
            // throws on an unregistered path. It returns at once when an earlier build in the same
            // world has already registered the prefabs.
            GameplayPrefabs.Register();
            Sounds(effects, music);
            Kit.Add<RewardVmax>("Ads");
            Kit.Add<InterstitialVmax>("Ads");
            MainCamera();

            // numberMap 2 matches the two camera effects Effect_Map01 and Effect_Map02, the two
            // background music clips and the two registered backgrounds.
            Kit.Add<MapDataController>("MapDataController").numberMap = 2;
            Kit.Add<AbilityCharacterController>("AbilityCharacterController");
            GameWaveController wave = Kit.Add<GameWaveController>("GameWaveController");
            wave.effectSun = GameplayPrefabs.Get("Gameplay/Sun");
            wave.airSpawner = GameplayPrefabs.Get("Gameplay/AirSpawner");
            wave.widthGroundX = 15f;
            wave.widthGroundY = 2f;
            Reward();
            Kit.Add<BackgroundManager>("BackgroundManager").speedChange = 0.6f;
            Kit.Add<ComboViewer>("ComboViewer");
            Kit.Add<AnalysisCollection>("AnalysisCollection");

            Hud();
        }

        /// <summary>
        /// Effects play through a new GameplayEffects source under Persistent's effects parent.
        /// Music uses Persistent's shared source, with the map clips in map order followed by a
        /// separate boss clip.
        /// </summary>
        static void Sounds(Transform effects, AudioSource music)
        {
            SoundGameplay sound = Kit.Add<SoundGameplay>("SoundGameplay");
            sound.effectSource = Kit.Source(effects, "GameplayEffects");
            sound.backgroundSource = music;
            sound.backgroundClips = new[] { Kit.Clip("music_map01"), Kit.Clip("music_map02") };
            sound.bossMusic = Kit.Clip("music_boss");
            sound.levelUpSound = Kit.Clip("level_up");
            sound.buffSkillSound = Kit.Clip("buff_skill");
            sound.bulletFallSound = Kit.Clip("bullet_fall");
            sound.clickItemSound = Kit.Clip("click_item");
            sound.coinHitUISound = Kit.Clip("coin_hit_ui");
            sound.explosionSound = Kit.Clip("explosion");
            sound.footStepSound = Kit.Clip("foot_step");
            sound.gameOverSound = Kit.Clip("game_over");
            sound.hitGroundSound = Kit.Clip("hit_ground");
            sound.itemHitUISound = Kit.Clip("item_hit_ui");
            sound.panelAppearSound = Kit.Clip("panel_appear");
            sound.readySound = Kit.Clip("ready");
            sound.reviveSound = Kit.Clip("revive");
            sound.upgradeAbilitiesSound = Kit.Clip("upgrade_abilities");
            sound.usePotionSound = Kit.Clip("use_potion");
            sound.warningLowHpSound = Kit.Clip("warning_low_hp");
            sound.waveClearSound = Kit.Clip("wave_clear");
        }

        /// <summary>The camera (MainCamera, CameraFollowCharacter) with one inactive effect child per map, Effect_MapNN.</summary>
        static void MainCamera()
        {
            // An orthographic size of 5 shows 10 units from top to bottom. The camera sits 1.5 up
            // and at z −10.
            Camera camera = Kit.Add<Camera>("Main Camera");
            camera.tag = "MainCamera";
            camera.orthographicSize = 5f;
            camera.transform.position = new Vector3(0f, 1.5f, -10f);
            camera.gameObject.AddComponent<CameraFollowCharacter>();
            // There is one child per map, Effect_Map01 and Effect_Map02. Each holds a looping
            // Weather particle system with two colors for FX_ColorBaseOnBackground and starts
            // inactive.
            for (int map = 1; map <= 2; map++)
            {
                GameObject effect = Kit.Obj("Effect_Map" + map.ToString("00"), camera.transform);
                GameObject weather = Kit.Obj("Weather", effect.transform);
                ParticleSystem.MainModule main = weather.AddComponent<ParticleSystem>().main;
                main.loop = true;
                weather.AddComponent<ParticleSystemRenderer>();
                weather.AddComponent<FX_ColorBaseOnBackground>().colors = new[] { new Color(0.6f, 0.8f, 0.5f), new Color(0.7f, 0.7f, 0.8f) };
                effect.SetActive(false);
            }
        }

        static void Reward()
        {
            RewardPlayerController reward = Kit.Add<RewardPlayerController>("RewardPlayerController");
            // The pumpkin, fly, drop and rocket prefabs all come from paths GameplayPrefabs
            // registered. The same Gameplay/Rocket is later given to the support manager.
            reward.probabilityPumpkin = 30f;
            reward.pumpkinPrefab = GameplayPrefabs.Get("Gameplay/Pumpkin");
            reward.coinFly = GameplayPrefabs.Get("Gameplay/CoinFly");
            reward.gemFly = GameplayPrefabs.Get("Gameplay/GemFly");
            reward.fxCoinPrefabs = GameplayPrefabs.Get("Gameplay/DropCoin");
            reward.fxGemPrefabs = GameplayPrefabs.Get("Gameplay/DropGem");
            reward.fxHpPotionPrefabs = GameplayPrefabs.Get("Gameplay/DropHpPotion");
            reward.fxStPotionPrefabs = GameplayPrefabs.Get("Gameplay/DropStPotion");
            reward.prefabsRocketItems = GameplayPrefabs.Get("Gameplay/Rocket");
            reward.adsSkillPowerUp = 3;
            reward.probabilityAdsSkill = 10f;
            // The gold and gem bounds are stored as the x and y of a Vector2: 70 to 150 gold and 3
            // to 5 gems.
            reward.limitedRandomGold = new Vector2(70f, 150f);
            reward.limitedRandomGem = new Vector2(3f, 5f);
        }

        // ---- HUD ----

        static void Hud()
        {
            Canvas canvas = Kit.Canvas("GameplayCanvas");
            canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1280f, 720f);
            Transform root = canvas.transform;
            // UIGameplayController, SkillSupportManager and LevelUpManager all live on the canvas
            // root. The tutorial and game-over builders receive them as arguments and read the
            // fields assigned here.
            UIGameplayController ui = root.gameObject.AddComponent<UIGameplayController>();
            SkillSupportManager support = root.gameObject.AddComponent<SkillSupportManager>();
            LevelUpManager levelUp = root.gameObject.AddComponent<LevelUpManager>();

            // The attack buttons get no click listener; ButtonControlCharacter on each one carries
            // the side.
            AttackButton(root, "LEFT", ButtonControlCharacter.TypeControl.LEFT);
            AttackButton(root, "RIGHT", ButtonControlCharacter.TypeControl.RIGHT);

            // Bar also fills the two out digit displays on ui, so each call wires three fields.
            ui.uiHealth = Bar(root, "Health", out ui.currentHealthDisplay, out ui.maxHealthDisplay);
            ui.uiStamina = Bar(root, "Stamina", out ui.currentStaminaDisplay, out ui.maxStaminaDisplay);
            ui.avatarImageGameplay = Kit.Image(root, "Avatar");
            // There is one avatar entry for every CharacterName value, with sprites such as
            // avatar_Charlotte, so whichever character is selected has a match.
            var avatars = new List<UIGameplayController.AvatarSetting>();
            foreach (CharacterName name in System.Enum.GetValues(typeof(CharacterName)))
            {
                avatars.Add(new UIGameplayController.AvatarSetting { name = name, sprite = Kit.Sprite("avatar_" + name) });
            }
            ui.avatars = avatars.ToArray();
            // Wave and level get two-digit displays; Score gives the coin and gem counters six
            // digits each.
            ui.waveDisplay = GameplayKit.Digits(root, "Wave", 2);
            ui.levelDisplay = GameplayKit.Digits(root, "Level", 2);
            // The counters are parented to the CoinBar and GemBar points. These are anchored at
            // the top-left corner, 160 and 360 px to the right and 40 px down, and are the same
            // TypeGUI points the coin and gem drops fly to.
            ui.coinDisplay = GameplayKit.Score(Anchor(root, "CoinBar", TypeGUI.CoinBar, new Vector2(0f, 1f), new Vector2(160f, -40f)), "Coins");
            ui.gemDisplay = GameplayKit.Score(Anchor(root, "GemBar", TypeGUI.GemBar, new Vector2(0f, 1f), new Vector2(360f, -40f)), "Gems");
            Transform expBar = Kit.Ui("ExpBar", root).transform;
            ui.uiPanelExp = Kit.Image(expBar, "ExpCover").gameObject;
            Transform cover = ui.uiPanelExp.transform;
            // The label reads the cover's vertical scale. A scale of 0.25 gives (1 − 0.25) × 100 =
            // 75%, and a full cover of 1 gives 0%.
            GameplayKit.Readout(expBar, "Exp", () => Mathf.RoundToInt((1f - cover.localScale.y) * 100f) + "%");
            ui.healthWarningEffect = Kit.Text(root, "LowHealth", "Low health!").gameObject;
            ui.healthWarningEffect.SetActive(false);
            ui.percentageWarning = 20f;
            ui.waveAnim = WaveBanner(root);

            // The Pause button calls ui.PauseGame directly, and the pause panel's Resume and Home
            // buttons call back into the same controller.
            Kit.Button(root, "Pause", ui.PauseGame);
            SpeedButton(root);
            GameObject pause = Kit.Panel(root, "PausePanel");
            ui.pauseAnim = pause.AddComponent<Animator>();
            Kit.Text(pause.transform, "PausedTitle", "Paused");
            Kit.Button(pause.transform, "Resume", ui.Resume);
            Kit.Button(pause.transform, "Home", ui.ReturnHome);

            // The two potion buttons are anchored at the bottom-left corner, 80 px in and 160 and
            // 80 px up. Through Place they also serve as the targets for the health and stamina
            // potion drops.
            UIPotionManager potions = Kit.Ui("Potions", root).AddComponent<UIPotionManager>();
            potions.maximumInitilaPotion = 3;
            potions.hpPotion = Potion(potions.transform, "HpPotion", TypePotion.HP, TypeGUI.HealthPotionBar, new Vector2(80f, 160f));
            potions.stPotion = Potion(potions.transform, "StPotion", TypePotion.ST, TypeGUI.StaminaPotionBar, new Vector2(80f, 80f));

            UIUpgradeAbilitiesManager upgrades = Kit.Ui("Upgrades", root).AddComponent<UIUpgradeAbilitiesManager>();
            // The three upgrades start at costs 12, 10 and 8 for attack, health and stamina, and
            // Upgrade gives each a costChange of 2.
            upgrades.elements = new[]
            {
                Upgrade(upgrades.transform, "UpgradeAttack", TypeUpgradeAbilities.AP, 12),
                Upgrade(upgrades.transform, "UpgradeHealth", TypeUpgradeAbilities.Hp, 10),
                Upgrade(upgrades.transform, "UpgradeStamina", TypeUpgradeAbilities.ST, 8),
            };
            upgrades.prefabApText = GameplayPrefabs.Get("Gameplay/ApNumber");
            upgrades.prefabHpText = GameplayPrefabs.Get("Gameplay/HpNumber");
            upgrades.prefabStText = GameplayPrefabs.Get("Gameplay/StNumber");

            Transform skillBar = Kit.Ui("SkillBar", root).transform;
            // There are three slots, and supportSkills starts as an empty array.
            support.elements = new[] { SkillSlot(skillBar, 0), SkillSlot(skillBar, 1), SkillSlot(skillBar, 2) };
            support.supportSkills = new SkillSupportBonus[0];
            support.rocketPrefabs = GameplayPrefabs.Get("Gameplay/Rocket");

            // LevelUp must run before Tutorial, which reads levelUp.levelUpContainer, the field
            // LevelUp sets.
            LevelUp(root, levelUp);

            UITextItemPickUp pickUp = Kit.Ui("PickUp", root).AddComponent<UITextItemPickUp>();
            pickUp.textDisplay = Kit.Text(pickUp.transform, "PickUpText");
            pickUp.textDisplay.gameObject.SetActive(false);
            pickUp.anim = pickUp.gameObject.AddComponent<Animator>();
            // The pick-up banner's entry state, Hidden, hides PickUpText. The Appear trigger shows
            // it, and because its length of 2 is above 0 the state returns to Hidden 2 s later.
            GameplayKit.Banner(pickUp.anim, "Hidden", StateClip.Make(hide: new[] { "PickUpText" }), ("Appear", 2f, StateClip.Make(show: new[] { "PickUpText" })));
            pickUp.coinColor = Color.yellow;
            pickUp.gemColor = Color.cyan;
            pickUp.healthColor = Color.red;
            pickUp.staminaColor = Color.green;
            pickUp.supportRocketColor = Color.magenta;

            // Tutorial and GameOver come last because they read support.elements,
            // upgrades.elements, the potion buttons, the bars and ui.ReturnHome, all of which are
            // assigned above.
            Tutorial(root, levelUp, potions, upgrades, support, ui, skillBar);
            GameOver(root, ui);
        }

        /// <summary>An attack button: a Button-looking image with ButtonControlCharacter (pointer down attacks that side).</summary>
        static void AttackButton(Transform parent, string name, ButtonControlCharacter.TypeControl side)
        {
            Button button = Kit.Button(parent, name, null);
            button.gameObject.AddComponent<ButtonControlCharacter>().typeControl = side;
        }

        /// <summary>A HUD bar (UIHealthController scaling its image) with its current and maximum numbers.</summary>
        static UIHealthController Bar(Transform parent, string name, out UISpriteTextDisplay current, out UISpriteTextDisplay max)
        {
            // The bar image and both four-digit displays share a <Name>Group parent, and the
            // tutorial later uses that parent as the health or stamina bar.
            Transform group = Kit.Ui(name + "Group", parent).transform;
            UIHealthController bar = Kit.Image(group, name + "Bar").gameObject.AddComponent<UIHealthController>();
            current = GameplayKit.Digits(group, name, 4);
            max = GameplayKit.Digits(group, name + "Max", 4);
            return bar;
        }

        /// <summary>A HUD point the flying rewards head for (ConvertCanvasToWorldSpace), placed by anchor and offset.</summary>
        static Transform Anchor(Transform parent, string name, TypeGUI gui, Vector2 anchor, Vector2 position)
        {
            GameObject go = Kit.Ui(name, parent);
            Place(go, gui, anchor, position);
            return go.transform;
        }

        /// <summary>
        /// Setting anchorMin and anchorMax to one point makes the position an offset from that
        /// corner without stretching. The TypeGUI on ConvertCanvasToWorldSpace is the value a
        /// drop's bar is matched by.
        /// </summary>
        static void Place(GameObject go, TypeGUI gui, Vector2 anchor, Vector2 position)
        {
            var rect = (RectTransform)go.transform;
            rect.anchorMin = rect.anchorMax = anchor;
            rect.anchoredPosition = position;
            go.AddComponent<ConvertCanvasToWorldSpace>().typeGui = gui;
        }

        /// <summary>The wave banner: Really, NextTurn, Warning and Clear each show their line for a while.</summary>
        static Animator WaveBanner(Transform parent)
        {
            // All four lines start inactive, and Hidden hides them again on entry. Each trigger
            // shows only its own line and returns to Hidden after its length: 2 s for Really,
            // NextTurn and Clear, and 3 s for Warning.
            GameObject go = Kit.Ui("WaveBanner", parent);
            string[] lines = { "BannerReady", "BannerNextTurn", "BannerWarning", "BannerClear" };
            Kit.Text(go.transform, lines[0], "Ready!");
            Kit.Text(go.transform, lines[1], "Next turn");
            Kit.Text(go.transform, lines[2], "Warning: the boss is coming!");
            Kit.Text(go.transform, lines[3], "Wave clear");
            foreach (string line in lines) go.transform.Find(line).gameObject.SetActive(false);
            Animator anim = go.AddComponent<Animator>();
            GameplayKit.Banner(anim, "Hidden", StateClip.Make(hide: lines),
                ("Really", 2f, StateClip.Make(show: new[] { lines[0] })),
                ("NextTurn", 2f, StateClip.Make(show: new[] { lines[1] })),
                ("Warning", 3f, StateClip.Make(show: new[] { lines[2] })),
                ("Clear", 2f, StateClip.Make(show: new[] { lines[3] })));
            return anim;
        }

        /// <summary>The speed button: GameManager.ChangeSpeedGame (x1 ↔ x2), its sprite showing the speed.</summary>
        static void SpeedButton(Transform parent)
        {
            Button button = Kit.Button(parent, "Speed", null);
            Image image = button.GetComponent<Image>();
            // Show picks the sprite from the current speed. It runs once so the button starts with
            // the right sprite, and again after each ChangeSpeedGame.
            void Show() => image.sprite = Kit.Sprite(GameManager.Instance.CurrentSpeedGame == GameManager.TypeSpeedGame.x1 ? "speed_x1" : "speed_x2");
            Show();
            button.onClick.AddListener(() =>
            {
                GameManager.Instance.ChangeSpeedGame();
                Show();
            });
        }

        static UIPotionController Potion(Transform parent, string name, TypePotion type, TypeGUI gui, Vector2 position)
        {
            Button button = Kit.Button(parent, name, null);
            Place(button.gameObject, gui, Vector2.zero, position);
            UIPotionController potion = button.gameObject.AddComponent<UIPotionController>();
            potion.typePotion = type;
            potion.button = button;
            // The potion count uses two digits, and the button is handed to the controller along
            // with its type.
            potion.displayQuantifyPotion = GameplayKit.Digits(button.transform, name + "Count", 2);
            return potion;
        }

        static UIUpgradeAbilitiesElement Upgrade(Transform parent, string name, TypeUpgradeAbilities type, int cost)
        {
            Button button = Kit.Button(parent, name, null);
            button.gameObject.AddComponent<Animator>();
            UIUpgradeAbilitiesElement element = button.gameObject.AddComponent<UIUpgradeAbilitiesElement>();
            element.typeUpgrade = type;
            element.initialCost = cost;
            element.costChange = 2;
            element.button = button;
            element.priceDisplay = GameplayKit.Digits(button.transform, name + "Price", 4);
            return element;
        }

        /// <summary>A support skill slot: the button, icon, cooldown fill, level (or MAX), effect time and cooldown numbers.</summary>
        static SkillSupportGUIElement SkillSlot(Transform parent, int index)
        {
            string name = "Skill" + index;
            Button button = Kit.Button(parent, name, null);
            SkillSupportGUIElement slot = button.gameObject.AddComponent<SkillSupportGUIElement>();
            button.onClick.AddListener(slot.ButtonClickProcess);
            slot.button = button;
            slot.icon = Kit.Image(button.transform, name + "Icon");
            slot.panelCountdown = Kit.Image(button.transform, name + "Cooldown");
            Transform levelBox = Kit.Ui(name + "LevelBox", button.transform).transform;
            slot.levelDisplay = GameplayKit.Digits(levelBox, name + "Level", 2);
            slot.maxImge = Kit.Text(levelBox, name + "Max", "MAX").gameObject;
            slot.maxImge.SetActive(false);
            slot.timeLiveDisplay = GameplayKit.Digits(button.transform, name + "Time", 2);
            slot.timeLiveDisplay.gameObject.SetActive(false);
            slot.countdownDisplay = GameplayKit.Digits(button.transform, name + "Countdown", 2);
            return slot;
        }

        /// <summary>LevelUpManager's board (three cards and three ad cards), its "level up" text and the skill list.</summary>
        static void LevelUp(Transform root, LevelUpManager levelUp)
        {
            // The three plain cards and the three ad cards share one board, and Card leaves every
            // card inactive.
            GameObject board = Kit.Panel(root, "LevelUpBoard");
            levelUp.levelUpContainer = board;
            levelUp.anim = board.AddComponent<Animator>();
            Kit.Text(board.transform, "LevelUpTitle", "Level up! Choose one card.");
            levelUp.elementUIs = new[] { Card(board.transform, "Card0", false), Card(board.transform, "Card1", false), Card(board.transform, "Card2", false) };
            levelUp.elementUIAdss = new[] { Card(board.transform, "AdCard0", true), Card(board.transform, "AdCard1", true), Card(board.transform, "AdCard2", true) };
            Text text = Kit.Text(root, "LevelUpText");
            Animation animation = text.gameObject.AddComponent<Animation>();
            // The LEVEL UP! text has no clip of its own: the readout shows it only while the
            // Animation component reports isPlaying, and an empty string otherwise.
            text.gameObject.AddComponent<TextReadout>().read = () => animation.isPlaying ? "LEVEL UP!" : "";
            levelUp.levelUpText = animation;
            levelUp.probabilySupportSkillAppear = 20f;
            levelUp.listSkillData = new List<LevelUpManager.DataSkillProperty>();
            foreach (string skill in abilitySkills)
            {
                // Every listed skill needs a SkillLevelUp asset under Data/Skills/, e.g.
                // Data/Skills/ApUp. The list holds the ten ability skills first and then the six
                // support skills.
                levelUp.listSkillData.Add(new LevelUpManager.DataSkillProperty(Kit.Asset<SkillLevelUp>("Data/Skills/" + skill), 5));
            }
            foreach (string skill in supportSkills)
            {
                levelUp.listSkillData.Add(new LevelUpManager.DataSkillProperty(Kit.Asset<SkillLevelUp>("Data/Skills/" + skill), 3));
            }
        }

        static LevelUpElement Card(Transform parent, string name, bool ads)
        {
            Button button = Kit.Button(parent, name, null);
            LevelUpElement card = button.gameObject.AddComponent<LevelUpElement>();
            button.onClick.AddListener(card.OnClick);
            card.icon = Kit.Image(button.transform, name + "Icon");
            card.nameText = Kit.Text(button.transform, name + "Name");
            card.descriptionText = Kit.Text(button.transform, name + "Description");
            card.valueText = Kit.Text(button.transform, name + "Value");
            card.costText = Kit.Text(button.transform, name + "Cost");
            card.levelText = Kit.Text(button.transform, name + "Level");
            // Ad cards differ from plain cards only by this extra video line.
            if (ads) Kit.Text(button.transform, name + "Video", "Watch a video: the bonus x3");
            button.gameObject.SetActive(false);
            return card;
        }

        /// <summary>
        /// UITutorialController under the HUD root (so the panels it lifts keep their managers above them): the ask,
        /// ask-again and closed popups (TutorialYes/TutorialNo/TutorialOk) and the step panel (TutorialNext).
        /// </summary>
        static void Tutorial(Transform root, LevelUpManager levelUp, UIPotionManager potions, UIUpgradeAbilitiesManager upgrades,
            SkillSupportManager support, UIGameplayController ui, Transform skillBar)
        {
            GameObject go = Kit.Ui("Tutorial", root);
            Animator anim = go.AddComponent<Animator>();
            // The bool isOpen moves Closed to Open when 1 and back when 0. Neither state names a
            // next state, so each holds; entering them shows or hides TutorialStep.
            anim.AddState("Closed", 1f, null, StateClip.Make(hide: new[] { "TutorialStep" }));
            anim.AddState("Open", 1f, null, StateClip.Make(show: new[] { "TutorialStep" }));
            anim.AddTransition("Open", "isOpen", 1, "Closed");
            anim.AddTransition("Closed", "isOpen", 0, "Open");
            UITutorialController tutorial = go.AddComponent<UITutorialController>();

            GameObject step = Kit.Panel(go.transform, "TutorialStep");
            tutorial.textTutorial = Kit.Text(step.transform, "TutorialText");
            // TutorialNext, TutorialOk and TutorialYes all call ButtonClick(true); only TutorialNo
            // passes false.
            Kit.Button(step.transform, "TutorialNext", () => tutorial.ButtonClick(true));
            tutorial.arrayTexts = tutorialTexts;

            tutorial.popUpAskTutorialMode = Ask(go.transform, "TutorialAsk", "Would you like a guide through the game?", tutorial);
            tutorial.popUpAskShowAgain = Ask(go.transform, "TutorialAgain", "Ask about the guide again next time?", tutorial);
            GameObject closed = Kit.Panel(go.transform, "TutorialClosed");
            Kit.Text(closed.transform, "TutorialClosedText", "The guide is off. You can turn it on in the settings.");
            Kit.Button(closed.transform, "TutorialOk", () => tutorial.ButtonClick(true));
            tutorial.popUpClose = closed.AddComponent<Popup>();

            // These are the HUD parts the tutorial points at. The health and stamina bars are the
            // group parents made by Bar, not the bar images, and the skill button is slot 0's.
            tutorial.levelUpBoard = levelUp.levelUpContainer.transform;
            tutorial.healthBar = ui.uiHealth.transform.parent;
            tutorial.staminaBar = ui.uiStamina.transform.parent;
            tutorial.skillBar = skillBar;
            tutorial.skillButton = support.elements[0].button;
            tutorial.upgradeAbilitiesbar = upgrades.transform;
            // ConvertAll collects the three upgrade buttons in their attack, health, stamina
            // order.
            tutorial.upgradeAbilitiesButtons = System.Array.ConvertAll(upgrades.elements, e => e.button);
            tutorial.hpPotionBar = potions.hpPotion.transform;
            tutorial.stPotionBar = potions.stPotion.transform;
        }

        static Popup Ask(Transform parent, string name, string question, UITutorialController tutorial)
        {
            // Both ask popups are built this way; only the name and question differ, and the
            // panel's Popup is what the tutorial holds.
            GameObject panel = Kit.Panel(parent, name);
            Kit.Text(panel.transform, name + "Text", question);
            Kit.Button(panel.transform, "TutorialYes", () => tutorial.ButtonClick(true));
            Kit.Button(panel.transform, "TutorialNo", () => tutorial.ButtonClick(false));
            return panel.AddComponent<Popup>();
        }

        /// <summary>
        /// UIGameOverController with its animator (unscaled: the game is paused there). PlayerDead opens the revive offer
        /// (Revive by gems, ReviveVideo, Skip); left alone for 10 s its clip's event calls ShowStatic. Static shows the
        /// records, HighScore the banner, ButtonAppear the Rank and GameOverHome buttons.
        /// </summary>
        static void GameOver(Transform root, UIGameplayController ui)
        {
            GameObject go = Kit.Ui("GameOver", root);
            Animator anim = go.AddComponent<Animator>();
            // UnscaledTime keeps this animator running while the time scale is 0, so the 10 s
            // Revive state still counts down on a paused game.
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            UIGameOverController gameOver = go.AddComponent<UIGameOverController>();
            gameOver.animUIGameover = anim;

            GameObject revive = Kit.Ui("ReviveSection", go.transform);
            Kit.Text(revive.transform, "ReviveTitle", "You died! Revive?");
            // The gem revive and the video revive are separate children under ReviveSection. Skip
            // calls ShowStatic directly instead of waiting for the timeout.
            gameOver.uiReviveGem = Kit.Ui("ReviveGem", revive.transform);
            gameOver.gemText = Kit.Text(gameOver.uiReviveGem.transform, "ReviveCost");
            Kit.Button(gameOver.uiReviveGem.transform, "Revive", gameOver.ReviveGemProcess);
            gameOver.uiReviveAds = Kit.Ui("ReviveAds", revive.transform);
            Kit.Text(gameOver.uiReviveAds.transform, "ReviveVideoText", "Watch a video to revive for free");
            Kit.Button(gameOver.uiReviveAds.transform, "ReviveVideo", gameOver.AdsReviveProcess);
            Kit.Button(revive.transform, "Skip", gameOver.ShowStatic);

            GameObject stats = Kit.Ui("StaticSection", go.transform);
            Kit.Text(stats.transform, "GameOverTitle", "Game over");
            gameOver.avatar = Kit.Image(stats.transform, "GameOverAvatar");
            gameOver.ExpRecorder = Record(stats.transform, "ExpRecord", "Experience");
            gameOver.TimeRecorder = Record(stats.transform, "TimeRecord", "Time");
            gameOver.KillRecorder = Record(stats.transform, "KillRecord", "Kills");
            gameOver.ComboRecorder = Record(stats.transform, "ComboRecord", "Best combo");
            Kit.Text(stats.transform, "NewHighScore", "New high score!");
            GameObject buttons = Kit.Ui("StaticButtons", stats.transform);
            Kit.Button(buttons.transform, "Rank", gameOver.RankButtonProcess);
            Kit.Button(buttons.transform, "GameOverHome", ui.ReturnHome);
            // The buttons, the high-score line, the stats section and the revive section all start
            // inactive, and the animator's states switch them on by path.
            buttons.SetActive(false);
            stats.transform.Find("NewHighScore").gameObject.SetActive(false);
            stats.SetActive(false);
            revive.SetActive(false);

            GameObject popUp = Kit.Ui("PopUp", go.transform);
            gameOver.popUpController = popUp.AddComponent<PopUpController>();
            GameObject message = Kit.Panel(popUp.transform, "PopUpMessage");
            gameOver.popUpController.popUpObject = message;
            gameOver.popUpController.textMsg = Kit.Text(message.transform, "PopUpText");
            // Closing the popup only deactivates its message panel.
            Kit.Button(message.transform, "ClosePopUp", () => message.SetActive(false));

            string[] sections = { "ReviveSection", "StaticSection" };
            anim.AddState("Hidden", 1f, null, StateClip.Make(hide: sections));
            // Revive lasts 10 s and then moves to TimeOut. Its clip shows ReviveSection and sets
            // PlayerDead true on entry.
            anim.AddState("Revive", 10f, "TimeOut", StateClip.Make(show: new[] { "ReviveSection" }, setBool: "PlayerDead"));
            // TimeOut has length 0 and no next state: on entry it sends ShowStatic to the GameOver
            // object, with no receiver required, and stays there.
            anim.AddState("TimeOut", 0f, null, StateClip.Make(message: "ShowStatic"));
            // Static shows its section but hides the revive section, the high-score line and the
            // buttons, which the HighScore and ButtonAppear triggers show later. Paths are
            // relative to GameOver, e.g. StaticSection/NewHighScore.
            anim.AddState("Static", 1f, null, StateClip.Make(show: new[] { "StaticSection" },
                hide: new[] { "ReviveSection", "StaticSection/NewHighScore", "StaticSection/StaticButtons" }));
            anim.AddState("HighScore", 1f, null, StateClip.Make(show: new[] { "StaticSection/NewHighScore" }));
            anim.AddState("Buttons", 1f, null, StateClip.Make(show: new[] { "StaticSection/StaticButtons" }));
            // Static, HighScore and Buttons are reached from any state by their triggers. None of
            // them names a next state, so each holds until another transition.
            anim.AddTransition("Static", "Static");
            anim.AddTransition("HighScore", "HighScore");
            anim.AddTransition("Buttons", "ButtonAppear");
            // The bool PlayerDead moves Hidden to Revive when 1 and Revive back to Hidden when 0.
            anim.AddTransition("Revive", "PlayerDead", 1, "Hidden");
            anim.AddTransition("Hidden", "PlayerDead", 0, "Revive");
        }

        /// <summary>A record line: label, value and a "new record" mark its HighScore trigger shows.</summary>
        static UIRecordElement Record(Transform parent, string name, string label)
        {
            GameObject go = Kit.Ui(name, parent);
            Animator anim = go.AddComponent<Animator>();
            // Each record has its own unscaled animator, so its HighScore trigger also runs on the
            // paused game-over screen. That trigger's length is 0, so Banner sets no return to
            // Shown and the mark stays.
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            GameplayKit.Banner(anim, "Shown", null, ("HighScore", 0f, StateClip.Make(show: new[] { name + "New" })));
            UIRecordElement record = go.AddComponent<UIRecordElement>();
            record.anim = anim;
            Kit.Text(go.transform, name + "Label", label);
            record.displayText = Kit.Text(go.transform, name + "Value");
            // The <Name>New mark starts hidden. Shown has no clip, so only the HighScore state
            // changes the mark.
            Kit.Text(go.transform, name + "New", "New record!").gameObject.SetActive(false);
            return record;
        }
    }
}
