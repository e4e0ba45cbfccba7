/*
 * String helpers: combining several path segments, and rendering a dictionary or any sequence as
 * one line per entry.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace com.elroria.assetbundle.utils.helpers
{
	public static class StringHelper
	{
		public static string MultiPathCombine(params string[] pathParts)
		{
			// Folds from an empty string, so ("a","b","c") gives a, b and c joined by the platform
			// separator. A rooted later part discards the parts before it.
			return pathParts.Aggregate(string.Empty, Path.Combine);
		}


		public static string PrintDictionary(this Dictionary<string, string> dict)
		{
			StringBuilder sb = new StringBuilder();
			// Each pair becomes "key: value" plus a newline, in the dictionary's enumeration
			// order.
			return dict.Aggregate(sb, (sb2, keyValuePair) =>
				sb2.Append(keyValuePair.Key).Append(": ").AppendLine(keyValuePair.Value)).ToString();
		}

		public static string EnumerableToString<T>(IEnumerable<T> list)
		{
			StringBuilder sb = new StringBuilder();

			foreach (T element in list)
			{
				// Throws on a null element, since ToString is called on it directly.
				sb.AppendLine(element.ToString());
			}

			return sb.ToString();
		}
	}
}
