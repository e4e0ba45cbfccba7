using System;
using UnityEngine;

namespace com.elroria.actionRTS.attributes
{
    /// <summary>
    /// Marks a string field that holds the name of an AudioClipEnum value, so the inspector
    /// offers the clip names to pick from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AudioClipEnumAttribute : PropertyAttribute
    {
    }
}
