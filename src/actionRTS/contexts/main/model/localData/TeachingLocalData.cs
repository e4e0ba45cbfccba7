/*
 * SQLite row per teaching id that records whether it has been seen.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("Teaching")]
    public class TeachingLocalData
    {
        public TeachingLocalData()
        {
        }

        [PrimaryKey]
        public int Id { get; set; }

        public bool Seen { get; set; }
    }
}
