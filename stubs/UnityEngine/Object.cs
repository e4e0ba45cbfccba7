// Stand-in for the Unity engine (UnityEngine): the object model (Object, Component, Behaviour, MonoBehaviour, GameObject)
// with plain behaviour and no renderer. EngineHost drives the lifecycle (Awake, OnEnable, Start, Update, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class Object {
        private static int nextId;
        private int instanceId = ++nextId;
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return instanceId; }
        internal Object CloneRaw() { Object o = (Object)MemberwiseClone(); o.instanceId = ++nextId; return o; }
        public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float delay) {
            if (obj == null) return;
            if (delay > 0f) { EngineHost.After(delay, () => DestroyImmediate(obj)); return; }
            EngineHost.EndOfFrame(() => DestroyImmediate(obj));
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, so nothing is refused; Unity
        /// does not destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow();
            else obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This stub marks the root of the hierarchy even when the target sits under a parent,
            // unlike Unity, which applies DontDestroyOnLoad only to root GameObjects and warns
            // otherwise.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
            T clone = Instantiate(original);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) t.SetParent(parent, worldPositionStays);
            return clone;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            T clone = Instantiate(original);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            T clone = Instantiate(original, position, rotation);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) t.SetParent(parent, true);
            return clone;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate<Object>(original, parent); }
        public static Object Instantiate(Object original) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return GameObject.Clone(go);
            if (original is Component c) return GameObject.Clone(c.gameObject).GetComponent(c.GetType());
            Object copy = original.CloneRaw();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) {
            // As Unity's, it leaves out objects flagged DontSave (HideAndDontSave includes it).
            if (typeof(GameObject).IsAssignableFrom(type)) return GameObject.All.Where(g => g.activeInHierarchy && (g.hideFlags & HideFlags.DontSave) == 0).ToArray();
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && (c.hideFlags & HideFlags.DontSave) == 0).ToArray();
        }
    }

    public class Component : Object {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>
        /// Found components are appended after whatever the list already holds, unlike Unity, which
        /// replaces the list's contents with the results.
        /// </summary>
        public void GetComponentsInChildren<T>(List<T> results) { results.AddRange(gameObject.GetComponentsInChildren<T>()); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return gameObject.GetComponentsInParent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        /// <summary>
        /// As above, results are appended to the caller's list rather than replacing its contents
        /// as Unity does.
        /// </summary>
        public void GetComponents<T>(List<T> results) { results.AddRange(gameObject.GetComponents<T>()); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }

        /// <summary>Called on a component copy made by Instantiate, to give it its own copies of mutable state.</summary>
        internal virtual void AfterClone() { }

        internal virtual void DestroyNow() {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (this is Transform) { owner.DestroyNow(); return; }
            if (this is Behaviour b && b.enabled && owner.activeInHierarchy) EngineHost.Send(this, "OnDisable");
            if (this is MonoBehaviour mb) { if (mb.awoken) EngineHost.Send(this, "OnDestroy"); mb.StopAllCoroutines(); }
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component {
        private bool isEnabled = true;
        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner == null || !owner.activeInHierarchy || (this is MonoBehaviour mb && !mb.awoken)) return;
                EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineHost.Start(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.Stop(); coroutines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.routine == routine).ToList()) StopCoroutine(c); }
        /// <summary>
        /// This does nothing in this stub, unlike Unity, which stops coroutines started under this
        /// method name.
        /// </summary>
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) StopCoroutine(c); }
        public void Invoke(string methodName, float time) { EngineHost.After(time, () => { if (this) EngineHost.Send(this, methodName); }); }
        /// <summary>
        /// Both CancelInvoke overloads do nothing in this stub, so calls already scheduled by
        /// Invoke or InvokeRepeating still run; Unity cancels them.
        /// </summary>
        public void CancelInvoke() { }
        public void CancelInvoke(string methodName) { }
        /// <summary>
        /// This always gives false in this stub, unlike Unity, which reports true while a call to
        /// the named method is still pending.
        /// </summary>
        public bool IsInvoking(string methodName) { return false; }
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            EngineHost.After(time, () => { if (!this) return; EngineHost.Send(this, methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });
        }
        public static void print(object message) { Debug.Log(message); }
    }
}
