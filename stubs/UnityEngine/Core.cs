// Stand-in for Unity (not Unity's code): objects, components, the hierarchy and the frame loop
// that src/ relies on, as ../shared/design.md describes. No renderer and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool anull = ReferenceEquals(a, null) || a.destroyed, bnull = ReferenceEquals(b, null) || b.destroyed;
            return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Runtime.Copy is handed the original cast to GameObject, and the copy is cast back to
            // T, so a component type T gets null here; Unity copies a component's object and
            // returns the copied component.
            GameObject copy = Runtime.Copy(original as GameObject);
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Runtime.Awaken(copy);
            return copy as T;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Runtime.pendingDestroy.Add(obj); }

        /// <summary>
        /// A component argument throws InvalidCastException here, while Unity keeps the component's
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep, template;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !template : transform.parent.gameObject.activeInHierarchy); }
        }

        // A new object is a root of the loaded scene; typeof(RectTransform) makes it a UI object.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            Runtime.roots.Add(transform);
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            // Unity's serializer gives a script's public string fields "" rather than null.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.FieldType == typeof(string) && f.GetValue(c) == null))
                f.SetValue(c, "");
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SetActive(bool value)
        {
            active = value;
            Runtime.Awaken(this);
        }

        // A name, or a path "A/B" of child names below the first active A.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            GameObject found = Runtime.All().FirstOrDefault(g => g.name == parts[0]);
            foreach (string part in parts.Skip(1))
            {
                if (found == null) return null;
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.active && g.name == part);
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Runtime.All().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public override string name { get { return go.name; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it runs no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs to the first yield at once, then on from the frame loop.
        public void StartCoroutine(IEnumerator routine)
        {
            Runtime.Step(new Runtime.Routine { owner = this, steps = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Children keep their offset when the parent moves.
        public Vector3 position
        {
            // World position is only the parent's position plus the offset, e.g. parent at (2, 0,
            // 0) and offset (1, 0, 0) give (3, 0, 0) whatever the parent's rotation or localScale,
            // both of which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        // Keeps the world position.
        public void SetParent(Transform newparent)
        {
            Vector3 world = position;
            Siblings().Remove(this);
            parentTransform = newparent;
            Siblings().Add(this);
            position = world;
        }

        List<Transform> Siblings()
        {
            return parentTransform != null ? parentTransform.children : go.template ? new List<Transform>() : Runtime.roots;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public int GetSiblingIndex()
        {
            return Siblings().IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings();
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
    }

    public class RectTransform : Transform { }
}
