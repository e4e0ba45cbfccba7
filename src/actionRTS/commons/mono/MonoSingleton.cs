using UnityEngine;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// Scene-wide single instance of a behaviour. Instance returns the live one: the last one that
    /// woke up, else one found in the scene, else a new GameObject carrying it.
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
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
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
