// Stand-in for the Google Play Games plugin (GooglePlayGames, .BasicApi, .BasicApi.SavedGame): no Google services here, so
// the player is never signed in. Activate makes it the Social platform (as the plugin does), so Social.localUser.Authenticate
// answers false; achievements load empty, progress reports fail and every saved-game call answers AuthenticationError.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform {
        private static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform(PlayGamesClientConfiguration.DefaultConfiguration)); } }

        public PlayGamesClientConfiguration Configuration { get; private set; }
        public bool IsActivated { get; private set; }
        public ISavedGameClient SavedGame { get; } = new SignedOutSavedGameClient();

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration) { Configuration = configuration; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
            if (instance == null) instance = new PlayGamesPlatform(configuration);
            else instance.Configuration = configuration;
        }

        public static PlayGamesPlatform Activate() {
            Instance.IsActivated = true;
            Social.Active = Instance;
            if (DebugLogEnabled) Debug.Log("[Play Games] activated; Google Play services are not available, player stays signed out");
            return Instance;
        }

        /// <summary>Not signed in: the callback receives an empty list.</summary>
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }

        public void ShowAchievementsUI() {
            if (DebugLogEnabled) Debug.Log("[Play Games] achievements UI not available (not signed in)");
        }

        public void SignOut() { }

        public ILocalUser localUser { get; } = new SignedOutUser();
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback?.Invoke(new IAchievementDescription[0]); }
        /// <summary>Not signed in: there is no achievement to hand out.</summary>
        public IAchievement CreateAchievement() { return null; }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void ShowLeaderboardUI() { }

        private sealed class SignedOutUser : ILocalUser {
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return UserState.Offline; } }
            public Texture2D image { get { return null; } }
            public bool authenticated { get { return false; } }
            public bool underage { get { return false; } }
            public IUserProfile[] friends { get { return new IUserProfile[0]; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
            public void Authenticate(Action<bool, string> callback) { callback?.Invoke(false, "Google Play services are not available"); }
            public void LoadFriends(Action<bool> callback) { callback?.Invoke(false); }
        }

        private sealed class SignedOutSavedGameClient : ISavedGameClient {
            public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback) {
                callback?.Invoke(SavedGameRequestStatus.AuthenticationError, new List<ISavedGameMetadata>());
            }
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
                callback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
            }
            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) {
                completedCallback?.Invoke(SavedGameRequestStatus.AuthenticationError, null);
            }
            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
                callback?.Invoke(SavedGameRequestStatus.AuthenticationError, metadata);
            }
            public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback) {
                callback?.Invoke(SelectUIStatus.AuthenticationError, null);
            }
            public void Delete(ISavedGameMetadata metadata) { }
        }
    }
}

namespace GooglePlayGames.BasicApi {
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

    public struct PlayGamesClientConfiguration {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public bool EnableSavedGames { get; private set; }

        public class Builder {
            private bool savedGames;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = savedGames }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame {
    public enum SavedGameRequestStatus { Success, TimeoutError, InternalError, AuthenticationError, BadInputError }
    public enum SelectUIStatus { SavedGameSelected, UserClosedUI, InternalError, TimeoutError, AuthenticationError, BadInputError }
    public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

    public interface ISavedGameMetadata {
        bool IsOpen { get; }
        string Filename { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public interface ISavedGameClient {
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void Delete(ISavedGameMetadata metadata);
    }

    /// <summary>Changes to write with a saved game: description and played time (null = unchanged).</summary>
    public struct SavedGameMetadataUpdate {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder {
            private string description;
            private TimeSpan? playedTime;
            public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { playedTime = newPlayedTime; return this; }
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime }; }
        }
    }
}
