/*
 * Stores player settings and bookkeeping values in Unity PlayerPrefs, with one fixed string key
 * per value. Sound, music, action camera, language and account id are read once in Init and
 * cached. Their setters write both PlayerPrefs and the cache, so Init must run before those
 * getters return stored values. The other properties go to PlayerPrefs on every access. Booleans
 * are saved as the ints 1 and 0, and tick counts are saved as floats that are cast back to long.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.services.impl
{
    public class UserPrefsService : IUserPrefsService {

        /* CONSTANTS */
        public const string KEY_LANGUAGE                              = "KEY_USER_LANGUAGE";
        public const string KEY_ACCOUNT_ID                            = "KEY_USER_ACCOUNT_ID";
        public const string KEY_SESSION_ID                            = "KEY_USER_SESSION_ID";

        public const string KEY_VERSION                               = "KEY_USER_VERSION";
        public const string KEY_IS_SOUND_OFF                          = "KEY_USER_IS_SOUND_OFF";
        public const string KEY_IS_MUSIC_OFF                          = "KEY_USER_IS_MUSIC_OFF";
        public const string KEY_IS_ACTION_CAMERA_OFF                  = "KEY_USER_IS_ACTION_CAMERA_OFF";

        public const string KEY_SETUP_ASSET_BUNDLE_ON_APP_INSTALL     = "SetupAssetBundleOnAppInstall";
        public const string KEY_LAST_APP_VERSION_WHEN_BUNDLES_WERE_CACHED = "LastAppVersionWhenBundlesWereCached";
        public const string KEY_IS_CONNECTED_TO_GOOGLE_PLAY_SERVICE   = "IsConnectedToGooglePlayService";

        public const string KEY_GAME_INSTALL_TIME                     = "GameInstallTime";
        public const string KEY_TOTAL_GAMEPLAY_TIME                   = "TotalGameplayTime";
        public const string KEY_LAST_GAME_SAVE_TIME                   = "LastGameSaveTime";

        /// <summary>
        /// Valid only after Init; until then they hold type defaults.
        /// </summary>
        private bool _cachedIsActionCameraOff;
        private bool _cachedIsSoundOff;
        private bool _cachedIsMusicOff;
        private string _cachedLanguage;
        private string _cachedAccountId;

        /* Constructor */
        public UserPrefsService(){}

        public void Init() {

            // Unset prefs leave the action camera off (default 1) but sound and music on (default
            // 0); any non-zero stored int reads as off.
            _cachedIsActionCameraOff = PlayerPrefs.GetInt(KEY_IS_ACTION_CAMERA_OFF, 1) != 0;
            _cachedIsSoundOff = PlayerPrefs.GetInt(KEY_IS_SOUND_OFF, 0) != 0;
            _cachedIsMusicOff = PlayerPrefs.GetInt(KEY_IS_MUSIC_OFF, 0) != 0;
            // Stays null when no language was ever stored, since null is the default.
            _cachedLanguage = PlayerPrefs.GetString(KEY_LANGUAGE, null);
            _cachedAccountId = PlayerPrefs.GetString(KEY_ACCOUNT_ID, null);
            // On first launch or with an empty id, a new id is made from the first 8 bytes of a
            // random GUID read as a signed 64-bit number. Its decimal string may therefore start
            // with a minus sign, and assigning it through AccountID saves it.
            if (string.IsNullOrEmpty(_cachedAccountId))
            {
                byte[] tokenData = System.Guid.NewGuid().ToByteArray();
                AccountID = System.BitConverter.ToInt64(tokenData, 0).ToString();
            }
            
        }



        /* GETTERS & SETTERS */

        public string Language
        {
            get { return _cachedLanguage; }
            set
            {
                PlayerPrefs.SetString(KEY_LANGUAGE, value);
                _cachedLanguage = value;
            }
        }

        public string AccountID
        {
            get { return _cachedAccountId; }
            set
            {
                PlayerPrefs.SetString(KEY_ACCOUNT_ID, value);
                _cachedAccountId = value;
            }
        }

        public int SessionID
        {
            // Not cached: each read goes to PlayerPrefs and gives 0 when unset.
            get { return PlayerPrefs.GetInt(KEY_SESSION_ID, 0); }
            set { PlayerPrefs.SetInt(KEY_SESSION_ID, value); }
        }
        
        public string Version
        {
            get { return PlayerPrefs.GetString(KEY_VERSION, null); }
            set { PlayerPrefs.SetString(KEY_VERSION, value); }
        }

        public bool IsSoundOff
        {
            get { return _cachedIsSoundOff; }
            set
            {
                PlayerPrefs.SetInt(KEY_IS_SOUND_OFF, value ? 1 : 0);
                _cachedIsSoundOff = value;
            }
        }

        public bool IsMusicOff
        {
            get { return _cachedIsMusicOff; }
            set
            {
                PlayerPrefs.SetInt(KEY_IS_MUSIC_OFF, value ? 1 : 0);
                _cachedIsMusicOff = value;
            }
        }

        public bool IsActionCameraOff
        {
            get { return _cachedIsActionCameraOff; }
            set
            {
                PlayerPrefs.SetInt(KEY_IS_ACTION_CAMERA_OFF, value ? 1 : 0);
                _cachedIsActionCameraOff = value;
            }
        }

        public bool IsAssetBundleCachedAfterInstall
        {
            // Read with == 1, unlike the cached flags, so only a stored 1 counts as true.
            get { return PlayerPrefs.GetInt(KEY_SETUP_ASSET_BUNDLE_ON_APP_INSTALL, 0) == 1; }
            set { PlayerPrefs.SetInt(KEY_SETUP_ASSET_BUNDLE_ON_APP_INSTALL, value ? 1 : 0); }
        }

        public string LastAppVersionWhenBundlesWereCached
        {
            get { return PlayerPrefs.GetString(KEY_LAST_APP_VERSION_WHEN_BUNDLES_WERE_CACHED, null); }
            set { PlayerPrefs.SetString(KEY_LAST_APP_VERSION_WHEN_BUNDLES_WERE_CACHED, value); }
        }

        public bool IsPlayerConnectedToGooglePlayService
        {
            get { return PlayerPrefs.GetInt(KEY_IS_CONNECTED_TO_GOOGLE_PLAY_SERVICE, 0) == 1; }
            set { PlayerPrefs.SetInt(KEY_IS_CONNECTED_TO_GOOGLE_PLAY_SERVICE, value ? 1 : 0); }
        }

        public long TotalGameplayTimeTicks
        {
            // PlayerPrefs has no long type, so ticks are kept as a float and truncated back to
            // long on read; the value is 0 when unset.
            get { return (long) PlayerPrefs.GetFloat(KEY_TOTAL_GAMEPLAY_TIME, 0L); }
            set { PlayerPrefs.SetFloat(KEY_TOTAL_GAMEPLAY_TIME, value); }
        }

        public long LastGameSaveTimeTicks
        {
            // Reads -1 when no save time has been stored.
            get { return (long) PlayerPrefs.GetFloat(KEY_LAST_GAME_SAVE_TIME, -1); }
            set { PlayerPrefs.SetFloat(KEY_LAST_GAME_SAVE_TIME, value); }
        }

    }
}
