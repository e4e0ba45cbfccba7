using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Records the running battle on the device: every player action, the resources left and
    /// the state of the battle objects, so that an interrupted battle can be continued, a
    /// finished one sent to the server and a PvP battle replayed.
    /// </summary>
    public interface IBattleLogService
    {
        /// <summary>
        /// Opens the log of a new battle and makes it the current one.
        /// </summary>
        BattleLogLocalData StartNewBattle(BattleType type, int sagaMapLevelId, BattleDifficulty difficulty, string mapVersion, string balancingVersion,
            List<IBattleEntity> entities, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints,
            int pvpMapLayoutId, string settingName, ReplayBattleInitData initData);

        /// <summary>
        /// Makes a stored, unfinished battle the current one again (actions included).
        /// </summary>
        BattleLogLocalData LoadUnfinishedBattle(int battleId);

        /// <summary>
        /// The newest stored battle that is not finished, or null.
        /// </summary>
        BattleLogLocalData GetUnfinishedBattleID();

        BattleLogLocalData GetCurrentBattleLogLocalData();

        /// <summary>
        /// The current log, whose resource amounts cheats may change directly.
        /// </summary>
        BattleLogLocalData GetBattleModelForCheat();

        /// <summary>
        /// Finished battles still to be sent to the server, oldest first.
        /// </summary>
        List<BattleLogLocalData> GetUnsyncedBattles();

        List<IBattleEntity> GetBattleEntities(int battleId);

        /// <summary>
        /// Stores the new state of the given battle objects and the current resource amounts.
        /// </summary>
        void Commit(List<IBattleEntity> updatedEntities);

        void FinishBattle();

        void RemoveBattle(int battleId);

        /// <summary>
        /// Drops the current battle, or the newest unfinished one when none is current.
        /// </summary>
        void RemoveLastBattle();

        void LogMoveAction(long unitId, List<GridIndex> path, List<LogicActionModel> visualActions);

        /// <summary>
        /// Removes the last move and everything logged after it (a cancelled move).
        /// </summary>
        void RemoveLastMovementLog();

        void LogAttackAction(long unitId, long targetId, GridIndex targetPosition, long supportToolPointsEarned, List<LogicActionModel> visualActions);

        void LogSpawnAction(long unitId, GridIndex position, bool useHardCurrency, long cost, List<LogicActionModel> visualActions);

        void LogSupportToolAction(int supportToolId, GridIndex position, bool useHardCurrency, long cost, long pointsEarned, List<LogicActionModel> visualActions);

        void LogRetreatAction();
    }
}
