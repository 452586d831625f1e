/*
 * Static helpers that build scene objects in code: plain GameObjects, UI objects with a
 * RectTransform, canvases, text, images, buttons, hidden panels and audio sources, plus loaders
 * that read sprites, clips and data assets through Resources. Each builder optionally parents the
 * new object and returns the component that the caller configures next.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Small builders for what a scene file would hold: objects, UI elements and blank art.</summary>
    internal static class Kit
    {
        public static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's local position, rotation and scale instead of
            // adjusting them to preserve its world placement.
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

        public static GameObject Ui(string name, Transform parent)
        {
            // Creating the object with a RectTransform up front gives it the transform that UI
            // layout under a canvas needs.
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static Canvas Canvas(string name, Transform parent = null)
        {
            GameObject go = Ui(name, parent);
            go.AddComponent<CanvasScaler>();
            return go.AddComponent<Canvas>();
        }

        public static Text Text(Transform parent, string name, string text = "")
        {
            Text t = Ui(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(Transform parent, string name, string sprite = null)
        {
            Image image = Ui(name, parent).AddComponent<Image>();
            // With no sprite name the Image keeps no sprite; a name that Resources cannot find
            // also leaves the sprite null.
            if (sprite != null) image.sprite = Sprite(sprite);
            return image;
        }

        /// <summary>A button whose onClick calls the handler, as a scene's persistent listener would.</summary>
        public static Button Button(Transform parent, string name, UnityAction onClick)
        {
            GameObject go = Ui(name, parent);
            // The Image is the graphic that receives pointer raycasts, so the button can be
            // clicked.
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            // A null handler yields a button with no listener.
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>A panel that starts hidden.</summary>
        public static GameObject Panel(Transform parent, string name, bool active = false)
        {
            GameObject go = Ui(name, parent);
            go.AddComponent<Image>();
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Paths are relative to a Resources folder: Sprite("checkbox_on") loads Art/checkbox_on
        /// and Clip("button_click") loads Sound/button_click; either returns null when nothing is
        /// there.
        /// </summary>
        public static Sprite Sprite(string name) => Resources.Load<Sprite>("Art/" + name);
        public static AudioClip Clip(string name) => Resources.Load<AudioClip>("Sound/" + name);

        public static AudioSource Source(Transform parent, string name)
        {
            AudioSource source = Add<AudioSource>(name, parent);
            // Turned off so the source stays silent until code plays it.
            source.playOnAwake = false;
            return source;
        }

        /// <summary>A data asset shipped under src/Resources/; missing data is a build fault.</summary>
        public static T Asset<T>(string path) where T : UnityEngine.Object => Resources.Load<T>(path) ?? throw new InvalidOperationException("Missing asset " + path);
    }
}
