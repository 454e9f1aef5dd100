// Stand-in for the Unity engine (not Unity itself): objects, components, the scene and Instantiate,
// behaving as Unity documents them so that the project's scripts run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// Clones the whole object tree with its components' field values; references that point
        /// inside the original point inside the clone. The clone is named "X(Clone)" and keeps the tag.
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
                foreach (var field in Fields(component.GetType()))
                {
                    var value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out var inside)) field.SetValue(component, inside);
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out var element)) copy[i] = element;
                        field.SetValue(component, copy);
                    }
                }
            Player.roots.Add(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag };
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.CopyFrom(source.transform);
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                // Copies every field, private and non-serialized ones too; Unity copies only
                // serialized fields and leaves the others at their defaults.
                var copy = (Component)component.MemberwiseClone();
                copy.go = go;
                if (copy is MonoBehaviour behaviour) behaviour.ResetState();
                go.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        /// Destruction is delayed until after the current Update loop, as in Unity.
        public static void Destroy(Object obj) { Player.destroyed.Add(obj); }

        public static void DestroyObject(Object obj) { Destroy(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity an object made this way gets a
            // plain Transform.
            transform = new RectTransform { go = this };
            components.Add(transform);
            if (inScene) Player.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return active && (parent == null ? Player.roots.Contains(this) : parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but in the next Player.Frame; Unity calls it during
            // AddComponent on an active object.
            var component = new T { go = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// Looks in this object and then in its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
                if (child.gameObject.active)
                {
                    var found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null) return found;
                }
            return default(T);
        }

        /// Finds an active object of the scene by name, or by a "a/b/c" path from a root.
        public static GameObject Find(string name)
        {
            if (!name.Contains("/"))
                return Player.SceneObjects().FirstOrDefault(o => o.name == name);
            var parts = name.Trim('/').Split('/');
            var found = Player.roots.FirstOrDefault(o => o.name == parts[0] && o.active);
            for (int i = 1; i < parts.Length && found != null; i++)
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(o => o.name == parts[i] && o.active);
            return found;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.SceneObjects().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Always the x axis, as there is no rotation; in Unity it follows the transform's
        /// rotation.
        /// </summary>
        public Vector3 right { get { return new Vector3(1, 0, 0); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // Adds the parent's position only, ignoring its scale; Unity applies the parent's
            // rotation and scale too.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            var local = localPosition;
            if (parent != null) parent.children.Remove(this);
            else Player.roots.Remove(go);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else Player.roots.Add(go);
            if (worldPositionStays) position = world;
            else localPosition = local;
        }

        internal virtual void CopyFrom(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            sizeDelta = ((RectTransform)source).sizeDelta;
        }
    }

    public class Behaviour : Component { }
}
