/*
 * Keeps the player's login id and password in Unity PlayerPrefs, with an in-memory PlayerLocalData
 * as a cache that is filled on the first read or save. Level-up tracking is not stored here: the
 * getter returns 1 and the setter does nothing.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using UnityEngine;

namespace com.elroria.actionRTS.dao.impl
{
    public class UserPrefsPlayerDAO :IPlayerDAO
    {
        private const string KEY_PLAYER_LOGIN_ID = "KEY_PLAYER_LOGIN_ID";
        private const string KEY_PLAYER_LOGIN_PASSWD = "KEY_PLAYER_LOGIN_PASSWD";

        private PlayerLocalData _playerInfoInfo;

        public PlayerLocalData GetPlayerLoginInfo()
        {
            if (_playerInfoInfo == null)
            {
                _playerInfoInfo = new PlayerLocalData();
                // Missing keys give a PlayerId of -1 and a null Password.
                _playerInfoInfo.PlayerId = PlayerPrefs.GetInt(KEY_PLAYER_LOGIN_ID,-1);
                _playerInfoInfo.Password = PlayerPrefs.GetString(KEY_PLAYER_LOGIN_PASSWD,null);
            } 
            // Hands out a new copy each time, so callers that change the result don't alter the
            // cache.
            return new PlayerLocalData { Password = _playerInfoInfo.Password, PlayerId = _playerInfoInfo.PlayerId };
        }

        public void SavePlayerLoginInfo(PlayerLocalData playerInfo)
        {
            // On the first save the caller's own object becomes the cache; later saves copy its
            // two fields into the existing cache.
            if (_playerInfoInfo == null)
            {
                _playerInfoInfo = playerInfo;
            }
            else
            {
                _playerInfoInfo.PlayerId = playerInfo.PlayerId;
                _playerInfoInfo.Password = playerInfo.Password;
            }
            PlayerPrefs.SetInt(KEY_PLAYER_LOGIN_ID,playerInfo.PlayerId);
            PlayerPrefs.SetString(KEY_PLAYER_LOGIN_PASSWD,playerInfo.Password);
        }

        /// <summary>
        /// The PlayerPrefs keys are deleted and the cached copy is cleared, so GetPlayerLoginInfo
        /// reads the stored values again.
        /// </summary>
        public void RemovePlayerLoginInfo(PlayerLocalData playerInfoInfo)
        {
            PlayerPrefs.DeleteKey(KEY_PLAYER_LOGIN_ID);
            PlayerPrefs.DeleteKey(KEY_PLAYER_LOGIN_PASSWD);
            _playerInfoInfo = null;
        }

        public int GetLastSeenLevelUp()
        {
            return 1;
        }

        public void SaveLastSeenLevelUp(int level)
        {
           
        }
    }
}
