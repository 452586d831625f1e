using Dralaza.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Parts of Scn_Shop: digit displays, tab and upgrade buttons, stat rows, showcase prefabs and their animator controllers.</summary>
    internal static class ShopParts
    {
        /// <summary>A number drawn with digit sprites (UISpriteTextDisplay), one child Image a digit; it shows 0 until set.</summary>
        public static UISpriteTextDisplay Digits(Transform parent, string name, int slots)
        {
            GameObject go = Kit.Ui(name, parent);
            UISpriteTextDisplay display = go.AddComponent<UISpriteTextDisplay>();
            display.spriteNumber = new Sprite[10];
            for (int d = 0; d < 10; d++) display.spriteNumber[d] = Kit.Sprite("Digits/" + d);
            for (int i = 0; i < slots; i++)
            {
                Kit.Image(go.transform, name + "Digit" + i, "Digits/0").gameObject.SetActive(i == slots - 1);
            }
            return display;
        }

        /// <summary>A SmartButton over a Button: its sprite marks the selected one (SPRITE_selected).</summary>
        public static SmartButton Smart(Transform parent, string name, string sprite, UnityAction onClick)
        {
            Button button = Kit.Button(parent, name, onClick);
            SmartButton smart = button.gameObject.AddComponent<SmartButton>();
            smart.activeSprite = Kit.Sprite(sprite);
            smart.deactiveSprite = Kit.Sprite(sprite + "_selected");
            smart.targetSprite = button.GetComponent<Image>();
            smart.targetSprite.sprite = smart.activeSprite;
            smart.eventTrigger = button.GetComponent<EventTrigger>();
            smart.anim = button.GetComponent<Animator>();
            smart.anim.AddState("Normal", 1f);
            smart.anim.AddState("Highlighted", 1f);
            smart.anim.AddState("Pressed", 0.2f, "Normal");
            smart.anim.AddState("Disabled", 1f);
            smart.anim.AddTransition("Disabled", "Actived", 0);
            smart.anim.AddTransition("Normal", "Actived", 1, "Disabled");
            smart.anim.AddTransition("Highlighted", "Highlighted", 1, "Normal");
            smart.anim.AddTransition("Pressed", "Pressed", 1, "Highlighted");
            smart.anim.AddTransition("Normal", "Normal", 1, "Highlighted");
            return smart;
        }

        /// <summary>A SimpleButton (pressed look by its Animator's Press bool) whose onClick calls the handler.</summary>
        public static SimpleButton Simple(Transform parent, string name, UnityAction onClick)
        {
            GameObject go = Kit.Ui(name, parent);
            go.AddComponent<Image>().sprite = Kit.Sprite("button_upgrade");
            SimpleButton button = go.AddComponent<SimpleButton>();
            Animator anim = go.GetComponent<Animator>();
            anim.AddState("Normal", 1f);
            anim.AddState("Pressed", 1f);
            anim.AddTransition("Pressed", "Press", 1, "Normal");
            anim.AddTransition("Normal", "Press", 0, "Pressed");
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>A bar that fills up to its value (SliderDisplayValueController over a filled Image).</summary>
        public static SliderDisplayValueController Bar(Transform parent, string name)
        {
            Image image = Kit.Image(parent, name, "bar");
            image.fillAmount = 0f;
            return image.gameObject.AddComponent<SliderDisplayValueController>();
        }

        /// <summary>A one-shot effect: hidden until shown, then it hides itself after TIME seconds.</summary>
        public static GameObject Effect(Transform parent, string name, float time)
        {
            GameObject fx = Kit.Ui(name, parent);
            fx.AddComponent<AutoDeactive>().timeAlive = time;
            fx.SetActive(false);
            return fx;
        }

        /// <summary>One stat of UIInformationCharacter: the next upgrade's bar behind the current one, the value and the upgrade's gain.</summary>
        public static UIInformationCharacter.UIBarDisplayElement Stat(Transform parent, UIInformationCharacter.TypeDisplay type)
        {
            string name = type.ToString();
            GameObject row = Kit.Ui(name, parent);
            UIAbilitiesDisplayController display = row.AddComponent<UIAbilitiesDisplayController>();
            display.sliderUpgradeValue = Bar(row.transform, name + "Next");
            display.sliderCurrentValue = Bar(row.transform, name + "Bar");
            display.displayCurrentValue = Kit.Text(row.transform, name + "Value").gameObject.AddComponent<UITextDisplayLerp>();
            display.displayUpgradeValue = Kit.Text(row.transform, name + "Gain").gameObject.AddComponent<UITextDisplayLerp>();
            display.displayUpgradeValue.gameObject.SetActive(false);
            display.effectUpgrade = Effect(row.transform, name + "UpgradeFx", 1f);
            return new UIInformationCharacter.UIBarDisplayElement { typeDisplay = type, uiAbilitiesDisplay = display };
        }

        /// <summary>The showcase prefab of a character: a slot whose child model plays the shop animations.</summary>
        public static GameObject Showcase(CharacterName name)
        {
            GameObject slot = EngineHost.NewPrefab("Showcase_" + name);
            GameObject model = Kit.Obj("Model", slot.transform);
            model.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("shop_" + name);
            Animator anim = model.AddComponent<Animator>();
            anim.AddState("Idle", 1f);
            anim.AddState("Selected", 1f);
            anim.AddState("Activated", 0.5f, "Ready", ShowcaseSound.Of(false));
            anim.AddState("Ready", 1f);
            anim.AddState("Attack", 0.5f, "Ready", ShowcaseSound.Of(true));
            anim.AddTransition("Idle", "Selected", 0);
            anim.AddTransition("Activated", "Activated");
            anim.AddTransition("Selected", "Selected", 1, "Idle");
            anim.AddTransition("Attack", "Attack", 1, "Ready");
            CharacterShopAnimator character = model.AddComponent<CharacterShopAnimator>();
            character.soundWeapon = Kit.Clip("shop_" + name + "_weapon");
            character.soundAction = Kit.Clip("shop_" + name + "_action");
            return slot;
        }

        /// <summary>
        /// The shop root's controller: bools isBuyItem, isUpgrade, isBuyGem move between Info, Item, Upgrade and Gem;
        /// each state shows its table, as the clips would.
        /// </summary>
        public static void RootStates(Animator anim, GameObject item, GameObject upgrade, GameObject gem)
        {
            GameObject[] tables = { item, upgrade, gem };
            anim.AddState("Info", 1f, null, ShopTableState.Of(tables, null));
            anim.AddState("Item", 1f, null, ShopTableState.Of(tables, item));
            anim.AddState("Upgrade", 1f, null, ShopTableState.Of(tables, upgrade));
            anim.AddState("Gem", 1f, null, ShopTableState.Of(tables, gem));
            anim.AddTransition("Gem", "isBuyGem");
            anim.AddTransition("Upgrade", "isUpgrade", 1, "Info");
            anim.AddTransition("Item", "isBuyItem", 1, "Info");
            anim.AddTransition("Info", "isBuyItem", 0, "Item");
            anim.AddTransition("Info", "isUpgrade", 0, "Upgrade");
            anim.AddTransition("Info", "isBuyGem", 0, "Gem");
        }

        /// <summary>The gem counter's controller: the MissingGem trigger plays a short shake.</summary>
        public static void GemCounterStates(Animator anim)
        {
            anim.AddState("Idle", 1f);
            anim.AddState("MissingGem", 0.5f, "Idle");
            anim.AddTransition("MissingGem", "MissingGem");
        }
    }

    /// <summary>What a shop root clip does: entering the state shows its table and hides the others.</summary>
    internal class ShopTableState : StateMachineBehaviour
    {
        public GameObject[] tables;
        public GameObject show;

        public static ShopTableState Of(GameObject[] tables, GameObject show)
        {
            ShopTableState state = CreateInstance<ShopTableState>();
            state.tables = tables;
            state.show = show;
            return state;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            foreach (GameObject table in tables) table.SetActive(table == show);
        }
    }

    /// <summary>The showcase clips' animation events: the action sound as it activates, the weapon sound as it attacks.</summary>
    internal class ShowcaseSound : StateMachineBehaviour
    {
        public bool weapon;

        public static ShowcaseSound Of(bool weapon)
        {
            ShowcaseSound sound = CreateInstance<ShowcaseSound>();
            sound.weapon = weapon;
            return sound;
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CharacterShopAnimator character = animator.GetComponent<CharacterShopAnimator>();
            if (weapon) character.PlayWeaponSound();
            else character.PlayActionSound();
        }
    }
}
