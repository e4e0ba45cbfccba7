/*
 * Records which teaching ids the player has seen, one SQLite row per id with a Seen flag, and
 * answers queries over those rows through the shared SQLiteUtils connection.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class TeachingsDAO : ITeachingsDAO
    {
        #region ITeachingsDAO

        public List<int> GetSeenIds()
        {
            List<int> ret = new List<int>();
            SQLiteConnection db = SQLiteUtils.Connection();
            // Filters on Seen, so rows saved with seen set to false are left out of the result.
            TableQuery<TeachingLocalData> seenTeachings = db.Table<TeachingLocalData>().Where(t => t.Seen);

            int count = seenTeachings.Count();

            for (int i = 0; i < count; ++i)
            {
                TeachingLocalData teaching = seenTeachings.ElementAt(i);
                ret.Add(teaching.Id);
            }
            return ret;
        }

        public bool TeachingWasSeen(int id)
        {
            SQLiteConnection db = SQLiteUtils.Connection();

            TeachingLocalData teaching = db.Table<TeachingLocalData>().FirstOrDefault(t => t.Id == id);

            // An id with no row counts as not seen, the same as a row whose flag is false.
            return teaching != null && teaching.Seen;
        }

        public void SaveTeachingWasSeen(int id, bool seen)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // A fresh object is written with InsertOrReplace, so saving an id twice keeps the last
            // flag rather than adding a row.
            TeachingLocalData data = new TeachingLocalData
            {
                Id = id,
                Seen = seen
            };
            db.InsertOrReplace(data);
            SQLiteUtils.Commit();
        }

        public void RemoveAll()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.DeleteAll<TeachingLocalData>();
            SQLiteUtils.Commit();
        }
        #endregion TeachingsDAO
    }
}
