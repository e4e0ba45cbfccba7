/*
 * SQLite row keyed by player id, with a password and the last seen level-up. A new instance sets
 * the last seen level-up to 1.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("PlayerInfo")]
    public class PlayerLocalData
    {
        public PlayerLocalData()
        {
            LastSeenLevelUp = 1;
        }

        [PrimaryKey]
        public int PlayerId { get; set; }

        public string Password { get; set; }

        public int LastSeenLevelUp { get; set; }
    }
}
