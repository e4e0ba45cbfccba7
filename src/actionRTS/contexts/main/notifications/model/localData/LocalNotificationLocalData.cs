/*
 * SQLite row for one scheduled local notification, mapped to the LocalNotification table; Type is
 * TYPE_RETENTION or TYPE_OTHERS, and Id is assigned on insert.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.notifications.model.localData
{
    [Table("LocalNotification")]
    public class LocalNotificationLocalData
    {
        public const int TYPE_RETENTION = 1;
        public const int TYPE_OTHERS = 0;

        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int Type { get; set; }
    }
}
