using System.Text.RegularExpressions;
using UnityEngine;

namespace com.elroria.deviceInfo.helper
{
    /// <summary>
    /// The operating system's version number, e.g. "7.0".
    /// </summary>
    public static class OSHelper
    {
        /// <summary>
        /// Android's Build.VERSION.RELEASE; without it, the first version number found in
        /// SystemInfo.operatingSystem ("Android OS 7.0 / API-24" gives "7.0"), else the whole string.
        /// </summary>
        public static string GetVersion()
        {
            string release;
            using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                release = version.GetStatic<string>("RELEASE");
            }

            if (!string.IsNullOrEmpty(release))
            {
                return release;
            }

            string os = SystemInfo.operatingSystem ?? string.Empty;
            Match match = Regex.Match(os, @"\d+(\.\d+)+");
            return match.Success ? match.Value : os;
        }
    }
}
