// A stand-in for the Unity engine: the parts that draw, animate, play sound or take input do
// nothing here; they keep what they are given, to be read back. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
    }

    public class TrailRenderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    /// <summary>Nothing is heard: Play records the clip that played.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() => played.Add(clip);

        internal override Component Clone()
        {
            var copy = new AudioSource { clip = clip };
            return copy;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        /// <summary>The texture last set, kept to be read back.</summary>
        public static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>An orthographic camera.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode { Alpha1, Alpha2, H, Escape }

    /// <summary>What the host set for the frame.</summary>
    public static class Input
    {
        internal static bool mouseHeld, mouseWasHeld;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysWereHeld = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseWasHeld && !mouseHeld;
        public static bool GetKeyDown(KeyCode key) => keysHeld.Contains(key) && !keysWereHeld.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keysHeld.Contains(key) && keysWereHeld.Contains(key);
    }

    public static class Application
    {
        /// <summary>Set by Quit, to be read back.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>Only imported by the scripts.</summary>
    public class Tilemap : Component { }
}

namespace UnityEngine.Audio
{
    /// <summary>Only imported by the scripts.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>LoadScene makes the scene the active one at once; the host builds it at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
