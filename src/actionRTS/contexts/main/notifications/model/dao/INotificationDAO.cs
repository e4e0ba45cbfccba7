/*
 * Stores local notification records grouped by an integer type; callers can list the records of
 * one type, create one, or remove all of a type.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.notifications.model.localData;

namespace com.elroria.actionRTS.contexts.main.notifications.model.dao
{
	public interface INotificationDAO
	{
		List<LocalNotificationLocalData> GetLocalNofiticationsFromType (int type);
		LocalNotificationLocalData CreateLocalNotification(int type);
		void RemoveAllNotificationsFromType (int type);
	}
}
