/*
 * Stores the player's login data and last seen level-up in a SQLite table through the shared
 * SQLiteUtils connection. Reads use only the first row of the table, and writes go through
 * InsertOrReplace followed by SQLiteUtils.Commit.
 */
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class PlayerDAO : IPlayerDAO
    {
        #region IPlayerDAO

        public PlayerLocalData GetPlayerLoginInfo()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // An empty table yields a new default PlayerLocalData instead of null, so callers
            // always get an object.
            PlayerLocalData playerInfo = new PlayerLocalData();
            if (db.Table<PlayerLocalData>().Any())
            {
                playerInfo = db.Table<PlayerLocalData>().First();
            }
            return playerInfo;
        }

        public void SavePlayerLoginInfo(PlayerLocalData playerInfo)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.InsertOrReplace(playerInfo);
            SQLiteUtils.Commit();
        }

        public void RemovePlayerLoginInfo(PlayerLocalData playerInfoInfo)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.Delete(playerInfoInfo);
            SQLiteUtils.Commit();
        }

        public int GetLastSeenLevelUp()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // With no row stored, the value comes from a default-constructed PlayerLocalData.
            PlayerLocalData playerInfo = new PlayerLocalData();
            if (db.Table<PlayerLocalData>().Any())
            {
                playerInfo = db.Table<PlayerLocalData>().First();
            }
            return playerInfo.LastSeenLevelUp;
        }

        public void SaveLastSeenLevelUp(int level)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // Unlike the getters, nothing is created when the table is empty: the level is only
            // written into an existing row, so it is dropped until login info has been saved.
            PlayerLocalData playerInfo = null;
            if (db.Table<PlayerLocalData>().Any())
                playerInfo = db.Table<PlayerLocalData>().First();

            if (playerInfo != null)
            {
                playerInfo.LastSeenLevelUp = level;
                db.InsertOrReplace(playerInfo);
                SQLiteUtils.Commit();
            }
        }

        #endregion IPlayerDAO
    }
}
