/*
 * Declares the player base contract: it syncs slot, building and unit models from server entities
 * and answers lookups by slot id, building id or ServerEntityKey. Buildings and units are linked,
 * so a unit model can be found from its building's key and a building model from its unit's key.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.entities;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IPlayerBaseService {

        void Init();

        void SyncModelForEntities(PlayerEntity player, PlayerBaseEntity playerBase);
        void SyncSlotModelFromServer(BuildingEntity building);
        void SyncUnitModelFromServer(UnitEntity unitEntity);

        void UnlockSlot(PlayerBaseEntity playerBase, int slotId);

        IPlayerBaseSlotModel GetSlotByID(int slotId);
        List<IPlayerBaseSlotModel> GetSlotsAvailable();

        int GetBuildingCount(int buildingId);

        IPlayerBaseBuildingModel GetBuildingModel(ServerEntityKey modelUniqueId);
        IPlayerBaseUnitModel GetUnitModelFromBuilding(ServerEntityKey buildingModelUniqueId);
        IPlayerBaseSlotModel GetSlotUnderConstruction();
        IPlayerBaseUnitModel GetUnitModel(ServerEntityKey unitModelUniqueId);
        List<IPlayerBaseBuildingModel> GetBuildingModels();
        List<IPlayerBaseUnitModel> GetUnitModels();
        IPlayerBaseBuildingModel GetBuildingFromUnit(ServerEntityKey unitUniqueId);

        /// <summary>
        /// Takes the unit entity, not its model, to check the level cap.
        /// </summary>
        bool HasReachedLevelCap(UnitEntity unit);

        void RemoveBuildingFromSlot(int slotId);
    }
}
