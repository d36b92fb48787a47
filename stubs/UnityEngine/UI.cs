// Stand-in for the Unity engine: the UI elements, scene loading and the audio namespace.
using System;
using System.Collections;

namespace UnityEngine.UI
{
    public class CanvasRenderer
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }

    public class Graphic : MonoBehaviour
    {
        [NonSerialized] public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
        [NonSerialized] int fade;

        /// <summary>
        /// Moves the alpha to the target over the duration; a newer fade replaces this one.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration, ignoreTimeScale, ++fade));

        IEnumerator Fade(float target, float duration, bool ignoreTimeScale, int id)
        {
            float from = canvasRenderer.GetAlpha(), t = 0;
            while (id == fade)
            {
                t += ignoreTimeScale ? Engine.Step : Time.deltaTime;
                canvasRenderer.SetAlpha(t >= duration ? target : from + (target - from) * t / duration);
                if (t >= duration) yield break;
                yield return null;
            }
        }
    }

    public class Text : Graphic
    {
        public string text;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        float fill = 1;

        // Kept within 0 to 1.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>
    /// A load takes effect at the end of the frame: every object in the scene goes.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(new Scene { name = sceneName, buildIndex = -1 });
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(new Scene { name = "", buildIndex = sceneBuildIndex });
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
