// Stand-in for the Unity engine, not Unity's code: time, input, screen, camera, animator, sound and
// the other engine parts that the game's scripts call, written from those callers. It draws nothing,
// plays no sound and simulates no physics: the host sends what those systems would send.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)World.time;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only these keys exist, numbered from 0, unlike Unity's KeyCode, where Return is 13 and A is
    /// 97.
    /// </summary>
    public enum KeyCode
    {
        Return, Space, RightShift, F1, F2, F3,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// An unset axis reads 0; Unity throws an ArgumentException for an axis its input manager
        /// lacks.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        internal static void Reset()
        {
            down.Clear();
            up.Clear();
            held.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only raises Host.QuitAsked and the game keeps running; a Unity player would close.
        /// </summary>
        public static void Quit() => Host.QuitAsked = true;
    }

    // Changes apply at the end of the frame, so a read in the same frame still sees the old state.
    public static class Screen
    {
        static readonly List<Action> changes = new List<Action>();
        static bool full;
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 480;
        public static bool fullScreen { get => full; set => changes.Add(() => full = value); }
        public static void SetResolution(int width, int height, bool fullscreen) => changes.Add(() =>
        {
            Screen.width = width;
            Screen.height = height;
            full = fullscreen;
        });
        internal static void Apply()
        {
            changes.ForEach(change => change());
            changes.Clear();
        }
        internal static void Reset()
        {
            changes.Clear();
            SetResolution(640, 480, false);
            Apply();
        }
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int systemHeight { get; set; } = 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        /// <summary>
        /// Unlike Unity, a disabled camera tagged MainCamera can be returned.
        /// </summary>
        public static Camera main =>
            World.FindAll<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        // Orthographic: the screen's height spans twice orthographicSize around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public static void ForceUpdateCanvases() { }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p);
            var r = rect.rect;
            return p.x >= r.x && p.x <= r.xMax && p.y >= r.y && p.y <= r.yMax;
        }

        // With no camera (an overlay canvas) a screen point is a world point.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always reports true, whereas Unity returns false when the point cannot reach the
            // rectangle's plane.
            localPoint = rect.InverseTransformPoint(cam == null ? screenPoint : cam.ScreenToWorldPoint(screenPoint));
            return true;
        }
    }

    // Unity keeps the state machine in an asset; here the host hands it in as States, a map from
    // trigger to the tag of the state that trigger enters. Clips last one second.
    public class Animator : Behaviour
    {
        public Dictionary<string, string> States { get; } = new Dictionary<string, string>();
        public List<string> Triggers { get; } = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";
        int hash;
        internal float normalizedTime;
        public float speed { get; set; } = 1;

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            if (!States.TryGetValue(name, out var tag)) return;
            state = tag;
            hash = tag.GetHashCode();
            normalizedTime = 0;
        }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        /// <summary>
        /// The layer is ignored and the state tag is unchanged, so IsTag does not follow a Play as
        /// in Unity.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            hash = stateNameHash;
            this.normalizedTime = normalizedTime;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(hash, normalizedTime, state);
    }

    public struct AnimatorStateInfo
    {
        readonly string tag;
        public int fullPathHash { get; }
        public float normalizedTime { get; }
        internal AnimatorStateInfo(int hash, float time, string tag) { fullPathHash = hash; normalizedTime = time; this.tag = tag; }
        public bool IsTag(string tag) => this.tag == tag;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    // Plays nothing; the host reads what was played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public List<AudioClip> Played { get; } = new List<AudioClip>();
        /// <summary>
        /// isPlaying never turns false again, whereas Unity's does once the clip ends or stops.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Played.Add(clip);
        }
        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// Moves at once; Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignored: AddComponent does not add the required component as Unity does.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // The load happens at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => World.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = World.scene };
    }
}
