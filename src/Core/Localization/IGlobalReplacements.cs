/*
 * Named placeholder values that Apply substitutes into text; the type is disposable, and Remove
 * and HasKey both return a bool.
 */
using System;

namespace Core.Localization
{
	public interface IGlobalReplacements : IDisposable
	{
		void Add(string placeholderName, string replacementValue);

		bool Remove(string placeholderName);

		bool HasKey(string placeholderName);

		string Apply(string text);
	}
}
