using UnityEngine;

namespace com.elroria.actionRTS
{
    /// <summary>
    /// The RectTransform of a UI component (null for objects without one).
    /// </summary>
    public static class RectTransformExtensions
    {
        public static RectTransform rectTransform(this Component component)
        {
            return component.transform as RectTransform;
        }
    }
}
