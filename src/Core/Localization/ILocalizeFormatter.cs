/*
 * Turns numbers, currency, percentages, durations and date-times into strings. The numeric methods
 * take a decimal precision, and the two time methods take an optional object option that defaults
 * to null.
 */
using System;

namespace Core.Localization
{
	public interface ILocalizeFormatter
	{
		void Init();

		string FormatNumber(double number, int decimalPrecision);

		string FormatCurrency(double number, int decimalPrecision);

		string FormatPercentage(double number, int decimalPrecision);

		string FormatDuration(TimeSpan timeSpan, object option = null);

		string FormatDateTime(DateTime dateTime, object option = null);
	}
}
