/*
 * Declares the service through which gameplay code reaches the running battle's map. Loading comes
 * in saga and PvP forms, fresh or from saved entities, each with a completion callback. The other
 * members look up entities by key, list objects by type, and answer range, shadowing and
 * shot-blocking questions. The conditions here count alive destructibles and uncollected
 * collectibles through it. MapObjectLookup combines GetDestructibleById or GetCollectibleById with
 * GetMap.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Holds the map of the running battle and answers questions about what is where, what can
    /// shoot what and which tiles are covered.
    /// </summary>
    public interface IMapService
    {
        void Init();
        void LoadPvpMap(int mapLayoutId, List<PvpBuildingMappingVO> bildingMappings, int allowedUnitCount, Action callback);
        void LoadPvpMap(int mapLayoutId, int allowedUnitCount, List<IBattleEntity> battleModels, Action callback);
        void LoadMap(int mapNumber, UnitType allowedUnitType, int allowedUnitAmount, Action callback);
        void LoadMap(int mapNumber, BattleLogLocalData battleLog, List<IBattleEntity> battleModels, Action callback);
        void LoadMap(MapModel map);
        /// <summary>
        /// MapObjectLookup treats a null map as nothing to find.
        /// </summary>
        MapModel GetMap();
        List<IUnitModel> GetAllUnits();
        IBattleEntity GetBattleEntityById(ServerEntityKey entityId);
        UnitModel GetUnitById(ServerEntityKey unitId);
        ITowerModel GetTowerById(ServerEntityKey towerId);
        List<IEnemyWeapon> GetEnemiesOnPathNoRangeShadowing(UnitModel unit, List<GridIndex> path);
        /// <summary>
        /// MapObjectLookup treats null as a miss and then scans the map's visual components.
        /// </summary>
        IDestructible GetDestructibleById(ServerEntityKey enemyUniqueId);
        IEnemyWeapon GetEnemyWeaponById(ServerEntityKey enemyWeaponId);
        /// <summary>
        /// Same null-as-miss use by MapObjectLookup as GetDestructibleById, before scanning rating
        /// objects.
        /// </summary>
        ICollectible GetCollectibleById(ServerEntityKey collectableId);
        bool RemoveDestructible(IDestructible destructible);
        bool IsDestructibleOnRange(IDestructible destructible, IUnitModel unit);
        bool IsDestructibleOnRangeWithParams(IDestructible destructible, IUnitModel unit, GridIndex unitPosition);
        void SelectUnit(ServerEntityKey unitId);
        IUnitModel GetCurrentlySelectedUnit();
        List<IDestructible> GetAllShotBlockersInTileRange(ServerEntityKey weaponId, UnitType targetType, IEnumerable<GridIndex> tilesInRange, bool ignoreSelectedAirUnit = false);
        bool WillBeShot(UnitModel unit, IList<GridIndex> tilesToCheck);
        List<WeaponShadowingVO> GetEnemiesOnPathWithRangeShadowing(UnitModel unit, List<GridIndex> path);
        List<WeaponShadowingVO> GetAllEnemiesOnMapWithRangeShadowing(UnitModel unit);
        bool CanUnitShootDestructible(IUnitModel unit, IDestructible destructible);
        /// <summary>
        /// Looked up by building type: DestroyBuildingCondition passes its building id here, while
        /// DestroyModelCondition uses GetAllDestructiblesOfType with a balancing id. Both callers
        /// filter by health themselves and treat null as an empty list.
        /// </summary>
        List<IDestructible> GetAllDestructiblesFromType(int balancingBaseId);
        List<IWeapon> GetWeaponsThatCanShootUnit(IUnitModel unit);
        List<IDestructible> GetAllDestructiblesOfType(int balancingId);
        /// <summary>
        /// CollectModelCondition takes the size of this list as the number still uncollected and
        /// treats null as zero.
        /// </summary>
        List<ICollectible> GetAllCollectiblesOfType(int balancingId);
        List<ICollectible> GetAllCollectiblesOnPath(UnitModel unit, List<GridIndex> actualPath);
        bool CanEnemyAttackUnit(IEnemyWeapon enemyWeapon, IUnitModel unit);
        IDestructible GetDestructibleOnTile(GridIndex tile);
        bool IsAnyUnitOnSpawnPoint(GridIndex spawnPoint);
        void AddSpawnedUnit(IUnitModel unit);
    }
}
