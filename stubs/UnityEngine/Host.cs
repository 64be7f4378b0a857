// Stand-in for the Unity engine: the host's part, which the engine does itself and the example and
// tests drive here. Stand-in only; no Unity API has these members.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool buildingPrefab;
        static bool building;
        static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static string SceneName { get; private set; }

        // The active objects of the scene.
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.FindAll(o => o.activeInHierarchy && !o.destroyed); }
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Builds a prefab outside the scene: it gets no frame calls, Find and rays miss it.
        public static GameObject Prefab(string resourcesPath, Func<GameObject> build)
        {
            buildingPrefab = true;
            GameObject prefab = build();
            buildingPrefab = false;
            if (resourcesPath != null) prefabs[resourcesPath] = prefab;
            return prefab;
        }

        // Drops every object, kept ones included, and builds the named scene at once.
        public static void Start(string scene)
        {
            foreach (GameObject o in objects.ToArray()) o.keep = false;
            destroyQueue.Clear();
            pendingScene = null;
            Load(scene);
        }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        static void Load(string scene)
        {
            foreach (GameObject o in objects.ToArray())
                if (o.transform.parent is null && !o.keep) DestroyNow(o);
            SceneName = scene;
            building = true;
            if (scenes.TryGetValue(scene, out Action build)) build();
            building = false;
            foreach (GameObject o in objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken && o.activeInHierarchy) Wake(mb);
        }

        // One frame: the Starts due, then the Updates, then the destroys and the scene load asked for.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour mb in Running())
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Running())
                if (mb.started) Call(mb, "Update");
            foreach (Object o in destroyQueue.ToArray())
                if (o is GameObject go) DestroyNow(go);
            destroyQueue.Clear();
            if (pendingScene != null) { string scene = pendingScene; pendingScene = null; Load(scene); }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy && !o.destroyed)
                    foreach (Component c in o.components)
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) list.Add(mb);
            return list;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            go.transform.SetParent(null, Vector3.zero);
            objects.Remove(go);
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) WakeTree(child.gameObject);
        }

        // Awake once, when the object is first active; OnEnable each time it comes on.
        internal static void Wake(MonoBehaviour mb)
        {
            if (building || mb.gameObject.prefab) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) m.Invoke(mb, null);
        }
    }
}
