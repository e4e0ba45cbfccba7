/*
 * Registry of game entities keyed by tokens: it checks, gets, creates or reuses and removes
 * entities and applies network updates. It also builds typed player, base, building, unit and
 * storage entities from network data and answers player, unit, defense building and alliance
 * queries.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.vos;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Defense;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.controller.services
{
    public interface IGameEntityService
    {
        bool HasEntity(IGameEntityToken token);
        AGameEntity GetGameEntity(IGameEntityToken token);
        /// <summary>
        /// Returns an entity in either case and sets the out flag to tell whether it was newly
        /// created.
        /// </summary>
        AGameEntity CreateOrGetGameEntity(GameEntityCreationVO entityCreation, out bool IsEntityNewlyCreated);
        void RemoveGameEntity(IGameEntityToken token);
        AGameEntity UpdateEntity(DataEntityUpdateNetwork updates);

        /// <summary>
        /// The create methods take both the typed network view and the entity update payload;
        /// CreatePlayer also takes a flag telling whether this is the own player.
        /// </summary>
        PlayerEntity CreatePlayer(DataIPlayerEntityViewNetwork playerData, DataEntityUpdateNetwork updateData, bool isOwnPlayer);
        PlayerBaseEntity CreatePlayerBase(DataIPlayerBaseEntityViewNetwork playerBaseData, DataEntityUpdateNetwork updateData);
        BuildingEntity CreatePlayerBaseBuilding(DataIBaseBuildingViewNetwork buildingData, DataEntityUpdateNetwork updateData);
        UnitEntity CreateUnit(DataIUnitEntityViewNetwork unitData, DataEntityUpdateNetwork updateData);
        PlayerStorageEntity CreatePlayerStorage(DataIItemStorageViewNetwork storageData, DataEntityUpdateNetwork updateData);

        /// <summary>
        /// The update methods take only the typed network data and return the updated entity.
        /// </summary>
        BuildingEntity UpdatePlayerBaseBuilding(DataIBaseBuildingViewNetwork buildingData);
        UnitEntity UpdateUnit(DataIUnitEntityViewNetwork unitData);

        PlayerEntity GetPlayer(int playerId);
        PlayerEntity GetOwnPlayer();

        List<UnitEntity> GetUnitsFromType(UnitType type);
        int GetUnitsToRepairAmount();
        UnitEntity GetUnitById(int unitEntityId);

        /// <summary>
        /// Defense buildings use their own network type and are created from that data alone, with
        /// no update payload.
        /// </summary>
        BuildingEntity CreatePlayerDefenseBuilding(DataDefenseBuildingNetwork buildingData);
        BuildingEntity UpdateDefenseBuilding(DataDefenseBuildingNetwork buildingData);
        AllianceEntity GetAlliance();
    }
}
