/*
 * Keeps a local SQLite record of unlocked achievements and a Synced flag for each, for syncing
 * with Google Play. SaveAchievement writes a row per id, GetUnsyncedAchievements lists ids whose
 * flag is still false, and SetAchievementAsSynced sets it for one id. Callers therefore save an id
 * first, later read the unsynced ids, and then mark each one synced. Every method takes the shared
 * connection from SQLiteUtils.Connection, and DeleteAchievement removes an id altogether.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using com.elroria.ggLog;
using SQLite4Unity3d;
using System.Collections.Generic;

namespace com.elroria.actionRTS.dao.impl
{
    public class GooglePlayAchievementsDAO : IAchievementsDAO
    {
        #region IAchievementsDAO

        /// <summary>
        /// Returns every stored id whatever its Synced flag; an empty table gives an empty list.
        /// </summary>
        public List<string> GetUnlockedAchievements()
        {
            List<string> ret = new List<string>();
            SQLiteConnection db = SQLiteUtils.Connection();
            TableQuery<AchievementsLocalData> allAchievements = db.Table<AchievementsLocalData>();

            int achievementsCount = allAchievements.Count();

            for (int i = 0; i < achievementsCount; ++i)
            {
                AchievementsLocalData achievement = allAchievements.ElementAt(i);
                ret.Add(achievement.Id);
            }
            return ret;
        }

        public void SetAchievementAsSynced(string lockedAchievementId)
        {
            GGLog.Log("AA: GooglePlayAchievementsDOA.SetAchievementAsSynced()", LogMessageType.GoogleGameService);
            SQLiteConnection db = SQLiteUtils.Connection();
            // The raw SQL names the table directly, so it has to stay the table that
            // AchievementsLocalData maps to, or the flag will not reach the rows the other queries
            // read.
            string query = "UPDATE GooglePlayAchievements SET Synced = 1 WHERE Id = ?";
            db.Execute(query, lockedAchievementId);
        }

        public List<string> GetUnsyncedAchievements()
        {
            List<string> ret = new List<string>();
            SQLiteConnection db = SQLiteUtils.Connection();
            TableQuery<AchievementsLocalData> unSyncedAchievements = db.Table<AchievementsLocalData>().Where(t => t.Synced == false);
            for (int i = 0; i < unSyncedAchievements.Count(); ++i)
            {
                ret.Add(unSyncedAchievements.ElementAt(i).Id);
            }
            return ret;
        }

        public void SaveAchievement(string achievementId)
        {
            GGLog.Log("AA: GooglePlayAchievementsDOA.SaveAchievement()", LogMessageType.GoogleGameService);
            // Only Id is set here, and InsertOrReplace writes every other column from this fresh
            // object, so re-saving an existing id also overwrites its stored Synced value.
            AchievementsLocalData achievement = new AchievementsLocalData
            {
                Id = achievementId
            };
            SQLiteConnection db = SQLiteUtils.Connection();
            db.InsertOrReplace(achievement);
            SQLiteUtils.Commit();
        }

        public void DeleteAchievement(string achievementId)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            string query = "DELETE FROM GooglePlayAchievements WHERE Id = ?";
            db.Execute(query, achievementId);
            SQLiteUtils.Commit();
        }

        #endregion
    }
}
