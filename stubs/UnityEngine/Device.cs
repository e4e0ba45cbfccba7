// Stand-in for the Unity engine (UnityEngine): the device side — Input, Screen, SystemInfo and the Android Java bridge.
// Plain state a host program sets; the Java bridge answers the few calls the game makes from .NET's culture data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
    public enum KeyCode {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    /// <summary>Input state the host program sets: held keys, one-frame key presses (PressKey) and axes.</summary>
    public static class Input {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Reports the key as pressed (GetKeyDown) during the next frame only.</summary>
        public static void PressKey(KeyCode key) { queued.Add(key); }
        /// <summary>Holds or releases a key (GetKey); pressing shows as GetKeyDown on the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) { if (held.Add(key)) queued.Add(key); } else held.Remove(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        internal static void BeginFrame() { down = queued; queued = new HashSet<KeyCode>(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
    }

    public struct Resolution {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// The refresh rate is fixed at 60 in this stub, whereas Unity reports the display's actual
        /// rate.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    /// <summary>Device facts; the unique identifier is made once per data folder and kept there.</summary>
    public static class SystemInfo {
        /// <summary>
        /// The identifier here is a random hash kept in a file in the data folder, so deleting that
        /// file gives a new one, unlike Unity, which derives it from the device itself.
        /// </summary>
        public static string deviceUniqueIdentifier {
            get {
                string file = Path.Combine(Application.DataRoot, "device-id.txt");
                if (File.Exists(file)) return File.ReadAllText(file).Trim();
                Directory.CreateDirectory(Application.DataRoot);
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Path.GetFullPath(Application.DataRoot) + Guid.NewGuid()));
                string id = Convert.ToHexString(hash).ToLowerInvariant();
                File.WriteAllText(file, id);
                return id;
            }
        }
        public static string deviceModel { get; set; } = "Stand-in Device";
        public static string deviceName { get; set; } = Environment.MachineName;
        public static string operatingSystem { get; set; } = "Android OS 7.0 / API-24 (" + Environment.OSVersion + ")";
        public static string processorType { get; set; } = System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get; set; } = 2048;
        public static string graphicsDeviceName { get; set; } = "No renderer";
        public static string graphicsDeviceVendor { get; set; } = "None";
        public static string graphicsDeviceVersion { get; set; } = "None";
        public static int graphicsMemorySize { get; set; } = 512;
        public static bool graphicsMultiThreaded { get; set; }
        public static int graphicsShaderLevel { get; set; } = 30;
        public static int supportedRenderTargetCount { get; set; } = 1;
    }

    /// <summary>The Java bridge with no Java: a call is answered by Handler if the host set one, else from .NET's data
    /// (locale language/country, Build fields, the advertising id); calls that return an object give a further bridge object.</summary>
    public class AndroidJavaObject : IDisposable {
        /// <summary>Optional host answer for (class name, member name, args); return null to fall back to the defaults.</summary>
        public static Func<string, string, object[], object> Handler;
        protected readonly string className;
        /// <summary>
        /// The constructor arguments are ignored in this stub, unlike Unity, which passes them to
        /// the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        protected T Answer<T>(string member, object[] args) {
            object value = Handler?.Invoke(className, member, args ?? new object[0]);
            if (value == null) value = Default(member, typeof(T));
            if (value == null) return default(T);
            return value is T t ? t : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
        private object Default(string member, Type type) {
            if (typeof(AndroidJavaObject).IsAssignableFrom(type)) return new AndroidJavaObject(className + "." + member);
            CultureInfo culture = CultureInfo.CurrentCulture;
            RegionInfo region = culture.LCID == CultureInfo.InvariantCulture.LCID || culture.IsNeutralCulture ? new RegionInfo("US") : new RegionInfo(culture.Name);
            switch (member) {
                case "getLanguage": return culture.TwoLetterISOLanguageName == "iv" ? "en" : culture.TwoLetterISOLanguageName;
                case "getISO3Language": return culture.ThreeLetterISOLanguageName == "ivl" ? "eng" : culture.ThreeLetterISOLanguageName;
                case "getCountry": return region.TwoLetterISORegionName;
                case "getISO3Country": return region.ThreeLetterISORegionName;
                case "getDisplayLanguage": return culture.DisplayName;
                case "getDisplayCountry": return region.DisplayName;
                case "getId": return SystemInfo.deviceUniqueIdentifier;
                case "MODEL": case "DEVICE": case "PRODUCT": return SystemInfo.deviceModel;
                case "MANUFACTURER": case "BRAND": return "Stand-in";
                case "toString": return className;
            }
            // A member with no Handler answer and no default gives an empty string or null here,
            // whereas Unity calls into Java and throws if the member does not exist.
            return type == typeof(string) ? "" : null;
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }
        public T Get<T>(string fieldName) { return Answer<T>(fieldName, null); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }
        /// <summary>
        /// Field writes are discarded in this stub, so a later Get does not see the value, unlike
        /// Unity, which sets the Java field.
        /// </summary>
        public void Set<T>(string fieldName, T value) { }
        public void SetStatic<T>(string fieldName, T value) { }
        /// <summary>
        /// Dispose does nothing here, whereas in Unity it releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
