// Stand-in for Unity (not Unity's code): the frame loop, Instantiate's copy and scene loading,
// with the surface the host in example/ drives it through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount;
        internal static double time;
        internal static string pendingScene, sceneName;

        /// <summary>The host builds the named scene's objects here.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>Active objects of the loaded scene, depth first.</summary>
        public static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(t => Tree(t.gameObject));
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            if (!g.active || g.destroyed) return Enumerable.Empty<GameObject>();
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Sends a message (Awake, Update, OnTriggerEnter2D…) to one script, if it has that method.</summary>
        public static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        public static void Message(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        /// <summary>Awake for every script of an object that is active in the hierarchy and of its children.</summary>
        public static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Clone(original, map);
            root.name = original.name + "(Clone)";
            // Unity's Instantiate also copies private script fields marked SerializeField; here
            // such fields of a copied script keep the values its new component starts with.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Scripts keep their public fields, Unity's own components their whole state.
                        if (!f.IsPublic && t.Assembly != typeof(Runtime).Assembly || f.Name == "awoken" || f.Name == "started") continue;
                        object value = f.GetValue(pair.Key);
                        if (value is UI.Button.ButtonClickedEvent) continue;
                        if (value != null && map.TryGetValue(value, out object copy)) value = copy;
                        f.SetValue(pair.Value, value);
                    }
            return root;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(original.name, original.transform.GetType());
            g.tag = original.tag;
            g.active = original.active;
            g.transform.rotation = original.transform.rotation;
            g.transform.localScale = original.transform.localScale;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children)
            {
                GameObject copy = Clone(child.gameObject, map);
                copy.transform.SetParent(g.transform);
                copy.transform.localPosition = child.localPosition;
            }
            return g;
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.steps.MoveNext()) return;
            r.frame = frameCount;
            r.until = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        /// <summary>Destroys the scene's objects but the kept ones and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (Transform root in roots.Where(t => !t.gameObject.keep).ToList()) Remove(root.gameObject);
            sceneName = name;
            sceneBuilder(name);
            foreach (Transform root in roots.ToList()) Awaken(root.gameObject);
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            g.transform.SetParent(null);
            roots.Remove(g.transform);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(t => MarkDestroyed(t.gameObject));
        }

        /// <summary>One frame of 0.02 s of game time.</summary>
        public static void Frame()
        {
            frameCount++;
            time += Time.deltaTime;
            List<MonoBehaviour> todo;
            while ((todo = Behaviours().Where(b => b.enabled && !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in todo.Where(b => b.enabled && !b.started && b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Unity runs FixedUpdate on its own fixed timestep, zero or more times in a frame;
            // this stub runs it exactly once a frame whenever timeScale is above 0.
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frameCount > r.frame && time >= r.until - 1e-6)
                {
                    try { Step(r); }
                    catch (Exception e) { routines.Remove(r); Console.WriteLine(e); }
                }
            }
            foreach (Object o in pendingDestroy.ToList())
                if (o is GameObject g) Remove(g);
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message);
        }
    }
}
