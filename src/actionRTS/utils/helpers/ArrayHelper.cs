using System.Collections.Generic;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Array conversions for sequences.
    /// </summary>
    public static class ArrayHelper
    {
        /// <summary>
        /// Gives a new array with the items in order; null gives null.
        /// </summary>
        public static T[] ConvertToArray<T>(IEnumerable<T> items)
        {
            return items == null ? null : new List<T>(items).ToArray();
        }
    }
}
