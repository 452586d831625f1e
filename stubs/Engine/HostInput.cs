// Stand-in for the Unity engine: the player's input as the host delivers it (taps, drags, keys) and the text screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>Frames a drag takes.</summary>
        const int DragFrames = 6;

        /// <summary>
        /// Taps the active object named NAME (the most recent one that can take it): a UI object gets pointer down, up
        /// and click as the event system sends them; a world object with an enabled Collider2D gets OnMouseDown and OnMouseUp.
        /// </summary>
        public static bool Tap(string name)
        {
            GameObject go = Target("tap", name);
            if (go == null) return false;
            Vector2 at = PointOf(go);
            Input.mousePosition = at;
            if (IsUI(go))
            {
                var data = new PointerEventData();
                GameObject press = PointerDown(go, data);
                PointerUp(go, press, data, true);
            }
            else
            {
                MouseMessage(go, "OnMouseDown");
                MouseMessage(go, "OnMouseUp");
            }
            return true;
        }

        /// <summary>Presses NAME, moves one touch DX pixels to the side over a few frames, and releases it (no click).</summary>
        public static bool Drag(string name, float dx)
        {
            GameObject go = Target("drag", name);
            if (go == null) return false;
            bool ui = IsUI(go);
            Vector2 at = PointOf(go);
            var data = new PointerEventData();
            SetTouch(at, Vector2.zero);
            GameObject press = ui ? PointerDown(go, data) : null;
            if (!ui) MouseMessage(go, "OnMouseDown");
            var step = new Vector2(dx / DragFrames, 0f);
            for (int i = 0; i < DragFrames && !QuitRequested; i++)
            {
                at += step;
                SetTouch(at, step);
                Step();
            }
            SetTouch(at, Vector2.zero);
            if (ui) PointerUp(go, press, data, false);
            else MouseMessage(go, "OnMouseUp");
            Input.touches.Clear();
            return true;
        }

        /// <summary>Holds KEY down for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Step();
        }

        /// <summary>The name of the sprite a button shows, as " [name]", when it has one.</summary>
        static string SpriteOf(Button button)
        {
            Sprite sprite = button.GetComponent<Image>()?.sprite;
            return sprite == null ? "" : " [" + sprite.name + "]";
        }

        /// <summary>
        /// What the screen shows, one item a line: the scene, each visible Text (also a number drawn as digit sprites)
        /// and Button (also another click handler), each bar below full (Image fill or Slider) and the GUI labels of the last frame.
        /// </summary>
        public static string ScreenText()
        {
            var lines = new List<string> { "Scene " + SceneManager.GetActiveScene().name };
            foreach (GameObject root in World.SceneObjects().Where(g => g.transform.parent == null).ToArray()) Describe(root, lines);
            lines.AddRange(GUI.labels.Select(l => "Label " + OneLine(l)));
            return string.Join(Environment.NewLine, lines);
        }

        static void Describe(GameObject go, List<string> lines)
        {
            if (!go.activeInHierarchy) return;
            if (go.GetComponents<CanvasGroup>().Any(g => g.enabled && g.alpha <= 0f)) return;
            string glyphs = Glyphs(go);
            if (glyphs != null) lines.Add("Text " + go.name + ": " + glyphs);
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (c is Text t && t.text.Trim().Length > 0) lines.Add("Text " + go.name + ": " + OneLine(t.text));
                else if (c is Button button) lines.Add("Button " + go.name + (button.IsInteractable() ? "" : " (disabled)") + SpriteOf(button));
                else if (c is IPointerClickHandler && !(c is EventTrigger) && go.GetComponent<Button>() == null) lines.Add("Button " + go.name);
                else if (c is Image i && i.fillAmount < 1f) lines.Add("Bar " + go.name + ": " + Num(i.fillAmount));
                else if (c is Slider s && s.normalizedValue < 1f) lines.Add("Bar " + go.name + ": " + Num(s.value) + (s.maxValue == 1f ? "" : " / " + Num(s.maxValue)));
            }
            foreach (Transform child in go.transform.children.ToArray()) Describe(child.gameObject, lines);
        }

        /// <summary>A number drawn as sprites: the object's active children are all Images showing one-character sprites; null otherwise.</summary>
        static string Glyphs(GameObject go)
        {
            Image[] row = go.transform.children.Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Image>()).ToArray();
            if (row.Length == 0 || row.Any(i => i == null || !i.enabled || i.sprite == null || i.sprite.name.Length != 1)) return null;
            return string.Concat(row.Select(i => i.sprite.name));
        }

        static string OneLine(string s) => s.Trim().Replace("\r", "").Replace("\n", " | ");

        static string Num(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

        // ---- targets ----

        /// <summary>The most recently created active object named NAME (or a copy, NAME(Clone)) that can take a pointer; null (with a line) if none.</summary>
        static GameObject Target(string verb, string name)
        {
            List<GameObject> named = World.SceneObjects().Where(g => (g.name == name || g.name == name + "(Clone)") && g.activeInHierarchy).Reverse().ToList();
            if (named.Count == 0)
            {
                Console.WriteLine(verb + " " + name + ": no active object has that name");
                return null;
            }
            GameObject go = named.FirstOrDefault(CanReceive);
            if (go == null) Console.WriteLine(verb + " " + name + ": it takes no taps (no pointer handler or collider, or blocked)");
            return go;
        }

        static bool IsUI(GameObject go) => go.transform is RectTransform || go.GetComponents<IEventSystemHandler>().Length > 0;

        static bool CanReceive(GameObject go)
        {
            if (!IsUI(go)) return go.GetComponents<Collider2D>().Any(c => c.enabled);
            if (!CanvasGroup.Allows(go, g => g.blocksRaycasts)) return false;
            Graphic[] graphics = go.GetComponents<Graphic>().Where(g => g.enabled).ToArray();
            if (graphics.Length > 0 && !graphics.Any(g => g.raycastTarget)) return false;
            return Handler<IPointerDownHandler>(go) != null || Handler<IPointerClickHandler>(go) != null || Handler<IPointerUpHandler>(go) != null;
        }

        /// <summary>A UI object's own position is its screen point (an overlay canvas); a world object is pressed at the screen's centre.</summary>
        static Vector2 PointOf(GameObject go) => go.transform is RectTransform ? (Vector2)go.transform.position : new Vector2(Screen.width / 2f, Screen.height / 2f);

        static void SetTouch(Vector2 at, Vector2 delta)
        {
            Input.mousePosition = at;
            Input.touches.Clear();
            Input.touches.Add(new Touch { deltaPosition = delta });
        }

        static void MouseMessage(GameObject go, string message)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.GetComponents<Component>()) World.Send(c, message, null);
        }

        // ---- pointer events, as the event system's ExecuteEvents sends them ----

        /// <summary>Enter on the object and its parents, then pointer down to the nearest handler; returns the pressed object.</summary>
        static GameObject PointerDown(GameObject go, PointerEventData data)
        {
            for (Transform t = go.transform; t != null; t = t.parent) Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(data));
            return ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data)) ?? Handler<IPointerClickHandler>(go);
        }

        /// <summary>Pointer up to the pressed object, a click when it is also the nearest click handler, then exit (a touch leaves).</summary>
        static void PointerUp(GameObject go, GameObject press, PointerEventData data, bool click)
        {
            Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
            if (click && press != null && Handler<IPointerClickHandler>(go) == press) Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
            ExecuteHierarchy<IPointerExitHandler>(go, h => h.OnPointerExit(data));
        }

        /// <summary>The components of GO that take T: a Behaviour only while active and enabled.</summary>
        static T[] Handlers<T>(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return Array.Empty<T>();
            return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
        }

        /// <summary>The object itself or its nearest parent with a component that takes T.</summary>
        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go?.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Length > 0) return t.gameObject;
            }
            return null;
        }

        static GameObject Execute<T>(GameObject go, Action<T> call)
        {
            T[] handlers = Handlers<T>(go);
            foreach (T h in handlers)
            {
                try
                {
                    call(h);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            return handlers.Length > 0 ? go : null;
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) => Execute(Handler<T>(go), call);
    }
}
