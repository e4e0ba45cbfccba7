/*
 * SQLite row for a unit identified by entity id, element id and type, with no primary key
 * declared. A new instance sets LastSeenLevelUpdate to 1.
 */
using System;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("UnitInfo")]
    public class UnitLocalData
    {
        public UnitLocalData()
        {
            LastSeenLevelUpdate = 1;
        }

        public int EntityId { get; set; }

        public int ElementId { get; set; }

        public int Type { get; set; }

        public int LastSeenLevelUpdate { get; set; }
    }
}
