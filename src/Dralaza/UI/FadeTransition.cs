using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Dralaza.UI
{
    /// <summary>
    /// A full-screen overlay of one colour that fades in, then out, across a scene change. Callers
    /// start SceneManager.LoadScene first; the overlay is kept across that load and then destroys
    /// itself.
    /// </summary>
    public class FadeTransition : MonoBehaviour
    {
        private Image overlay;
        private float time;

        /// <summary>
        /// The alpha goes from 0 to 1 over time seconds, then back to 0 over time seconds, in
        /// unscaled time so a paused game still fades.
        /// </summary>
        public static void LoadLevel(float time, Color color)
        {
            GameObject go = new GameObject("FadeTransition");
            DontDestroyOnLoad(go);
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            // Drawn above every other canvas.
            canvas.sortingOrder = short.MaxValue;
            FadeTransition fade = go.AddComponent<FadeTransition>();
            fade.overlay = go.AddComponent<Image>();
            fade.overlay.color = new Color(color.r, color.g, color.b, 0f);
            fade.time = time;
            fade.StartCoroutine(fade.FadeInOut());
        }

        private IEnumerator FadeInOut()
        {
            yield return Fade(0f, 1f);
            yield return Fade(1f, 0f);
            Destroy(gameObject);
        }

        private IEnumerator Fade(float from, float to)
        {
            Color color = overlay.color;
            for (float t = 0f; t < time; t += Time.unscaledDeltaTime)
            {
                color.a = Mathf.Lerp(from, to, t / time);
                overlay.color = color;
                yield return null;
            }
            color.a = to;
            overlay.color = color;
        }
    }
}
