using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.utils
{
    /// <summary>
    /// Set checks on tile lists (ranges, paths, footprints).
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the two sequences share at least one element; false if either is null.
        /// </summary>
        public static bool Intersects<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == null || second == null)
            {
                return false;
            }

            HashSet<T> lookup = new HashSet<T>(first);
            if (lookup.Count == 0)
            {
                return false;
            }

            foreach (T item in second)
            {
                if (lookup.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
