using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.commons
{
    /// <summary>
    /// GetComponent that reports a missing component instead of failing silently later.
    /// </summary>
    public static class GameObjectExtensions
    {
        public static T GetSafeComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                GGLog.LogError("Expected component " + typeof(T).Name + " on " + gameObject.name, LogMessageType.GameLogic);
            }
            return component;
        }
    }
}
