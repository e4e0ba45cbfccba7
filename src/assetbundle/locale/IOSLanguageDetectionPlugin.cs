using System.Globalization;

namespace com.elroria.assetbundle.locale
{
    /// <summary>
    /// The device's language and region as iOS reports them (ISO 639 language, ISO 3166
    /// country), read here from the process culture; an invariant culture counts as "en"/"US".
    /// </summary>
    public static class IOSLanguageDetectionPlugin
    {
        public static string GetISO639LanguageCode()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            return IsInvariant(culture) ? "en" : culture.TwoLetterISOLanguageName;
        }

        public static string GetISO3166CountryCode()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (IsInvariant(culture) || culture.IsNeutralCulture)
            {
                return "US";
            }
            return new RegionInfo(culture.Name).TwoLetterISORegionName;
        }

        private static bool IsInvariant(CultureInfo culture)
        {
            return culture.LCID == CultureInfo.InvariantCulture.LCID || string.IsNullOrEmpty(culture.Name);
        }
    }
}
