using UnityEngine;

namespace com.elroria.deviceInfo.helper
{
    /// <summary>
    /// Product facts of the device from Android's android.os.Build. A value the platform does not
    /// give falls back to SystemInfo.deviceModel (model, name) or "unknown" (brand, manufacturer).
    /// </summary>
    public static class ProductValueHelper
    {
        public static string GetProductModel()
        {
            return Or(GetBuildField("MODEL"), SystemInfo.deviceModel);
        }

        public static string GetProductBrand()
        {
            return Or(GetBuildField("BRAND"), "unknown");
        }

        public static string GetProductName()
        {
            return Or(GetBuildField("PRODUCT"), SystemInfo.deviceModel);
        }

        public static string GetProductManufacturer()
        {
            return Or(GetBuildField("MANUFACTURER"), "unknown");
        }

        private static string GetBuildField(string field)
        {
            using (AndroidJavaClass build = new AndroidJavaClass("android.os.Build"))
            {
                return build.GetStatic<string>(field);
            }
        }

        private static string Or(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
