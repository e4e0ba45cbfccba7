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
    }
}
