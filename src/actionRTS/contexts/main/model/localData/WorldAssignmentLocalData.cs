/*
 * SQLite row describing one server assignment: name, instance, address, port, and zone id and
 * name. Id has AutoIncrement, so the database numbers each inserted row.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("WorldAssignment")]
    public class WorldAssignmentLocalData
    {
        public WorldAssignmentLocalData()
        {
        }

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string ServerName { get; set; }

        public int ServerInstance { get; set; }

        public string ServerAddress { get; set; }

        public int ServerZoneId { get; set; }

        public string ServerZone { get; set; }

        public int ServerPort { get; set; }
    }
}
