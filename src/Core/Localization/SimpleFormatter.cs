using System;
using System.Globalization;

namespace Core.Localization
{
	/// <summary>
	/// Culture-based formatting of numbers, percentages, durations and dates; games override
	/// what needs localized wording (such as durations).
	/// </summary>
	public class SimpleFormatter : ILocalizeFormatter
	{
		public SimpleFormatter()
		{
			Culture = CultureInfo.InvariantCulture;
		}

		public CultureInfo Culture { get; set; }

		public virtual void Init()
		{
		}

		public virtual string FormatNumber(double number, int decimalPrecision)
		{
			return number.ToString("N" + Math.Max(0, decimalPrecision), Culture);
		}

		public virtual string FormatCurrency(double number, int decimalPrecision)
		{
			return FormatNumber(number, decimalPrecision);
		}

		/// <summary>
		/// number is a fraction: 0.25 is 25 %.
		/// </summary>
		public virtual string FormatPercentage(double number, int decimalPrecision)
		{
			return number.ToString("P" + Math.Max(0, decimalPrecision), Culture);
		}

		/// <summary>
		/// The two largest units that are not zero, e.g. "2d 5h", "3m 10s", "45s".
		/// </summary>
		public virtual string FormatDuration(TimeSpan timeSpan, object option = null)
		{
			if (timeSpan.Days != 0)
				return timeSpan.Days + "d " + timeSpan.Hours + "h";
			if (timeSpan.Hours != 0)
				return timeSpan.Hours + "h " + timeSpan.Minutes + "m";
			if (timeSpan.Minutes != 0)
				return timeSpan.Minutes + "m " + timeSpan.Seconds + "s";
			return timeSpan.Seconds + "s";
		}

		/// <summary>
		/// option may be a .NET date format string; the default is the culture's short date and
		/// time.
		/// </summary>
		public virtual string FormatDateTime(DateTime dateTime, object option = null)
		{
			string format = option as string;
			return dateTime.ToString(string.IsNullOrEmpty(format) ? "g" : format, Culture);
		}
	}
}
