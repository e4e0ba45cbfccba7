/*
 * Local battle log storage. A battle is created with its full setup (type, level, difficulty, map
 * and balancing versions, entities, resources, allowed units, layout, setting and replay init
 * data) or continued by id. It then takes action logs and entity and resource updates, plus a
 * finish call. Battles can be read singly, all at once with or without actions, as the last
 * unfinished one, or as the unsynced ones, and removed singly or all together.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.dao
{
	public interface IBattleLogDAO
	{
		BattleLogLocalData CreateNewBattle(BattleType type, int sagaMapLevelId, BattleDifficulty difficulty, string mapVersion, string balancingVersion, List<IBattleEntity> entities,
										  long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints, int pvpMapLayout, string settingName, ReplayBattleInitData initData);

		BattleLogLocalData ContinueBattle(int battleId);

		BattleLogLocalData GetBattle(int battleId);

		List<BattleLogLocalData> GetAllBattles(bool withActions);

		/// <summary>
		/// withActions defaults to false here, while GetAllBattles makes the caller choose.
		/// </summary>
		BattleLogLocalData GetLastUnfinishedBattle(bool withActions = false);

		List<BattleLogLocalData> GetUnsyncedBattles();

		List<IBattleEntity> GetAllBattleEntities(int battleId);

		void AddBattleActionLog(BattleActionLogLocalData actionLog, int battleId);

		void UpdateEntities(List<IBattleEntity> updatedEntities, int battleId);

		/// <summary>
		/// The battle id comes third, between hard currency and support tool points, unlike the
		/// other update methods where it comes last.
		/// </summary>
		void UpdateResources(long fuel, long hardCurrency, int battleId, long supportToolPoints);

		void FinishBattle(int battleID);

		void RemoveBattle(int battleID);

		void RemoveAllBattleInfo();
		
        /// <summary>
        /// Returns an action log of the same type that RemoveActionSince takes, which works from an
        /// action rather than a battle id.
        /// </summary>
        BattleActionLogLocalData GetLastMoveAction(int battleID);

        void RemoveActionSince(BattleActionLogLocalData lastMove);

		void SetCurrentBattleShouldResetIfRestart();
	}
}
