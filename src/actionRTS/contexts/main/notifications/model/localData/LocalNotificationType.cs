namespace com.elroria.actionRTS.contexts.main.notifications.model.localData
{
    /// <summary>
    /// The groups of stored local notifications; the values are the Type column of
    /// LocalNotificationLocalData.
    /// </summary>
    public enum LocalNotificationType
    {
        Others = LocalNotificationLocalData.TYPE_OTHERS,
        Retention = LocalNotificationLocalData.TYPE_RETENTION
    }
}
