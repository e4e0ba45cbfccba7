/*
 * SQLite row per tutorial id that records whether it has been seen.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("Tutorial")]
    public class TutorialLocalData
    {
        public TutorialLocalData()
        {
        }

        [PrimaryKey]
        public int Id { get; set; }

        public bool Seen { get; set; }
    }
}
