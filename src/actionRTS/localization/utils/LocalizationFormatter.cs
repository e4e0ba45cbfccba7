using System;
using Core.Localization;

namespace com.elroria.actionRTS.localization.utils
{
	/// <summary>
	/// Format the localized string.
	/// </summary>
    public class LocalizationFormatter : SimpleFormatter
    {
        /// <summary>
        /// Formats the duration.
        /// </summary>
        /// <returns>The duration.</returns>
        /// <param name="timeSpan">Time span.</param>
        /// <param name="option">Option.</param>
        public override string FormatDuration(TimeSpan timeSpan, object option = null)
        {
            string localizedString;

            // Only the two largest nonzero units are shown. For example, 1 day 5 h 30 min formats
            // as days 1 and hours 5, and the 30 minutes are dropped. Zero and sub-minute spans use
            // the seconds-only text.
            if (timeSpan.Days != 0) // includes days
            {
                // TimeSpan components carry the span's sign, so a negative span passes negative
                // numbers to the text.
                localizedString = Localize.Text("generic_time_t2_d", timeSpan.Days, timeSpan.Hours);
            }
            else if (timeSpan.Hours != 0) // include hours
            {
                localizedString = Localize.Text("generic_time_t2_h", timeSpan.Hours, timeSpan.Minutes);
            }
            else if (timeSpan.Minutes != 0) // include minutes
            {
                localizedString = Localize.Text("generic_time_t2_m", timeSpan.Minutes, timeSpan.Seconds);
            }
            else // only seconds
            {
                localizedString = Localize.Text("generic_time_t1_s", timeSpan.Seconds);
            }

            return localizedString;
        }
    }
}
