/*
 * Declares the battle rules service that gameplay controllers depend on. It covers starting a
 * fresh, replayed or continued battle and moving and spawning units. It also builds enemy
 * reactions to a move, caches and commits logged actions, and reports state and stars.
 * NoUsableUnitLeftCondition reads BattleModel and IsSpawnLimitReached from it to decide whether
 * the player is out of usable units.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.battle.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Runs the rules of the battle: starting it, moving, spawning, resolving enemy fire and
    /// telling whether it is won or lost.
    /// </summary>
    public interface IBattleService
    {
        /// <summary>
        /// Can be null; NoUsableUnitLeftCondition checks for that before reading the player's units
        /// and answers false.
        /// </summary>
        BattleModel BattleModel { get; set; }
        bool IsPvpBattle { get; }
        bool IsReplayBattle { get; }

        void StartBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, int allowedUnitAmount, long supportToolPoints);
        void StartReplayBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, int allowedUnitAmount, int supportToolPoint, List<IUnitModel> units);
        void ContinueBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, List<IUnitModel> savedUnits, List<IBattleEntity> savedEntities, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints);
        BattleState GetBattleState();
        void PlayerRetreated();
        int GetNumberOfStarsCollected();
        MoveUnitVO MoveUnit(UnitModel unit, List<GridIndex> path);
        List<IUnitModel> GetPlayerUnits();
        IUnitModel GetUnitById(ServerEntityKey id);
        bool CanSpawnUnit(ServerEntityKey unitId);
        IUnitModel SpawnUnit(ServerEntityKey unitId, GridIndex spawnPoint);
        /// <summary>
        /// The optional list defaults to null and both flags to false; currentTileOfUnit is always
        /// assigned, as any out parameter must be.
        /// </summary>
        Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> CreateEnemyReactionDictionary(UnitModel unit, List<GridIndex> path, out GridIndex currentTileOfUnit, List<WeaponShadowingVO> enemiesOnPath = null, bool ignoreHealth = false, bool ignoreHiddenTowers = false);
        void LogBattleAction(List<IBattleEntity> involvedEntities, List<LogicActionModel> actions);
        void ClearLastCachedBattleAction();
        List<LogicActionModel> GetLastBattleActions();
        List<IBattleEntity> Commit();
        void UpdateEntities(List<LogicActionModel> actions);
        int GetPlayerUnitsSpawnedCount();
        int GetRemainingPlayerUnitSpawnCount();
        void ResetForTesting();
        /// <summary>
        /// NoUsableUnitLeftCondition counts an unspawned living unit as usable only while this is
        /// false.
        /// </summary>
        bool IsSpawnLimitReached();
        bool GetBattleShouldResetForTeaching();
        void SetBattleShouldResetForTeaching(bool shouldReset);
    }
}
