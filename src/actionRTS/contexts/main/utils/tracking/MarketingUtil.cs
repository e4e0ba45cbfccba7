/*
 * Reads Android identifiers through Unity's AndroidJavaClass bridge and returns fixed store and
 * shop types for the tracking fillers. The Android members call into the Java runtime each time
 * they are read, with no caching.
 */
using Elroria.Core.Tracking;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class MarketingUtil
    {
        private const string ManufactorerApple = "Apple";
        private const string ManufactorerUnity = "Unity Editor";

        private const string AndroidDeviceStatic = "DEVICE";
        private const string AndroidIdStatic = "ID";

        public string AndroidId
        {
            get { return GetAndroidStatic(AndroidIdStatic); }
        }

        public string AndroidAdvertisingId
        {
            get
            {
                // Looks up the current Unity activity and passes it to the Play services
                // AdvertisingIdClient, then returns the id from the info object it gives back.
                var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                var client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
                var adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);
                return adInfo.Call<string>("getId").ToString();
            }
        }

        public string AndroidDeviceName
        {
            get { return GetAndroidStatic(AndroidDeviceStatic); }
        }

        /// <summary>
        /// Reads a public static string field of android.os.Build by name, such as DEVICE or ID.
        /// </summary>
        private string GetAndroidStatic(string staticName)
        {
            var androidBuild = new AndroidJavaClass("android.os.Build");
            return androidBuild.GetStatic<string>(staticName);
        }

        public StoreType StoreId
        {
            get { return StoreType.GOOGLEPLAY; }
        }

        public ShopType ShopId
        {
            get { return ShopType.Shop2; }
        }
    }
}
