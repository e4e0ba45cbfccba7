/*
 * Stores a single world assignment record in SQLite: reads take the first row, saves upsert and
 * commit, and removal clears the whole table.
 */
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class WorldAssignmentDAO : IWorldAssignmentDAO
    {
        public WorldAssignmentLocalData GetWorldAssignment()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // Stays null when no row exists, so callers must handle a null result.
            WorldAssignmentLocalData data = null;
            if (db.Table<WorldAssignmentLocalData>().Any())
            {
                data = db.Table<WorldAssignmentLocalData>().First();
            }
            return data;
        }

        public void SaveWorldAssignment(WorldAssignmentLocalData data)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.InsertOrReplace(data);
            SQLiteUtils.Commit();
        }

        public void RemoveWorldAssignment()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // Deletes every row, not just one, since reads only ever look at the first row.
            db.DeleteAll<WorldAssignmentLocalData>();
            SQLiteUtils.Commit();
        }

    }
}
