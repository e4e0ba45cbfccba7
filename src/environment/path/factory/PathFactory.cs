using System;
using System.Text.RegularExpressions;
using com.elroria.environment.path.data;

namespace com.elroria.environment.path.factory {
	/// <summary>
	/// Replaces path-placeholders in strings with the current environment values.
	/// </summary>
	public class PathFactory : IPathFactory {
		/// <summary>
		/// Matches only a brace at the very start or very end, which strips the outer braces of a
		/// single match: "{Platform}" becomes "Platform".
		/// </summary>
		private readonly Regex findCurlyBracesRegex = new Regex(@"^\{|\}$");
		/// <summary>
		/// The lazy match stops at the first closing brace, so placeholders cannot be nested.
		/// </summary>
		private readonly Regex findReplacementExpressionsRegex = new Regex(@"\{(.*?)\}");
		
		/// <summary>
		/// Builds a path string containing replaced path-placeholders, making it ready to be used.
		/// </summary>
		/// <param name="pathPattern">A string containing path-placeholders.</param>
		/// <param name="data">An <code>IEnvironmentData</code> object containing the current values to substitute the path-placeholders.</param>
		/// <returns>A string containing the individual path.</returns>
		public string Build(string pathPattern, IEnvironmentData data) {
			
			// All spaces are removed from the whole pattern, including spaces in literal text,
			// before any matching happens.
			pathPattern = pathPattern.Replace(" ", string.Empty);
			
			MatchCollection matches = findReplacementExpressionsRegex.Matches(pathPattern);
			
			// A placeholder that appears several times is replaced completely on its first match;
			// later matches replace nothing because the text is already gone.
			foreach (Match m in matches) {
				
				var value = m.Value;
				
				string key = findCurlyBracesRegex.Replace(value, string.Empty);
				key = key.Replace(" ", string.Empty);
				
				//get the property on the path-object that matches the key (e.g. Platform, CdnSubDomain, GameTitle)...
				System.Reflection.PropertyInfo property = data.GetType().GetProperty(key);
				// An unknown key throws instead of leaving the placeholder in place. Key lookup is
				// case-sensitive.
				if (property == null) {
					throw new Exception("Key " + key + " is unknown");
				}
				
				//...to query its value
				string propertyValue = (string)property.GetValue(data, null);
				
				// The key is inserted into the regex unescaped, so regex metacharacters in a key
				// change how it matches.
				Regex regex = new Regex(@"\{\s*" + key + @"\s*\}");
				
				//replace the path-placeholder with the value
				pathPattern = regex.Replace(pathPattern, propertyValue);
			}
			
			return pathPattern;
		}
	}

}
