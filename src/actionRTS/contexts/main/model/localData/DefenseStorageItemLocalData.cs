/*
 * SQLite row keyed by item id that stores a seen amount for each defense storage item, one row per
 * id.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("DefenseStorageItem")]
    public class DefenseStorageItemLocalData
    {
        public DefenseStorageItemLocalData()
        {
        }

        [PrimaryKey]
        public int Id { get; set; }
        
        public int SeenAmount { get; set; }
    }
}
