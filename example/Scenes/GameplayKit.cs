using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What a state's animation clip does in the gameplay scene: shows and hides children of the animator's object
    /// (paths under it), sets a bool, and fires an animation event (a message to the animator's object) as it starts.
    /// </summary>
    internal class StateClip : StateMachineBehaviour
    {
        public string[] show = new string[0];
        public string[] hide = new string[0];
        public string setBool = "";
        public string message = "";

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            foreach (string path in hide) Set(animator, path, false);
            foreach (string path in show) Set(animator, path, true);
            if (setBool.Length > 0) animator.SetBool(setBool, true);
            if (message.Length > 0) animator.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }

        static void Set(Animator animator, string path, bool on)
        {
            Transform t = animator.transform.Find(path);
            if (t != null && t.gameObject.activeSelf != on) t.gameObject.SetActive(on);
        }

        public static StateClip Make(string[] show = null, string[] hide = null, string setBool = "", string message = "")
        {
            StateClip clip = ScriptableObject.CreateInstance<StateClip>();
            clip.show = show ?? new string[0];
            clip.hide = hide ?? new string[0];
            clip.setBool = setBool;
            clip.message = message;
            return clip;
        }
    }

    /// <summary>A zombie's health drawn as a label over it (the text screen's health bar).</summary>
    internal class HealthLabel : MonoBehaviour
    {
        public Text text;
        HealthController health;

        void Awake() => health = GetComponent<HealthController>();

        void LateUpdate() => text.text = health.CurrentHealth + "/" + health.MaxHealth;
    }

    /// <summary>A scene label that draws a value the scene shows by other means (a bar's scale, an animation playing).</summary>
    internal class TextReadout : MonoBehaviour
    {
        public Func<string> read;
        Text text;

        void Awake() => text = GetComponent<Text>();

        void LateUpdate() => text.text = read();
    }

    /// <summary>Builders for the gameplay scene's recurring parts: digit displays, animators, effect prefabs.</summary>
    internal static class GameplayKit
    {
        public const int ZombieLayer = 9;
        public const int ZombieMask = 1 << ZombieLayer;

        /// <summary>The ten digit sprites, named by their digit so the screen reads them.</summary>
        public static Sprite[] Numbers()
        {
            var sprites = new Sprite[10];
            for (int i = 0; i < 10; i++) sprites[i] = Kit.Sprite(i.ToString());
            return sprites;
        }

        /// <summary>A number drawn with sprites: UISpriteTextDisplay over `slots` digit images.</summary>
        public static UISpriteTextDisplay Digits(Transform parent, string name, int slots)
        {
            GameObject go = Kit.Ui(name, parent);
            UISpriteTextDisplay display = go.AddComponent<UISpriteTextDisplay>();
            display.spriteNumber = Numbers();
            for (int i = 0; i < slots; i++) Kit.Image(go.transform, name + "Digit" + i);
            return display;
        }

        /// <summary>A HUD counter (SmartScore over its sprite digits).</summary>
        public static SmartScore Score(Transform parent, string name)
        {
            UISpriteTextDisplay display = Digits(parent, name, 6);
            return display.gameObject.AddComponent<SmartScore>();
        }

        /// <summary>A label whose text follows read() every frame.</summary>
        public static Text Readout(Transform parent, string name, Func<string> read)
        {
            Text text = Kit.Text(parent, name);
            text.gameObject.AddComponent<TextReadout>().read = read;
            return text;
        }

        /// <summary>A pooled particle effect that plays on spawn and returns to the pool after timeAlive.</summary>
        public static GameObject Effect(string name, float timeAlive = 1f, bool sorted = true)
        {
            GameObject go = EngineHost.NewPrefab(name, typeof(ParticleSystem));
            ParticleSystem.MainModule main = go.GetComponent<ParticleSystem>().main;
            main.duration = timeAlive;
            go.AddComponent<ParticleSystemRenderer>();
            go.AddComponent<FX_AutoDeactive>().timeAlive = timeAlive;
            if (sorted) go.AddComponent<FXSortingLayerBaseOnYAxis>().typeSorting = TypeSorting.Manual;
            return go;
        }

        /// <summary>An inactive effect child that shows when the code activates it and hides itself after timeAlive.</summary>
        public static GameObject ChildEffect(Transform parent, string name, float timeAlive)
        {
            GameObject go = Kit.Obj(name, parent);
            go.AddComponent<ParticleSystem>();
            go.AddComponent<FX_AutoDeactive>().timeAlive = timeAlive;
            go.SetActive(false);
            return go;
        }

        /// <summary>An inactive effect child that the code switches on and off itself.</summary>
        public static GameObject LastingEffect(Transform parent, string name)
        {
            GameObject go = Kit.Obj(name, parent);
            ParticleSystem.MainModule main = go.AddComponent<ParticleSystem>().main;
            main.loop = true;
            go.SetActive(false);
            return go;
        }

        /// <summary>A floating number prefab (damage, recovery, upgrade gain): a world canvas with TextNumber over a Text.</summary>
        public static GameObject TextNumberPrefab(string name)
        {
            GameObject go = EngineHost.NewPrefab(name, typeof(Canvas));
            go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            TextNumber number = go.AddComponent<TextNumber>();
            number.textNumber = Kit.Text(go.transform, name + "Value");
            number.speedUp = 1f;
            number.timeAlive = 0.8f;
            return go;
        }

        /// <summary>Adds the states of a small show/hide animator: an entry state and one state per trigger, reached from any state.</summary>
        public static void Banner(Animator anim, string entry, StateClip entryClip, params (string trigger, float length, StateClip clip)[] states)
        {
            anim.AddState(entry, 1f, null, entryClip);
            foreach (var s in states)
            {
                anim.AddState(s.trigger, s.length, s.length > 0f ? entry : null, s.clip);
                anim.AddTransition(s.trigger, s.trigger);
            }
        }
    }
}
