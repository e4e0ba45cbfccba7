// Stand-in for the Unity engine (UnityEngine): GameObject with its components, active state, tags, Find and cloning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal int sceneHandle;
        private bool activeSelfFlag = true;

        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag and the tag searches below simply
        /// compare strings. Unity instead rejects a tag that is not defined in the project's tag
        /// list with an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        // A prefab template (PrefabFactory) never counts as active: its components wake only in the copies Instantiate makes.
        internal bool isPrefab;
        public bool activeInHierarchy { get { return activeSelfFlag && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        // Active ignoring the prefab mark: what component queries on a prefab (GetComponentsInChildren) go by.
        private bool ActiveSelfChain { get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.ActiveSelfChain); } }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(sceneHandle); } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] componentTypes) {
            this.name = name;
            sceneHandle = SceneManagement.SceneManager.ActiveHandle;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.owner = this;
            components.Add(transform);
            All.Add(this);
            foreach (Type t in componentTypes) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        /// <summary>
        /// Only a MeshRenderer is added here. Unity's primitives also get a MeshFilter holding the
        /// shape's mesh and a matching collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString(), typeof(MeshRenderer)); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) {
            if (typeof(Transform).IsAssignableFrom(componentType)) {
                if (componentType.IsInstanceOfType(transform)) return transform;
                RectTransform rect = new RectTransform { owner = this };
                rect.CopyFrom(transform);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return rect;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return Descendants(false).SelectMany(g => g.GetComponents(type)).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        /// <summary>
        /// includeInactive is ignored, so components on inactive ancestors are returned either way,
        /// and GetComponentInParent can return them too. Unity skips inactive GameObjects when
        /// includeInactive is false.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive) {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        internal IEnumerable<GameObject> Descendants(bool includeInactive) {
            if (!includeInactive && !ActiveSelfChain) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Descendants(includeInactive)) yield return g;
        }

        public void SetActive(bool value) {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (wasActive == nowActive) return;
            foreach (GameObject g in Descendants(true).ToList()) {
                if (!g.activeSelfFlag || (g != this && !g.transform.parent.gameObject.activeInHierarchy && nowActive)) continue;
                foreach (Component c in g.components.ToList()) {
                    if (nowActive) EngineHost.Awaken(c);
                    else if (c is Behaviour b && b.enabled && c is MonoBehaviour mb && mb.awoken) EngineHost.Send(c, "OnDisable");
                }
            }
        }

        public bool CompareTag(string t) { return tag == t; }
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The options argument is ignored, so a message that no component receives passes
        /// silently. Unity logs an error when RequireReceiver is given and no component has the
        /// method.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            foreach (Component c in components.ToList()) EngineHost.Send(c, methodName, value);
        }
        public void BroadcastMessage(string methodName) { foreach (GameObject g in Descendants(false).ToList()) g.SendMessage(methodName); }

        public static GameObject Find(string name) {
            if (name.Contains("/")) {
                string[] path = name.Trim('/').Split('/');
                foreach (GameObject root in All.Where(g => g.transform.parent == null && g.name == path[0] && g.activeInHierarchy)) {
                    Transform t = root.transform.Find(string.Join("/", path.Skip(1)));
                    if (path.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return All.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal void DestroyNow() {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.Where(c => !(c is Transform)).ToList()) c.DestroyNow();
            destroyed = true;
            transform.destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            All.Remove(this);
        }

        // Instantiate: copies the hierarchy and every component, then points references inside the copy at the copied objects.
        internal static GameObject Clone(GameObject original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values.ToList())
                if (o is Component c && !(c is Transform)) Remap(c, map);
            if (copy.activeInHierarchy)
                foreach (GameObject g in copy.Descendants(false).ToList())
                    foreach (Component c in g.components.ToList()) EngineHost.Awaken(c);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfFlag = source.activeSelfFlag;
            All.Remove(go);
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            go.transform.CopyFrom(source.transform);
            map[source.transform] = go.transform;
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
                Component copy = CopyComponent(c);
                copy.owner = go;
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.coroutines = new List<Coroutine>(); }
                copy.AfterClone();
                go.components.Add(copy);
                map[c] = copy;
            }
            All.Add(go);
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Engine components are copied whole. A game script is copied as Unity does: its serialized fields (public or
        // [SerializeField], of types Unity serializes) are deep-copied, the other fields get the values a new instance has.
        private static Component CopyComponent(Component source) {
            Component copy = (Component)source.CloneRaw();
            Type type = source.GetType();
            if ((type.Namespace ?? "").StartsWith("UnityEngine")) return copy;
            Component fresh = (Component)Activator.CreateInstance(type, true);
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, AssetLoader.IsSerialized(f) && Serializable(f.FieldType) ? CopyValue(f.GetValue(source), 0) : f.GetValue(fresh));
            return copy;
        }

        private static bool Serializable(Type t) {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(System.Collections.IDictionary).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static object CopyValue(object v, int depth) {
            if (v == null || v is string || v is Object || depth > 7) return v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (v is Array a) {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                System.Collections.IList r = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (object item in (System.Collections.IList)v) r.Add(CopyValue(item, depth + 1));
                return r;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || !t.IsValueType && t.GetConstructor(Type.EmptyTypes) == null) return v;
            // Unity copies an event's persistent calls only; listeners added at run time stay with the original.
            for (Type b = t; b != null; b = b.BaseType) if (b.FullName == "UnityEngine.Events.UnityEventBase") return Activator.CreateInstance(t);
            object copy = t.IsValueType ? System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v) : Activator.CreateInstance(t);
            for (Type c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.IsValueType || AssetLoader.IsSerialized(f) && Serializable(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(v), depth + 1));
            return copy;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map) { Remap(c, map, 0); }

        // References into the copied tree are pointed at the copies, also inside the [Serializable] objects a script holds.
        private static void Remap(object c, Dictionary<Object, Object> map, int depth) {
            for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value != null && !(value is Object) && !(value is string) && !(value is Delegate) && depth < 7 && f.FieldType.IsClass && !f.FieldType.IsArray && !f.FieldType.IsGenericType
                             && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && AssetLoader.IsSerialized(f)) Remap(value, map, depth + 1);
                    else if (value is System.Collections.IList list && !(value is string) && (f.FieldType.IsArray || f.FieldType.IsGenericType)) {
                        Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                        if (!typeof(Object).IsAssignableFrom(element)) {
                            // A list of [Serializable] objects (a view's anchors) has the references they hold pointed at the copies too.
                            if (element.IsClass && element != typeof(string) && element.IsDefined(typeof(SerializableAttribute), false) && AssetLoader.IsSerialized(f) && depth < 7)
                                foreach (object item in list) if (item != null) Remap(item, map, depth + 1);
                            continue;
                        }
                        System.Collections.IList copy = f.FieldType.IsArray ? (System.Collections.IList)Array.CreateInstance(element, list.Count) : (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                        for (int i = 0; i < list.Count; i++) {
                            object item = list[i] is Object io && map.TryGetValue(io, out Object m) ? m : list[i];
                            if (f.FieldType.IsArray) copy[i] = item; else copy.Add(item);
                        }
                        f.SetValue(c, copy);
                    }
                }
        }
    }

}
