/*
 * SQLite row per saga map level id, storing separate star counts for normal and hard.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("SagaMap")]
    public class SagaMapLocalData
    {
        public SagaMapLocalData()
        {
        }

        [PrimaryKey]
        public int LevelId { get; set; }

        public int StarsNormal { get; set; }

        public int StarsHard { get; set; }
    }
}
