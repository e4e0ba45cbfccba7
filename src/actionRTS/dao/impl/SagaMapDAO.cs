/*
 * Persists saga map level entries in SQLite: each save upserts one SagaMapLocalData, reads return
 * all rows as a list, and RemoveAllSagaMapInfo clears the table.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.sqlite;
using SQLite4Unity3d;
using com.elroria.actionRTS.utils;

namespace com.elroria.actionRTS.dao.impl
{
    public class SagaMapDAO : ISagaMapDAO
    {
        #region ISagaMapDAO

        public List<SagaMapLocalData> GetSavedSagaMapLevels()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // Starts as an empty list, so an empty table returns an empty list and never null.
            List<SagaMapLocalData> sagaMapInfos = new List<SagaMapLocalData>();
            if (db.Table<SagaMapLocalData>().Any())
                sagaMapInfos = db.Table<SagaMapLocalData>().ToList();
            return sagaMapInfos;
        }

        public void SaveSagaMapLevel(SagaMapLocalData sagaMapInfo)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // InsertOrReplace replaces any stored row with the same primary key rather than adding
            // a second one.
            db.InsertOrReplace(sagaMapInfo);
            SQLiteUtils.Commit();
        }

        public void RemoveAllSagaMapInfo()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.DeleteAll<SagaMapLocalData>();
            SQLiteUtils.Commit();
        }

        #endregion
    }
}
