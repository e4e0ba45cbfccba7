/*
 * Converts integer server timestamps to local time or to a time difference, and updates an offset
 * from a given server time.
 */
namespace com.elroria.actionRTS.contexts.main.services
{
	public interface IServerTimeService
	{
		int ConvertToLocalTime(int serverTime);
		void UpdateServerTimeOffset(int serverTime);
		int ConvertToTimeDifference(int serverTimestamp);
	}
}
