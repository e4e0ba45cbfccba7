using UnityEngine;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// Scene-wide single instance of a behaviour. Instance returns the live one: the first one that
    /// woke up, else one found in the scene, else a new one, made from the Resources prefab named
    /// by a [Prefab] attribute when the class has one, or as a bare GameObject carrying it.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviourBase where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = Create();
                    }
                }
                return instance;
            }
        }

        /// <summary>True while a live instance exists, without creating one.</summary>
        public static bool HasInstance
        {
            get { return instance != null; }
        }

        private static T Create()
        {
            PrefabAttribute prefab = (PrefabAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
            GameObject go = null;
            if (prefab != null)
            {
                GameObject template = Resources.Load<GameObject>(prefab.Name);
                if (template != null)
                {
                    go = Object.Instantiate(template);
                    go.name = typeof(T).Name;
                }
            }
            if (go == null)
            {
                go = new GameObject(typeof(T).Name);
            }
            if (prefab != null && prefab.Persistent)
            {
                Object.DontDestroyOnLoad(go);
            }
            T created = go.GetComponent<T>();
            return created != null ? created : go.AddComponent<T>();
        }

        public override void Awake()
        {
            base.Awake();
            if (instance == null)
            {
                instance = (T)this;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (ReferenceEquals(instance, this))
            {
                instance = null;
            }
        }
    }
}
