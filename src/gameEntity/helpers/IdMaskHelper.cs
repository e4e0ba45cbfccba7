using System.Collections.Generic;
using com.elroria.gameEntity.vos.balancing.masks;

namespace com.elroria.gameEntity.helpers
{
    /// <summary>
    /// Id masks are digit strings in which X stands for any digit: "113XXXXXX" selects every
    /// nine-digit id starting with 113.
    /// </summary>
    public static class IdMaskHelper
    {
        public static bool Matches(string mask, int id)
        {
            if (string.IsNullOrEmpty(mask))
            {
                return false;
            }
            string s = id.ToString();
            if (s.Length != mask.Length)
            {
                return false;
            }
            for (int i = 0; i < s.Length; i++)
            {
                char m = mask[i];
                if (m != 'X' && m != 'x' && m != s[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The ids the mask selects, in their order; none for a null mask.
        /// </summary>
        public static List<int> FilterItemsByMask(IMaskItemNodeVO mask, IList<int> ids)
        {
            List<int> result = new List<int>();
            if (mask == null)
            {
                return result;
            }
            for (int i = 0; i < ids.Count; i++)
            {
                if (Matches(mask.Mask, ids[i]))
                {
                    result.Add(ids[i]);
                }
            }
            return result;
        }
    }
}
