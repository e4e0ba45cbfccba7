/*
 * Wraps Google Play Games sign-in, achievements and cloud saves, where a cloud save is the raw
 * bytes of the local user SQLite database. Init must run once before AuthenticateUser. Sign-in
 * must succeed before the achievement, SavePlayerGame and RestoreSavedGame calls do any work;
 * until then they report false, null or a log message. AuthenticateUser signs in through
 * Social.localUser, then lists saved games and keeps the metadata of the file named
 * SAVE_GAME_FILE_NAME. SavePlayerGame opens that file and hands off to OnSavedGameOpened, which
 * uploads the database only when the locally stored playtime exceeds the cloud save's, while
 * RestoreSavedGame opens and reads a save and overwrites the local database. Stored playtime grows
 * through AddUncountedSessionTime.
 */
using com.elroria.ggLog;
using com.elroria.actionRTS.sqlite;
using strange.extensions.injector;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace com.elroria.actionRTS.contexts.main.services.impl
{
    public class GoogleGameServicesService : IGoogleGameServicesService
    {
        /// <summary>
        /// Set by the Strange IoC injector; sign-in state, playtime and the last save time are all
        /// kept through it.
        /// </summary>
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        /// <summary>
        /// Cloud file name matched at sign-in and used for the first save when no metadata is held.
        /// </summary>
        public const string SAVE_GAME_FILE_NAME = "AlphaAssaultSaveGame";

        /// <summary>
        /// True from the Authenticate call until its callback runs.
        /// </summary>
        public bool IsPlayerAuthenticationInProgress { set; get; }

        /// <summary>
        /// Set to true when the achievements or saved-games UI is shown; this class never sets it
        /// back to false.
        /// </summary>
        public bool IsAchievementsUIDisplayInProgress { set; get; }

        /// <summary>
        /// Null until sign-in finds the named file or a save opens or commits one.
        /// </summary>
        public ISavedGameMetadata CurrentPlayerSavedGameMetadata
        {
            get { return _playerSavedGameMetadata; }
        }

        private bool _isServiceInitialized;

        private bool _isPlayerAuthenticated;

        private ISavedGameMetadata _playerSavedGameMetadata;

        /// <summary>
        /// Held in a field because OnSavedGameOpened has the fixed open-callback signature; a later
        /// SavePlayerGame call replaces it.
        /// </summary>
        private UnityAction<bool> _onGameSavedCallback;

        /// <summary>
        /// The part of Time.realtimeSinceStartup already added to the stored playtime. Static,
        /// as that clock runs from app start: a restarted context must not count it again.
        /// </summary>
        private static float _countedSessionTime;

        private static Action<SelectUIStatus, ISavedGameMetadata> ani;

        public GoogleGameServicesService() { }

        public void Init()
        {
            // Repeat calls do nothing once the platform has been activated.
            if (!_isServiceInitialized)
            {                
                // Saved games must be enabled here for the SavedGame client used by the fetch,
                // open, read and commit calls.
                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                                                             .EnableSavedGames()
                                                             .Build();
                // The configuration is applied before Activate makes Play Games the platform
                // behind Social.
                PlayGamesPlatform.InitializeInstance(config);
                // recommended for debugging:
                PlayGamesPlatform.DebugLogEnabled = true;
                // Activate the Google Play Games platform
                PlayGamesPlatform.Activate();
                
                _isServiceInitialized = true;

                GGLog.Log("Google Game Service Init Completed", LogMessageType.GoogleGameService);
            }
        }

        public void AuthenticateUser(UnityAction<bool, ISavedGameMetadata> OnUserAuthenticated = null)
        {
            // The session time is counted first, so the caller compares the cloud save with the
            // stored playtime including this session.
            AddUncountedSessionTime();

            if (_isServiceInitialized && !_isPlayerAuthenticated)
            {
                IsPlayerAuthenticationInProgress = true;

                // Social.localUser is served by Play Games after Activate; the result arrives
                // later in this callback.
                Social.localUser.Authenticate((bool success) => {

                    IsPlayerAuthenticationInProgress = false;

                    _isPlayerAuthenticated = success;

                    // Persists the sign-in result so it survives a restart through PlayerPrefs.
                    UserPrefsService.IsPlayerConnectedToGooglePlayService = _isPlayerAuthenticated;

                    // With no saved-game client, the callback gets the sign-in result and whatever
                    // metadata is already held.
                    if (_isPlayerAuthenticated && PlayGamesPlatform.Instance.SavedGame != null) {

                        PlayGamesPlatform.Instance.SavedGame.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, (SavedGameRequestStatus status, List<ISavedGameMetadata> games) => {

                            if (status == SavedGameRequestStatus.Success)
                            {
                                if (games != null && games.Count > 0)
                                {
                                    for (int i = 0; i < games.Count; i++)
                                    {
                                        // Only the first file with this exact name is kept. With
                                        // no match the field keeps its earlier value, which is
                                        // null until a sign-in or save sets it.
                                        if (games[i].Filename == SAVE_GAME_FILE_NAME)
                                        {
                                            _playerSavedGameMetadata = games[i];
                                            break;
                                        }
                                    }
                                }

                            }

                            // The callback fires whether or not the fetch succeeds.
                            if (OnUserAuthenticated != null)
                            {
                                OnUserAuthenticated(_isPlayerAuthenticated, _playerSavedGameMetadata);
                            }
                        });
                    }
                    else if (OnUserAuthenticated != null)
                    {
                        OnUserAuthenticated(_isPlayerAuthenticated, _playerSavedGameMetadata);
                    }
                });
            }
            else if (OnUserAuthenticated != null) {
                // Reached when Init has not run or the player is already signed in: the callback
                // fires at once with the current flag and metadata, and no new sign-in happens.
                OnUserAuthenticated(_isPlayerAuthenticated, _playerSavedGameMetadata);
            }
        }

        public bool IsPlayerAuthenticated()
        {
            return _isPlayerAuthenticated;
        }

        public bool IsServiceInitialised()
        {
            return _isServiceInitialized;
        }

        /// <summary>
        /// Without sign-in the callback gets false at once; otherwise it gets the status reported
        /// by Social.Active.ReportProgress.
        /// </summary>
        public void SetAchievementProgress(string achievementId, float progressAmount, UnityAction<bool> OnAchievementProgressSet = null)
        {
            if (_isPlayerAuthenticated)
            {
                Social.Active.ReportProgress(achievementId, progressAmount, (bool status) => {
                    if (OnAchievementProgressSet != null) {
                        OnAchievementProgressSet(status);
                    }
                });
            }
            else
            {
                if (OnAchievementProgressSet != null)
                {
                    OnAchievementProgressSet(false);
                }
            }
        }

        public void LoadAchievements(Action<IAchievement[]> OnLoadAchievements)
        {
            if (_isPlayerAuthenticated)
            {
                PlayGamesPlatform.Instance.LoadAchievements(OnLoadAchievements);
            }
            else if (OnLoadAchievements != null)
            {
                // Without sign-in the callback receives a null array rather than an empty one.
                OnLoadAchievements(null);
            }
        }

        public void ShowAchievementsUI()
        {
            if (_isPlayerAuthenticated)
            {
                IsAchievementsUIDisplayInProgress = true;

                PlayGamesPlatform.Instance.ShowAchievementsUI();
            }
            else
            {
                GGLog.Log("Cannot Open UI, Player Needs to Login to Google Game Service First", LogMessageType.GoogleGameService);
            }
        }

        public void ShowSaveGamesUI()
        {
            if (_isPlayerAuthenticated)
            {
                IsAchievementsUIDisplayInProgress = true;
                                
                // Opens the Play Games saved-game picker titled "Saved Games", listing at most 100
                // saves with create and delete allowed.
                PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI("Saved Games", 100, true, true,(SelectUIStatus status, ISavedGameMetadata game) => {
                });
            }
            else
            {
                GGLog.Log("Cannot Open UI, Player Needs to Login to Google Game Service First", LogMessageType.GoogleGameService);
            }
        }

        public void SavePlayerGame(UnityAction<bool> OnGameSaved)
        {
            if (_isPlayerAuthenticated)
            {
                ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
                if (savedGame != null)
                {
                    string fileName = SAVE_GAME_FILE_NAME;

                    // A save found at sign-in or committed earlier decides the file name;
                    // otherwise the constant name is used.
                    if (_playerSavedGameMetadata != null)
                    {
                        fileName = _playerSavedGameMetadata.Filename;
                    }

                    _onGameSavedCallback = OnGameSaved;
                    // UseLongestPlaytime resolves a conflict between versions by keeping the one
                    // with the longer played time, the same measure OnSavedGameOpened compares.
                    savedGame.OpenWithAutomaticConflictResolution(fileName,
                                                                      DataSource.ReadCacheOrNetwork,
                                                                      ConflictResolutionStrategy.UseLongestPlaytime,
                                                                      OnSavedGameOpened);
                }
            }
            else if(OnGameSaved != null){

                // Not signed in: the caller learns at once that nothing was saved.
                OnGameSaved(false);
            }
        }

        public void SignOutUser()
        {
            PlayGamesPlatform.Instance.SignOut();
            // Clears the in-memory flag and the persisted pref; the held save metadata is kept.
            _isPlayerAuthenticated = false;
            UserPrefsService.IsPlayerConnectedToGooglePlayService = false;
        }

        public void RestoreSavedGame(ISavedGameMetadata savedGameMetadata, UnityAction<bool> OnSavedGameRestored)
        {
            if (_isPlayerAuthenticated)
            {
                if (savedGameMetadata != null)
                {
                    if (!savedGameMetadata.IsOpen)
                    {
                        //We have to open first, otherwise we can read saves in the background
                        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(savedGameMetadata.Filename,
                                                                                                     DataSource.ReadCacheOrNetwork,
                                                                                                     ConflictResolutionStrategy.UseLongestPlaytime,
                                                                                                     (SavedGameRequestStatus status, ISavedGameMetadata openedSaveGameMetadata) => {

                                                                                                         // Reading proceeds only when the open call succeeds.
                                                                                                         if (status == SavedGameRequestStatus.Success)
                                                                                                         {
                                                                                                             // Reads from the metadata returned by the open call,
                                                                                                             // not from the unopened one passed in.
                                                                                                             ReadSavedDbAndRestore(openedSaveGameMetadata, OnSavedGameRestored);
                                                                                                         }
                                                                                                         else if (OnSavedGameRestored != null)
                                                                                                         {
                                                                                                             OnSavedGameRestored(false);
                                                                                                         }
                                                                                                     });
                    }
                    else
                    {
                        ReadSavedDbAndRestore(savedGameMetadata, OnSavedGameRestored);
                    }
                }
                else if(OnSavedGameRestored != null)
                {
                    // A null save to restore is reported as a failed restore.
                    OnSavedGameRestored(false);
                }
            }
            else if(OnSavedGameRestored != null)
            {
                OnSavedGameRestored(false);
            }
        }

        private void ReadSavedDbAndRestore(ISavedGameMetadata savedGameMetadata, UnityAction<bool> OnSavedGameRestored) {
            
            // ReadBinaryData needs opened metadata; the status and bytes arrive in the callback.
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(savedGameMetadata, (SavedGameRequestStatus status, byte[] userDbData) => {

                bool isRestoreSuccess = false;

                if (status == SavedGameRequestStatus.Success)
                {
                    // Missing or empty bytes leave the local database untouched and report false.
                    if (userDbData != null && userDbData.Length > 0)
                    {
                        isRestoreSuccess = SQLiteUtils.OverwriteUserDatabaseFromSave(userDbData);
                        // Stored playtime becomes the save's played time even when the overwrite
                        // returns false, so the next comparison in OnSavedGameOpened starts from
                        // the cloud value.
                        UserPrefsService.TotalGameplayTimeTicks = savedGameMetadata.TotalTimePlayed.Ticks;
                    }
                }
                else
                {
                    GGLog.LogError("Reading Binary Data Failed: " + status, LogMessageType.GoogleGameService);
                }

                if (OnSavedGameRestored != null)
                {
                    OnSavedGameRestored(isRestoreSuccess);
                }
            });
        }

        private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata saveGameMetadata)
        {
            ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;

            if (status == SavedGameRequestStatus.Success)
            {
                // Counting the session first lets the comparison below include time played since
                // the last count.
                AddUncountedSessionTime();
                //We check for playtime, because this is what _sorta_ represents player progress on a device.
                GGLog.Log("Saved Game Play Time: " + saveGameMetadata.TotalTimePlayed.Ticks + " | Current Play Time: " + UserPrefsService.TotalGameplayTimeTicks,
                    LogMessageType.GoogleGameService);

                // When playtime does not exceed the cloud save's, nothing is written and the
                // stored callback reports false; the same holds when opening fails.
                if (UserPrefsService.TotalGameplayTimeTicks > saveGameMetadata.TotalTimePlayed.Ticks)
                {
                    // The opened metadata is what CommitUpdate needs, so it replaces the held one
                    // before committing.
                    _playerSavedGameMetadata = saveGameMetadata;

                    // The cloud save records the local playtime. For example, 90 minutes is
                    // 54,000,000,000 ticks, so a later save from another device must exceed that
                    // to upload.
                    SavedGameMetadataUpdate.Builder metadataUpdater = new SavedGameMetadataUpdate.Builder()
                        .WithUpdatedPlayedTime(new TimeSpan(UserPrefsService.TotalGameplayTimeTicks))
                        .WithUpdatedDescription("Saved game at " + DateTime.Now);

                    SavedGameMetadataUpdate updatedMetadata = metadataUpdater.Build();
                    byte[] userDbRawData = SQLiteUtils.GetUserDatabaseForSaving();

                    // A commit only happens with non-empty database bytes.
                    if (userDbRawData != null && userDbRawData.Length > 0)
                    {
                        savedGame.CommitUpdate(_playerSavedGameMetadata, updatedMetadata, userDbRawData, (SavedGameRequestStatus saveStatus, ISavedGameMetadata metadata) => {

                            if (saveStatus == SavedGameRequestStatus.Success)
                            {
                                // The committed metadata replaces the held one, so later saves and
                                // restores work from the newest version.
                                _playerSavedGameMetadata = metadata;
                                // Recorded in local-time ticks from DateTime.Now.
                                UserPrefsService.LastGameSaveTimeTicks = DateTime.Now.Ticks;
                                GGLog.Log("Game Saved Successfully ...", LogMessageType.GoogleGameService);
                            }

                            if (_onGameSavedCallback != null)
                            {
                                _onGameSavedCallback(saveStatus == SavedGameRequestStatus.Success);
                            }
                        });
                    }
                }
                else if (_onGameSavedCallback != null)
                {
                    _onGameSavedCallback(false);
                }
            }
            else if (_onGameSavedCallback != null)
            {
                _onGameSavedCallback(false);
            }
        }

        /// <summary>
        /// Adds to the stored playtime only the session time not yet counted by an earlier call.
        /// </summary>
        private void AddUncountedSessionTime()
        {
            // E.g. a first call at 120 s adds 1,200,000,000 ticks (10,000,000 per second) and
            // moves the mark to 120; a call at 200 s then adds only 80 s, 800,000,000 ticks.
            float sessionTime = Time.realtimeSinceStartup;
            UserPrefsService.TotalGameplayTimeTicks += (long) ((sessionTime - _countedSessionTime) * TimeSpan.TicksPerSecond);
            // Moving the mark after adding is what keeps the next call from counting the same
            // seconds again.
            _countedSessionTime = sessionTime;
        }

        public void DeleteSavedGame()
        {
            // _playerSavedGameMetadata must already be set by a sign-in fetch or a save for this
            // to name a file.
            PlayGamesPlatform.Instance.SavedGame.Delete(_playerSavedGameMetadata);
        }
    }
}
