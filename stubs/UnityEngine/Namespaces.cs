// Stand-in for the Unity engine's smaller namespaces: UnityEngine.Assertions (Assert), UnityEngine.Serialization
// (FormerlySerializedAs) and UnityEngine.SocialPlatforms with Social. The default social platform is local to this
// process: the user signs in at once and reported achievement progress is kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Assertions {
    public class AssertionException : Exception { public AssertionException(string message, string userMessage) : base(message + " " + userMessage) { } }

    /// <summary>
    /// Every check here runs in all builds, unlike Unity, whose Assert methods are conditional on
    /// UNITY_ASSERTIONS and are stripped from builds without that symbol.
    /// </summary>
    public static class Assert {
        public static bool raiseExceptions = true;
        private static void Fail(string message, string userMessage) {
            if (raiseExceptions) throw new AssertionException(message, userMessage);
            Debug.LogError(message + " " + userMessage);
        }
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition, string message = null) { if (condition) Fail("Value was True", message); }
        public static void IsNull(object value, string message = null) { if (!(value == null || value is Object o && o == null)) Fail("Value was not Null", message); }
        public static void IsNotNull(object value, string message = null) { if (value == null || value is Object o && o == null) Fail("Value was Null", message); }
        public static void AreEqual<T>(T expected, T actual, string message = null) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal. Expected: " + expected + " == " + actual, message); }
        public static void AreNotEqual<T>(T expected, T actual, string message = null) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal: " + expected, message); }
    }
}

namespace UnityEngine.Serialization {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; private set; }
    }
}

namespace UnityEngine.SocialPlatforms {
    public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }

    public interface IUserProfile {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }
    public interface ILocalUser : IUserProfile {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        void LoadFriends(Action<bool> callback);
        IUserProfile[] friends { get; }
        bool authenticated { get; }
        bool underage { get; }
    }
    public interface IAchievement {
        void ReportProgress(Action<bool> callback);
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
    }
    public interface IAchievementDescription {
        string id { get; set; }
        string title { get; }
    }
    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The platform used when no other is set: everything stays in this process.</summary>
    public class LocalSocialPlatform : ISocialPlatform {
        private readonly Dictionary<string, LocalAchievement> achievements = new Dictionary<string, LocalAchievement>();
        private readonly LocalUser user = new LocalUser();
        public ILocalUser localUser { get { return user; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (!achievements.TryGetValue(achievementID, out LocalAchievement a)) achievements[achievementID] = a = new LocalAchievement { id = achievementID, platform = this };
            a.percentCompleted = progress; a.lastReportedDate = DateTime.Now;
            callback?.Invoke(user.authenticated);
        }
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(achievements.Values.Cast<IAchievement>().ToArray()); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback?.Invoke(new IAchievementDescription[0]); }
        public IAchievement CreateAchievement() { return new LocalAchievement { platform = this }; }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(user.authenticated); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }

        private sealed class LocalUser : ILocalUser {
            public string userName { get { return "Local User"; } }
            public string id { get { return "0"; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return authenticated ? UserState.Online : UserState.Offline; } }
            public Texture2D image { get { return null; } }
            public bool authenticated { get; private set; }
            public bool underage { get { return false; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
            public void Authenticate(Action<bool, string> callback) { authenticated = true; callback?.Invoke(true, null); }
            public void LoadFriends(Action<bool> callback) { callback?.Invoke(true); }
        }
        private sealed class LocalAchievement : IAchievement {
            internal LocalSocialPlatform platform;
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100.0; } }
            public bool hidden { get { return false; } }
            public DateTime lastReportedDate { get; set; }
            public void ReportProgress(Action<bool> callback) { platform.ReportProgress(id, percentCompleted, callback); }
        }
    }
}

namespace UnityEngine {
    public static class Social {
        /// <summary>The social platform in use; a plugin (or the host) may replace the local one.</summary>
        public static ISocialPlatform Active { get; set; } = new LocalSocialPlatform();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
