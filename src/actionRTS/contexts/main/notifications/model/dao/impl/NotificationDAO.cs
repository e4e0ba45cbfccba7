/*
 * Stores local notification records in SQLite through the shared connection. It lists the rows of
 * one type, deletes all rows of a type, and inserts a new row of a type.
 */
using System.Linq;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;
using com.elroria.actionRTS.sqlite;

namespace com.elroria.actionRTS.contexts.main.notifications.model.dao.impl
{
    public class NotificationDAO : INotificationDAO
    {
        public List<LocalNotificationLocalData> GetLocalNofiticationsFromType(int type)
        {
            var connection = SQLiteUtils.Connection();

            return connection.Table<LocalNotificationLocalData>().Where( ln => ln.Type == type ).ToList();
        }

        public void RemoveAllNotificationsFromType(int type)
        {
            var connection = SQLiteUtils.Connection();

            string query = "DELETE FROM LocalNotification WHERE Type = ?";

            // The type is passed as a bound parameter for the ? placeholder, and the change is
            // then committed.
            connection.Execute(query, type);
            SQLiteUtils.Commit();
        }

        public LocalNotificationLocalData CreateLocalNotification(int type)
        {
            var connection = SQLiteUtils.Connection();

            LocalNotificationLocalData localData = new LocalNotificationLocalData{ Type = type };

            // Insert fills in the auto-increment Id on the object, which callers use as the
            // notification Id.
            connection.Insert(localData);

            return localData;
        }
    }
}
