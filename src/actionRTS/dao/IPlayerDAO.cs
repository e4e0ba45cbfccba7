/*
 * Local store for the player's login info and the last level-up level the player saw.
 */
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.dao
{
	public interface IPlayerDAO
	{
		PlayerLocalData GetPlayerLoginInfo();
		void SavePlayerLoginInfo(PlayerLocalData playerInfo);
		void RemovePlayerLoginInfo(PlayerLocalData playerInfoInfo);
		int GetLastSeenLevelUp();
		void SaveLastSeenLevelUp(int level);
	}
}
