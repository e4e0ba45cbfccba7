using UnityEngine;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// MonoBehaviour whose Unity messages are public virtual methods, so subclasses override them and
    /// chain to base.
    /// </summary>
    public class MonoBehaviourBase : MonoBehaviour
    {
        public virtual void Awake() { }

        public virtual void Start() { }

        public virtual void Update() { }

        public virtual void OnDestroy() { }

        /// <summary>The component of this object; a missing one is logged.</summary>
        public T GetSafeComponent<T>() where T : Component
        {
            return gameObject.GetSafeComponent<T>();
        }
    }
}
