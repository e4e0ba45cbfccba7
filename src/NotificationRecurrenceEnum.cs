/// <summary>
/// Repeat intervals from None (0) through Year (4).
/// </summary>
public enum NotificationRecurrenceEnum
{
	None,
	Day,
	Week,
	Month,
	Year
}
