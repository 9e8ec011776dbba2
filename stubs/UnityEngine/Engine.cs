// Stand-in for Unity (not Unity's code): time, input, screen, saved prefs, resources, camera,
// renderers, sound and the 2D physics components that src/ calls. Contacts come from the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a script here does not also add the required component,
        /// as Unity does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 0.02 seconds a frame times timeScale, not the measured frame time that Unity
        /// gives; 0 while the game is paused with timeScale 0.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whatever the display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public enum SystemLanguage { English, German, Italian, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public enum KeyCode { A, D, S, W, LeftArrow, RightArrow, UpArrow, DownArrow }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    /// <summary>What the player's device gives; the host sets the public fields.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool mouseHeld, mouseDown;
        public static Vector3 mousePosition;
        public static readonly List<Touch> touchList = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        /// <summary>
        /// Any name other than "Horizontal" reads the vertical keys, and none throws; Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axis)
        {
            bool horizontal = axis == "Horizontal";
            return (Held(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow, horizontal ? KeyCode.D : KeyCode.W) ? 1 : 0)
                - (Held(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow, horizontal ? KeyCode.A : KeyCode.S) ? 1 : 0);
        }

        static bool Held(KeyCode a, KeyCode b) { return held.Contains(a) || held.Contains(b); }
    }

    /// <summary>Int, float and string keys, kept in the file at path.</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string path;

        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                    : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Assets the host registers; a TextAsset is read from the Resources folder beside the program.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        public static void Register(string path, params Object[] items)
        {
            foreach (GameObject prefab in items.OfType<GameObject>())
            {
                Runtime.roots.Remove(prefab.transform);
                prefab.template = true;
            }
            assets[path] = items;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object found = LoadAll(path).FirstOrDefault(type.IsInstanceOfType);
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (found != null || !type.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return found;
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        public static Object[] LoadAll(string path) { return assets.TryGetValue(path, out Object[] a) ? a : new Object[0]; }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main
        {
            get { return Runtime.All().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        // Orthographic projection; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera is always treated as orthographic and its rotation is ignored.
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public int sortingOrder;

        // Inside the main camera's view.
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 d = transform.position - cam.transform.position;
                // Only the object's own position is tested against the main camera's rectangle,
                // with no sprite bounds and no other camera, unlike Unity.
                return Math.Abs(d.x) <= cam.orthographicSize * Screen.width / Screen.height && Math.Abs(d.y) <= cam.orthographicSize;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        int started = -1;

        public void Play() { started = Runtime.frameCount; }

        public bool isPlaying
        {
            // Counts 0.02 seconds a frame since Play, with no looping; with the default length 1,
            // isPlaying turns false 50 frames after Play.
            get { return started >= 0 && clip != null && (Runtime.frameCount - started) * 0.02f < clip.length; }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1, gravityScale = 1;
        public bool isKinematic, simulated = true;
        public void AddForce(Vector2 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }
        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct JointSuspension2D
    {
        public float frequency;
    }

    public struct JointMotor2D
    {
        public float motorSpeed, maxMotorTorque;
    }

    public class WheelJoint2D : Behaviour
    {
        public JointSuspension2D suspension;
        public JointMotor2D motor;
        public bool useMotor;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>(), touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            // Passing false removes nothing here, so a pair stays ignored; in Unity it collides
            // again.
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
        }

        /// <summary>
        /// The host says that a and b start or stop touching: the trigger or collision message goes
        /// to both objects and to the object of each one's nearest Rigidbody2D above it.
        /// </summary>
        public static void SetTouching(GameObject a, GameObject b, bool touch)
        {
            Collider2D ca = a.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
            Collider2D cb = b.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
            if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy || ignored.Contains((ca, cb))) return;
            // A pair that already touches does not start again, nor stop when it does not touch.
            if (touching.Contains((ca, cb)) == touch) return;
            foreach (var pair in new[] { (ca, cb), (cb, ca) })
                if (touch) touching.Add(pair); else touching.Remove(pair);
            bool trigger = ca.isTrigger || cb.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + (touch ? "Enter2D" : "Exit2D");
            Send(a, cb, message, trigger);
            Send(b, ca, message, trigger);
        }

        static void Send(GameObject to, Collider2D other, string message, bool trigger)
        {
            object arg = trigger ? other : (object)new Collision2D { gameObject = other.gameObject };
            Runtime.Message(to, message, arg);
            Transform t = to.transform;
            while (t != null && t.GetComponent<Rigidbody2D>() == null) t = t.parent;
            if (t != null && t.gameObject != to) Runtime.Message(t.gameObject, message, arg);
        }
    }
}
