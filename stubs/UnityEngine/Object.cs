// Stand-in for the Unity engine: objects, components and their frame calls, written from what the
// game's scripts call. Not the engine; the host's part lives in Host.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is null) return;
            // Any Object is queued, but Host's frame destroys only GameObjects, so a component
            // passed here stays, unlike Unity, which removes it.
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            (obj as GameObject ?? ((Component)obj).gameObject).keep = true;
        }

        // Copies the original's object with its children and components; fields that point into the
        // original's hierarchy point into the copy's.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object made in map.Values)
                if (made is Component c && !(c is Transform)) Relink(c, map);
            if (copy.activeSelf) Host.WakeTree(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent, source.transform.localPosition);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone shares each array and list with the original, unlike Unity,
                // which gives the copy its own copies of serialized arrays.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (clone is Renderer r) r.material = new Material(r.material);
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, prefab, keep;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            prefab = Host.buildingPrefab;
            if (!prefab) Host.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        /// <summary>
        /// Turning an object off calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Host.WakeTree(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Host.Wake(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            foreach (Component c in go.components) if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Collect(child.gameObject, found);
        }

        // Active objects of the scene only.
        public static GameObject Find(string name)
        {
            return Host.objects.Find(o => o.name == name && o.activeInHierarchy && !o.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        Vector3 mLocalPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        // A child keeps its offset from its parent.
        public Vector3 position
        {
            // The offset is added unchanged, unlike Unity, where the parent's rotation and scale
            // turn and stretch it.
            get { return mParent is null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = mParent is null ? value : value - mParent.position; }
        }

        internal Vector3 localPosition { get { return mLocalPosition; } }

        public Transform parent
        {
            get { return mParent; }
            set { Vector3 pos = position; SetParent(value, Vector3.zero); position = pos; }
        }

        internal void SetParent(Transform value, Vector3 local)
        {
            mParent?.children.Remove(this);
            mParent = value;
            mParent?.children.Add(this);
            mLocalPosition = local;
        }

        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it calls neither OnEnable nor OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    // Awake, OnEnable, Start, Update and OnDestroy are found on the scripts' own methods by name.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }
}
