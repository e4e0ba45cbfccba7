/*
 * Local store of achievement ids: save, delete, list unlocked ones, mark one as synced, and list
 * those not yet synced.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.dao
{
	public interface IAchievementsDAO
	{
		void SaveAchievement(string achievementId);
		void DeleteAchievement(string achievementId);
		List<string> GetUnlockedAchievements();
		void SetAchievementAsSynced(string lockedAchievementId);
		List<string> GetUnsyncedAchievements();
	}
}
