/*
 * Holds fixed localization values: the fallback language code, a project name, and number unit
 * sizes with abbreviation thresholds.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.config
{
    public static class LocalizationConstants
    {
        public static string FallbackLanguageCode => "en_US";

        public const string ProjectNameLMT = "alpha_assault";

        public const int KILO = 1000;
        public const int MEGA = KILO * 1000;

        /// <summary>
        /// These equal 1,000,000 and 1,000,000,000, and both fit in int.
        /// </summary>
        public const int ABBREVIATION_THRESHOLD_KILO = 1000 * 1000;
        public const int ABBREVIATION_THRESHOLD_MEGA = 1000 * 1000 * 1000;
    }
}
