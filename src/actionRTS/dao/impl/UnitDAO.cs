/*
 * Remembers, per unit, the last level-up the player has seen, keyed by the EntityId, ElementId and
 * Type of the unit's GameEntityToken. Lookups run a raw SQL query on the UnitInfo table, and saves
 * upsert a full UnitLocalData and then commit.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.sqlite;
using com.elroria.actionRTS.utils;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.dao.impl
{
    public class UnitDAO : IUnitDAO
    {
        public int GetLastSeenLevelUp(UnitEntity unit)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            UnitLocalData unitData = GetUnitData(db, unit.GameEntityToken.EntityId, unit.GameEntityToken.ElementId, unit.GameEntityToken.Type);
            // A unit with no stored row reports 1.
            return unitData != null ? unitData.LastSeenLevelUpdate : 1;
        }

        /// <summary>
        /// Returns the first row matching all three token parts, or null when no row matches.
        /// </summary>
        private UnitLocalData GetUnitData(SQLiteConnection connection, int entityId, int elementId, int type)
        {
            List<UnitLocalData> data = connection.Query<UnitLocalData>("SELECT * FROM UnitInfo WHERE EntityId = ? AND ElementId = ? AND Type = ?", entityId, elementId, type);
            if (data != null && data.Count > 0)
            {
                return data[0];
            }
            return null;
        }

        public void SaveLastSeenUnitLevelUp(UnitEntity unit, int newLastSeenLevelUp)
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            // All four columns are written together; whether this replaces an earlier row for the
            // same unit depends on InsertOrReplace matching the table's primary key.
            UnitLocalData data = new UnitLocalData
            {
                EntityId = unit.GameEntityToken.EntityId,
                ElementId = unit.GameEntityToken.ElementId,
                Type = unit.GameEntityToken.Type,
                LastSeenLevelUpdate = newLastSeenLevelUp
            };
            db.InsertOrReplace(data);
            SQLiteUtils.Commit();
        }

        public void RemoveAllUnitsData()
        {
            SQLiteConnection db = SQLiteUtils.Connection();
            db.DeleteAll<UnitLocalData>();
            SQLiteUtils.Commit();
        }
    }
}
