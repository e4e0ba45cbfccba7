using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Core.Localization
{
	/// <summary>
	/// The active language: texts by id and a formatter for numbers, durations and dates.
	/// Ids are looked up as given, then lower-cased. A missing id yields the id itself. In debug
	/// mode found texts are framed by DebugSign and missing ones get DebugSign appended, so both
	/// stand out on screen; AlwaysShowTextIds shows every id instead of its text.
	/// Placeholders such as "{0}" or "{PLAYERNAME}" are replaced from a Hashtable (key → value)
	/// or, for the params form, "{0}", "{1}", ... by position.
	/// </summary>
	public static class Localize
	{
		private static IDictionary<string, string> texts = new Dictionary<string, string>();
		private static ILocalizeFormatter formatter = new SimpleFormatter();

		static Localize()
		{
			DebugSign = "|";
		}

		public static bool IsInitialized { get; private set; }

		public static string LanguageName { get; private set; }

		public static LanguageVersion LoadedVersion { get; private set; }

		public static bool DebugModeActive { get; set; }

		public static string DebugSign { get; set; }

		public static bool AlwaysShowTextIds { get; set; }

		public static void Init(IDictionary<string, string> languageTexts, string languageName, LanguageVersion version, ILocalizeFormatter languageFormatter)
		{
			texts = languageTexts ?? new Dictionary<string, string>();
			LanguageName = languageName;
			LoadedVersion = version;
			formatter = languageFormatter ?? new SimpleFormatter();
			formatter.Init();
			IsInitialized = true;
		}

		public static string Text(string textId)
		{
			if (textId == null)
				return string.Empty;
			if (AlwaysShowTextIds)
				return textId;
			string text;
			if (!texts.TryGetValue(textId, out text) && !texts.TryGetValue(textId.ToLowerInvariant(), out text))
				return DebugModeActive ? textId + DebugSign : textId;
			return DebugModeActive ? DebugSign + text + DebugSign : text;
		}

		public static string Text(string textId, Hashtable replacements)
		{
			string text = Text(textId);
			if (replacements == null)
				return text;
			foreach (DictionaryEntry replacement in replacements)
				text = text.Replace(Convert.ToString(replacement.Key, CultureInfo.InvariantCulture), Convert.ToString(replacement.Value, CultureInfo.InvariantCulture));
			return text;
		}

		public static string Text(string textId, params object[] args)
		{
			string text = Text(textId);
			for (int i = 0; args != null && i < args.Length; i++)
				text = text.Replace("{" + i + "}", Convert.ToString(args[i], CultureInfo.InvariantCulture));
			return text;
		}

		public static string Number(double number, int decimalPrecision = 0)
		{
			return formatter.FormatNumber(number, decimalPrecision);
		}

		public static string Percentage(double number, int decimalPrecision = 0)
		{
			return formatter.FormatPercentage(number, decimalPrecision);
		}

		public static string Duration(double seconds)
		{
			return formatter.FormatDuration(TimeSpan.FromSeconds(Math.Max(0.0, seconds)));
		}

		/// <summary>
		/// unixSeconds is a Unix time; it is shown in the device's local time.
		/// </summary>
		public static string DateTime(double unixSeconds)
		{
			return formatter.FormatDateTime(DateTimeOffset.FromUnixTimeSeconds((long)unixSeconds).LocalDateTime);
		}
	}
}
