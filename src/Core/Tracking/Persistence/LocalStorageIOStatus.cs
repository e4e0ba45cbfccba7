/*
 * Outcome of local storage IO; UNKNOWN is value 0, so an unset field reads UNKNOWN.
 */
using Core.Tracking;

namespace Core.Tracking.Persistence
{
	internal enum LocalStorageIOStatus
	{
		UNKNOWN,
		OK,
		IO_ERROR
	}
}
