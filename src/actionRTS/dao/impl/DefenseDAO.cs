/*
 * Keeps, per balancing id, how many defense storage items were last seen, in one local table.
 * Reads return 0 when nothing is stored. Writes replace the stored amount and commit, and
 * ResetLastSeenStorageItems clears every entry.
 */
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class DefenseDAO : IDefenseDAO
    {
        public DefenseDAO()
        {

        }

        public int GetLastSeenAmount()
        {
            var connection = SQLiteUtils.Connection();
            // Total of the seen amounts across all stored ids.
            return connection.Table<DefenseStorageItemLocalData>().Sum(defenseStorageItem => defenseStorageItem.SeenAmount);
        }

        public int GetLastSeenStorageItemAmount(int balancingId)
        {
            var connection = SQLiteUtils.Connection();
            var defenseStorageItem = connection.Table<DefenseStorageItemLocalData>().Where(item => item.Id == balancingId).FirstOrDefault();
            return defenseStorageItem != null ? defenseStorageItem.SeenAmount : 0;
        }

        public void ResetLastSeenStorageItems()
        {
            var connection = SQLiteUtils.Connection();
            connection.DeleteAll<DefenseStorageItemLocalData>();
            SQLiteUtils.Commit();
        }

        public void SetLastSeenStorageItemAmount(int balancingId, int amount)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            var item = new DefenseStorageItemLocalData()
            {
                Id = balancingId,
                SeenAmount = amount
            };
            // InsertOrReplace replaces a row with the same primary key, so setting an amount again
            // overwrites it rather than adding to it.
            connection.InsertOrReplace(item);
            SQLiteUtils.Commit();
        }
    }
}
