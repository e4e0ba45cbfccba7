/*
 * Tracks which tutorial chapter ids have been seen, one SQLite row per id with a Seen flag. Reads
 * go through table queries on the shared connection, and writes go through InsertOrReplace
 * followed by SQLiteUtils.Commit.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class TutorialDAO : ITutorialDAO
    {
        public List<int> GetSeenChapters()
        {
            List<int> ret = new List<int>();
            SQLiteConnection db = SQLiteUtils.Connection();
            TableQuery<TutorialLocalData> seenChapters = db.Table<TutorialLocalData>().Where(t => t.Seen);

            int count = seenChapters.Count();

            for (int i = 0; i < count; ++i)
            {
                TutorialLocalData chapter = seenChapters.ElementAt(i);
                ret.Add(chapter.Id);
            }
            return ret;
        }
    
        public bool ChapterWasSeen(int id)
        {
            SQLiteConnection db = SQLiteUtils.Connection();

            // Reads all rows matching the id into a list and uses the first; no match returns
            // false.
            List<TutorialLocalData> chapter = db.Table<TutorialLocalData>().Where(t => t.Id == id).ToList();

            if (chapter != null && chapter.Count > 0)
            {
                return chapter[0].Seen;
            }
            return false;
        }

        public void SaveChapterWasSeen(int id, bool seen)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // Passing seen as false keeps a row for the id but marks it unseen, so the id drops
            // out of GetSeenChapters.
            TutorialLocalData data = new TutorialLocalData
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
            db.DeleteAll<TutorialLocalData>();
            SQLiteUtils.Commit();
        }
    }
}
