// Stand-in for UnityEngine.GameObject: components, tag, layer, activation (Awake/OnEnable/OnDisable as the
// object becomes active or inactive in the hierarchy), Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal bool prefabAsset;
        [NonSerialized] internal int sceneIndex;
        [NonSerialized] Transform ownTransform;
        [NonSerialized] bool selfActive = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Array.Empty<Type>()) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneIndex = SceneManagement.SceneManager.currentIndex;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            sceneIndex = SceneManagement.SceneManager.currentIndex;
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            PlayerLoop.Register(c);
        }

        public Transform transform => ownTransform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag below only compares strings,
        /// whereas Unity throws when a tag that is not defined in its tag list is set or compared.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer, whereas Unity only takes 0 to 31 and logs an error for
        /// others; OverlapCircle tests 1 &lt;&lt; layer, and C# masks the shift count, so a layer
        /// of 32 tests bit 0.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => selfActive;

        /// <summary>A prefab asset is never awake and is found by no search; its clones are.</summary>
        public bool isPrefabAsset => transform.root.gameObject.prefabAsset;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.selfActive) return false;
                return true;
            }
        }

        internal bool Live => !destroyed && !isPrefabAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            var before = PlayerLoop.SnapshotLive(this);
            selfActive = value;
            PlayerLoop.ApplyLiveChanges(before);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Live && !PlayerLoop.deferAwake) PlayerLoop.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(ownTransform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isPrefabAsset) return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && c is T x) list.Add(x);
            foreach (Transform child in t.children)
                Collect(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default;
        }

        /// <summary>Finds an active object in the scene by name, or by a path "a/b" from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                string first = path.Split('/')[0];
                foreach (GameObject root in PlayerLoop.LiveObjects())
                {
                    if (root.transform.parent != null || root.name != first) continue;
                    Transform t = path == first ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in PlayerLoop.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = PlayerLoop.FindMessage(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                PlayerLoop.Invoke(c, m, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
