// Stand-in for the TUNE attribution SDK (TuneSDK: Tune, TuneListener, experiment details, ITuneConfiguration and its asset): no
// tracking network here. Tune keeps the settings it is given and counts measured sessions, and logs one line for each call the
// game makes, with what it hands over; nothing is sent.
// The rest of TuneSDK (TuneItem, Variation, ...) is in src/TuneSDK.
using System;
using UnityEngine;

namespace TuneSDK {
    /// <summary>Advertiser credentials and debug flag, loaded by the game from a configuration asset.</summary>
    public interface ITuneConfiguration {
        string AdvertiserId { get; }
        string ConversionKey { get; }
        bool DebugMode { get; set; }
    }

    /// <summary>The configuration asset the game loads (Resources/Configurations/TuneConfiguration).</summary>
    public class TuneConfiguration : ScriptableObject, ITuneConfiguration {
        [SerializeField] private string advertiserId, conversionKey;
        [SerializeField] private bool debugMode;
        public string AdvertiserId { get { return advertiserId; } }
        public string ConversionKey { get { return conversionKey; } }
        public bool DebugMode { get { return debugMode; } set { debugMode = value; } }
    }

    public static class Tune {
        private static string advertiserId, conversionKey, packageName, userId;
        private static bool debugMode, delegateEnabled, facebookLogging, facebookLimitUsage, automateIap;
        private static int measuredSessions;

        public static void Init(string advertiserId, string conversionKey) { Tune.advertiserId = advertiserId; Tune.conversionKey = conversionKey; Log("init advertiser " + advertiserId + ", conversion key " + conversionKey); }
        public static void SetPackageName(string packageName) { Tune.packageName = packageName; Log("package name " + packageName); }
        public static void SetUserId(string userId) { Tune.userId = userId; Log("user id " + userId); }
        public static void SetDebugMode(bool debug) { debugMode = debug; Log("debug mode " + debug); }
        public static void SetDelegate(bool enable) { delegateEnabled = enable; Log("delegate " + enable); }
        public static void SetFacebookEventLogging(bool enable, bool limit) { facebookLogging = enable; facebookLimitUsage = limit; Log("facebook event logging " + enable + ", limited " + limit); }
        public static void AutomateIapEventMeasurement(bool automate) { automateIap = automate; Log("automatic IAP measurement " + automate); }

        public static void MeasureEvent(string eventName) {
            Log("event " + eventName + " (not sent: tracking not available)");
        }

        public static void MeasureSession() {
            measuredSessions++;
            Log("session " + measuredSessions + " for " + packageName + " (not sent: tracking not available)");
        }

        private static void Log(string line) { Debug.Log("[Tune] " + line); }
    }

    /// <summary>The object the SDK's native side reports to; it receives nothing here.</summary>
    public class TuneListener : MonoBehaviour { }

    [Serializable]
    public class TuneExperimentDetailsIos { }

    public class TuneExperimentDetails {
        public TuneExperimentDetails(AndroidJavaObject experimentDetails) { }
        public TuneExperimentDetails(TuneExperimentDetailsIos experimentDetails) { }
    }
}
