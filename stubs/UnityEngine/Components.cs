// Stand-in for the Unity engine: the built-in components, input, time and the other services the
// scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// An axis-aligned box of size times the absolute localScale around the position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class SpriteMask : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
            Engine.Events.Add("sound " + clip?.name);
        }

        public void Pause()
        {
            paused = paused || isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || paused;
            paused = false;
        }
    }

    /// <summary>
    /// An orthographic camera over a fixed screen of ScreenWidth by ScreenHeight pixels.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1600, ScreenHeight = 1000;
        public float orthographicSize = 5;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float half = orthographicSize;
            return new Vector3(c.x + (position.x / ScreenWidth * 2 - 1) * half * ScreenWidth / ScreenHeight, c.y + (position.y / ScreenHeight * 2 - 1) * half, c.z + position.z);
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit() => Engine.Events.Add("quit");
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    public enum KeyCode
    {
        E, Escape, P, Q, R, W
    }

    /// <summary>
    /// Press, Release, Click and mousePosition are the host's side: a press or click shows as
    /// down in the next frame only.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static bool click, nextClick;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;

        public static void Press(KeyCode key)
        {
            held.Add(key);
            nextDown.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            nextUp.Add(key);
        }

        public static void Click() => nextClick = true;

        internal static void NextFrame()
        {
            (down, nextDown, up, nextUp, click, nextClick) = (nextDown, new HashSet<KeyCode>(), nextUp, new HashSet<KeyCode>(), nextClick, false);
        }

        internal static void Reset()
        {
            held.Clear();
            NextFrame();
            NextFrame();
            mousePosition = new Vector3(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2, 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
