/*
 * SQLite row recording, per achievement id, whether it has been synced. The id is the primary key,
 * so each achievement has one row.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData {
    [Table("GooglePlayAchievements")]
    public class AchievementsLocalData {
        public AchievementsLocalData() {
        }

        [PrimaryKey]
        public string Id { get; set; }

        public bool Synced { get; set; }
    }
}
