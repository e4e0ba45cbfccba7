/*
 * Builds the player base slot model from balancing data once at Init, then overlays server state
 * (player level, purchased slot ids and building entities) onto those slots, and answers queries
 * by walking the slots in the order PlayerBaseModel.GetSlotsIDs returns. PlayerBaseModel is the
 * shared state: LoadStaticInfo fills it with slots, the sync methods attach building, construction
 * and unit models to those slots, and the lookup methods read them back. Init must run before the
 * guarded methods. Until then those methods log an error and return nothing, 0 or null. Within
 * SyncModelForEntities the level pass runs before the server pass, so that server-recorded unlocks
 * win.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.impl;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.entities;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    /// <summary>
    /// Business Logic for PlayerBase.
    /// </summary>
    public class PlayerBaseService : IPlayerBaseService
    {
        /// <summary>
        /// Set only after LoadStaticInfo has finished; checked by Init, UnlockSlot,
        /// GetBuildingCount, GetSlotByID, SyncModelForEntities, SyncSlotModelFromServer and
        /// RemoveBuildingFromSlot.
        /// </summary>
        bool initialized;

        public PlayerBaseService()
        {
        }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public PlayerBaseModel PlayerBaseModel { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        /// <summary>
        /// A second call logs an error and returns before LoadStaticInfo, so the slots are never
        /// added to PlayerBaseModel twice.
        /// </summary>
        public void Init()
        {
            if(initialized)
            {
                GGLog.LogError("PlayerBaseService already initialized", LogMessageType.Balancing);
                return;
            }

            LoadStaticInfo();

            initialized = true;
        }

        /// <summary>
        /// Creates one PlayerBaseSlotModel for each balancing slot entry returned for the fixed id
        /// mask and adds it to PlayerBaseModel, giving each slot its starting flags before any
        /// server data is applied.
        /// </summary>
        private void LoadStaticInfo()
        {
            List<IPlayerbaseslotItemNodeVO> playerbaseSlotsList = BalancingModel.GetItemsByIdMask<IPlayerbaseslotItemNodeVO>(100000020);
            for (int i = 0; i < playerbaseSlotsList.Count; i++)
            {
                IPlayerbaseslotItemNodeVO playerbaseSlot = playerbaseSlotsList[i];

                PlayerBaseSlotModel slotModel = new PlayerBaseSlotModel();
                slotModel.SlotID = playerbaseSlot.Id;

                // The balancing entry stores the slot type as a string; it is converted to the
                // SlotType enum here, the same way SyncSlotModelFromServer converts a building's
                // slot type.
                slotModel.Type = BalancingNamesConverter.GetSlotTypeForString(playerbaseSlot.Type);

                //determine required player level to unlock this slot
                if (playerbaseSlot.RequiredPlayerLevelId > 0)
                {
                    // RequiredPlayerLevelId is the id of a player level balancing entry, not a
                    // level number; its Level field is what gets stored. When the id is 0,
                    // RequiredLevelToUnlock keeps its default.
                    IPlayerlevelItemNodeVO requiredLevel = BalancingModel.GetItemVO<IPlayerlevelItemNodeVO>(playerbaseSlot.RequiredPlayerLevelId);
                    slotModel.RequiredLevelToUnlock = requiredLevel.Level;
                }

                //check if this slot is special (e.g. special ship storage), and if it can be unlocked normally
                if (playerbaseSlot.IsLocked)
                {
                    //slot is locked by definition
                    slotModel.Unlocked = false;
                    // A locked slot cannot be unlocked through the level rules here. Only
                    // UnlockSlot, the server's unlocked id list or a building synced into it set
                    // Unlocked later.
                    slotModel.CanUnlock = false;
                    slotModel.UserHasRequiredLevel = false;
                }
                else
                {
                    //slot can be unlocked normally (i.e playerbase buildings slot)
                    slotModel.CanUnlock = true;

                    //if slot has no level requirement and no costs, it's unlocked from the start
                    if (playerbaseSlot.RequiredPlayerLevelId == 0 && playerbaseSlot.Costs.Count == 0)
                    {
                        // Example: a slot with RequiredPlayerLevelId 0 and an empty Costs list
                        // starts unlocked. The same slot with one cost entry starts locked until
                        // it is bought.
                        slotModel.Unlocked = true;
                        slotModel.UserHasRequiredLevel = true;
                    }
                    else
                    {
                        // Locked because it needs a level, costs, or both. SyncModelForEntities
                        // re-evaluates this once the player's level is known.
                        slotModel.Unlocked = false;
                        slotModel.UserHasRequiredLevel = false;
                    }
                }

                PlayerBaseModel.AddSlot(slotModel);
            }
        }

        /// <summary>
        /// Marks the model slot unlocked and also records the id on the entity, so a later
        /// SyncModelForEntities keeps the slot unlocked. An unknown id leaves the model untouched,
        /// but the id is still added to the entity.
        /// </summary>
        public void UnlockSlot(PlayerBaseEntity playerBase, int slotId)
        {
            if(!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return;
            }

            PlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slotId) as PlayerBaseSlotModel;
            if (slot != null)
            {
                slot.Unlocked = true;
            }

            // The Contains check keeps UnlockedSlotIds free of duplicates when the same slot is
            // unlocked twice.
            if (!playerBase.UnlockedSlotIds.Contains(slotId))
                playerBase.UnlockedSlotIds.Add(slotId);
        }

        /// <summary>
        /// Counts the slots whose attached building has the given BuildingId. It returns 0 when
        /// there is no match and also when the service is not initialized.
        /// </summary>
        public int GetBuildingCount(int buildingId)
        {
            if (!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return 0;
            }

            int count = 0;
            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                int slotId = slots[i];
                IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slotId);
                if (slot.Building != null && slot.Building.BuildingId == buildingId)
                    count++;
            }
            return count;
        }

        public IPlayerBaseSlotModel GetSlotByID(int slotId)
        {
            if (!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return null;
            }

            // Passes through whatever PlayerBaseModel.GetSlot returns for the id.
            return PlayerBaseModel.GetSlot(slotId);
        }

        /// <summary>
        /// update player base data and slots
        /// </summary>
        public void SyncModelForEntities(PlayerEntity player, PlayerBaseEntity playerBase)
        {
            if (!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return;
            }


            // The level pass runs first. For each slot whose required level the player has
            // reached, it sets UserHasRequiredLevel and sets Unlocked only when the slot has no
            // costs. This can overwrite Unlocked with false, which the server pass below then
            // corrects for bought slots.
            if (player != null)
            {
                int currentPlayerLevel = player.GetCurrentLevel();

                //Update unlocked slots
                List<IPlayerbaseslotItemNodeVO> playerbaseSlotsList = BalancingModel.GetItemsByIdMask<IPlayerbaseslotItemNodeVO>(100000020);
                for (int i = 0; i < playerbaseSlotsList.Count; i++)
                {
                    IPlayerbaseslotItemNodeVO playerbaseSlot = playerbaseSlotsList[i];
                    // Slots without a level requirement, and slots whose level is not yet reached,
                    // keep the flags they already had.
                    if(playerbaseSlot.RequiredPlayerLevelId > 0)
                    {
                        IPlayerlevelItemNodeVO requiredLevel = BalancingModel.GetItemVO<IPlayerlevelItemNodeVO>(playerbaseSlot.RequiredPlayerLevelId);
                        // Example: at current level 5, a slot whose required level entry has Level
                        // 5 passes. If its Costs list is empty it becomes unlocked; otherwise it
                        // stays locked but marked as affordable by level.
                        if(currentPlayerLevel >= requiredLevel.Level)
                        {
                            PlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(playerbaseSlot.Id) as PlayerBaseSlotModel;
                            if(slot != null)
                            {
                                slot.Unlocked = playerbaseSlot.Costs.Count == 0;
                                slot.UserHasRequiredLevel = true;
                            }
                        }
                    }
                }
            }

            // The server pass comes after the level pass so that ids the server reports as
            // unlocked end up Unlocked even when the cost check above set them to false.
            if (playerBase != null)
            {
                for (int i = 0; i < playerBase.UnlockedSlotIds.Count; i++)
                {
                    int slotId = playerBase.UnlockedSlotIds[i];
                    PlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slotId) as PlayerBaseSlotModel;
                    if (slot != null)
                    {
                        slot.Unlocked = true;
                    }
                    else
                    {
                        // An id with no matching slot is only logged; the loop goes on with the
                        // remaining ids.
                        GGLog.LogWarning("Invalid slot id: " + slotId, LogMessageType.ServerSync);
                    }
                }

                // Each server building is rebuilt into its slot. SyncSlotModelFromServer also
                // marks that slot unlocked.
                for (int i = 0; i < playerBase.Buildings.Count; i++)
                {
                    BuildingEntity building = playerBase.Buildings[i];
                    SyncSlotModelFromServer(building);
                }
            }
        }

        /// <summary>
        /// Syncs model data from the server unit entity into the model entry attached to it (PlayerbaseBuildingModel) 
        /// </summary>
        public void SyncUnitModelFromServer(UnitEntity unitEntity)
        {
            // The key pairs the entity token with its parent token. GetUnitModel compares it
            // against each unit model's EntityKey with Equals.
            ServerEntityKey uniqueId = new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken);

            IPlayerBaseUnitModel modelEntry = GetUnitModel(uniqueId);

            // Get the balancing data for that unit
            IUnitlevelItemNodeVO vo = (IUnitlevelItemNodeVO)StaticDataService.GetItemVo(unitEntity.BalancingLevelID);
            // Only AssetName is refreshed; the balancing entry comes from StaticDataService and is
            // cast to a unit level entry.
            modelEntry.AssetName = vo.AssetName;
        }

        /// <summary>
        /// Syncs model data from the server building entity into the model entry attached to it (PlayerbaseSlotModel) 
        /// </summary>
        public void SyncSlotModelFromServer(BuildingEntity entity)
        {
            if (!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return;
            }

            // A fresh building model is built on every call and replaces the slot's previous one,
            // so construction and unit data are always rebuilt from the current entity.
            PlayerBaseBuildingModel modelEntry = new PlayerBaseBuildingModel();
            modelEntry.BuildingEntity = entity;
            modelEntry.ModelUniqueId = new ServerEntityKey(entity.GameEntityToken, entity.ParentEntityToken);

            // Get the balancing data for that building level
            IBuildinglevelItemNodeVO vo = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(modelEntry.BalancingId);
            modelEntry.PrefabName = vo.AssetName;

            // Get the balancing data for that building
            IBuildingItemNodeVO buildingVo = BalancingModel.GetItemVO<IBuildingItemNodeVO>(vo.BuildingId);
            modelEntry.Name = LocalizeUtil.GetBuildingNameTextId(buildingVo.Name);
            modelEntry.Type = BalancingNamesConverter.GetBuildingTypeForString(buildingVo.Type);
            modelEntry.SlotType = BalancingNamesConverter.GetSlotTypeForString(buildingVo.SlotType); ;
            modelEntry.SlotId = (int)entity.SlotId;

            modelEntry.ResourceId = buildingVo.ResourceId;
            // Storage and producer are decided by the building's slot type, not by its building
            // type.
            modelEntry.IsResourceStorage = modelEntry.SlotType == SlotType.ResourceStorage;
            modelEntry.IsResourceProducer = modelEntry.SlotType == SlotType.ResourceProduction;

            //lookup limit property id
            if(modelEntry.IsResourceProducer || modelEntry.IsResourceStorage)
            {
                // Scans the categories of the fixed inventory for the entry whose ItemId equals
                // the building's ResourceId. The first match wins, and no match leaves
                // ResourceLimitPropertyId at its default.
                IInventoryVO inventoryVO = BalancingModel.GetInventoryVO(1301000006);
                for(int i = 0; i < inventoryVO.Categories.Count; i++)
                {
                    if(inventoryVO.Categories[i].ItemId == modelEntry.ResourceId)
                    {
                        modelEntry.ResourceLimitPropertyId = inventoryVO.Categories[i].MaxLimitFromPropertyID;
                        break;
                    }
                }
            }

            //lookup production interval property id
            if (modelEntry.IsResourceProducer || modelEntry.IsResourceStorage)
            {
                // The resource id is looked up as a property entry. A null result leaves
                // ResourceIntervalPropertyId unset.
                IPropertyItemNodeVO resourceVO = BalancingModel.GetItemVO<IPropertyItemNodeVO>(modelEntry.ResourceId);
                if(resourceVO != null)
                {
                    modelEntry.ResourceIntervalPropertyId = resourceVO.IntervalPropertyID;
                }
            }

            //Construction
            if (entity.ConstructionState != PlayerBaseConstructionState.None)
            {

                IBuildinglevelItemNodeVO buildingLevelVo;
                // Upgrading reads the next level's entry, because the build time belongs to the
                // target level. NewBuilding and any other non-None state read the current
                // BuildingLevelId.
                switch (entity.ConstructionState)
                {
                    case PlayerBaseConstructionState.NewBuilding:
                        buildingLevelVo = StaticDataService.GetBuildingLevel(entity.BuildingLevelId);
                        break;
                    case PlayerBaseConstructionState.Upgrading:
                        buildingLevelVo = StaticDataService.GetNextBuildingLevel(entity.BuildingLevelId);
                        break;
                    default:
                        buildingLevelVo = StaticDataService.GetBuildingLevel(entity.BuildingLevelId);
                        break;
                }

                // BuildingTime comes from balancing, while the finishing time and state are copied
                // from the server entity.
                PlayerBaseConstructionModel constructionModel = new PlayerBaseConstructionModel()
                {
                    BuildingTime = buildingLevelVo.BuildingTime,
                    FinishingTimeInFuture = entity.FinishingTimeInFuture,
                    State = entity.ConstructionState
                };
                modelEntry.construction = constructionModel;
            }

            //Unit
            if (entity.Unit != null)
            {
                int unitID = entity.Unit.BalancingLevelID;
                // The unit's balancing level id is resolved and cast to a unit level entry. The
                // unit model keeps its asset name, its unit id and the server entity itself.
                IUnitlevelItemNodeVO unitNodeVO = (IUnitlevelItemNodeVO)BalancingModel.GetItemVO(unitID);

                string assetName = unitNodeVO.AssetName;
                PlayerBaseUnitModel unitModel = new PlayerBaseUnitModel()
                {
                    AssetName = assetName,
                    UnitId = unitNodeVO.UnitId,
                    UnitEntity = entity.Unit
                };
                modelEntry.UnitModel = unitModel;
            }

            // An occupied slot is forced to Unlocked whatever its earlier flags. If no slot has
            // this id, the built model is simply dropped.
            PlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(entity.SlotId) as PlayerBaseSlotModel;
            if (slot != null)
            {
                slot.building = modelEntry;
                slot.Unlocked = true;
            }
        }

        /// <summary>
        /// Linear scan over all slots that returns the first building whose ModelUniqueId equals
        /// the key with ==, or null when none matches.
        /// </summary>
        public IPlayerBaseBuildingModel GetBuildingModel(ServerEntityKey modelUniqueId)
        {
            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                IPlayerBaseSlotModel playerbaseslotItemNodeVO = PlayerBaseModel.GetSlot(slots[i]);
                if (playerbaseslotItemNodeVO != null && playerbaseslotItemNodeVO.Building != null)
                {
                    if (playerbaseslotItemNodeVO.Building.ModelUniqueId == modelUniqueId)
                        return playerbaseslotItemNodeVO.Building;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null both when the building is not found and when it has no unit attached.
        /// </summary>
        public IPlayerBaseUnitModel GetUnitModelFromBuilding(ServerEntityKey buildingModelUniqueId)
        {
            IPlayerBaseBuildingModel building = GetBuildingModel(buildingModelUniqueId);

            IPlayerBaseUnitModel unit = null;
            if (building != null)
                unit = building.UnitModel;

            return unit;
        }

        /// <summary>
        /// Linear scan over occupied slots whose building carries a unit. It matches the unit
        /// model's EntityKey with Equals and returns the first hit, or null.
        /// </summary>
        public IPlayerBaseUnitModel GetUnitModel(ServerEntityKey unitModelUniqueId)
        {
            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                IPlayerBaseSlotModel playerbaseslotItemNodeVO = PlayerBaseModel.GetSlot(slots[i]);
                if (playerbaseslotItemNodeVO != null && playerbaseslotItemNodeVO.Building != null && playerbaseslotItemNodeVO.Building.UnitModel != null)
                {
                    IPlayerBaseUnitModel unitModel = playerbaseslotItemNodeVO.Building.UnitModel;
                    ServerEntityKey itemToken = unitModel.EntityKey;
                    if (unitModelUniqueId.Equals(itemToken))
                    {
                        return unitModel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first slot, in slot id order, whose building has a construction model.
        /// SyncSlotModelFromServer creates one only for a state other than None. Any further slots
        /// under construction are not reported.
        /// </summary>
        public IPlayerBaseSlotModel GetSlotUnderConstruction()
        {
            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                int slotID = slots[i];
                IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slotID);
                if (slot.Building != null && slot.Building.Construction != null)
                {
                    return slot;
                }
            }
            return null;
        }

        /// <summary>
        /// Return all units attached to player base buildings
        /// </summary>
        public List<IPlayerBaseUnitModel> GetUnitModels()
        {
            // A new list is built on every call, in slot id order. Buildings without a unit are
            // skipped.
            List<IPlayerBaseUnitModel> resultList = new List<IPlayerBaseUnitModel>();

            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                IPlayerBaseSlotModel playerbaseslotItemNodeVO = PlayerBaseModel.GetSlot(slots[i]);
                if (playerbaseslotItemNodeVO != null && playerbaseslotItemNodeVO.Building != null && playerbaseslotItemNodeVO.Building.UnitModel != null)
                {
                    resultList.Add(playerbaseslotItemNodeVO.Building.UnitModel);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Return all buidlings of base
        /// </summary>
        public List<IPlayerBaseBuildingModel> GetBuildingModels()
        {
            // A new list on every call, in slot id order, holding only the slots that carry a
            // building.
            List<IPlayerBaseBuildingModel> resultList = new List<IPlayerBaseBuildingModel>();

            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slots[i]);
                if (slot != null && slot.Building != null)
                {
                    resultList.Add(slot.Building);
                }
            }
            return resultList;
        }


        /// <summary>
        /// Get unlocked slots that are currently not occupied by a building
        /// </summary>
        public List<IPlayerBaseSlotModel> GetSlotsAvailable()
        {
            // Selection is by the Building field alone, so each slot with no building attached is
            // returned, in slot id order.
            List<IPlayerBaseSlotModel> resultList = new List<IPlayerBaseSlotModel>();

            List<int> slots = PlayerBaseModel.GetSlotsIDs();
            for (int i = 0; i < slots.Count; i++)
            {
                IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slots[i]);
                if(slot != null && slot.Building == null)
                {
                    resultList.Add(slot);
                }
            }
            return resultList;
        }

        public IPlayerBaseBuildingModel GetBuildingFromUnit(ServerEntityKey unitUniqueId)
        {
            // Searches the building list for the one whose unit's EntityKey equals the key with
            // ==, returning null when none matches.
            List<IPlayerBaseBuildingModel> buildings = GetBuildingModels();
            for (int i = 0; i < buildings.Count; i++)
            {
                IPlayerBaseBuildingModel building = buildings[i];
                IPlayerBaseUnitModel unit = building.UnitModel;

                if (unit != null && unit.EntityKey == unitUniqueId)
                {
                    return building;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns if the unit has reached the level cap
        /// </summary>
        public bool HasReachedLevelCap(UnitEntity unit)
        {
            // The key is built the same way as in SyncUnitModelFromServer, so it can match the
            // unit model stored on a building.
            ServerEntityKey unitId = new ServerEntityKey(unit.GameEntityToken, unit.ParentEntityToken);

            int xp = unit.GetIntValue(101003002);
            // The unit's current level entry is found from its element id and the value read into
            // xp. If no entry matches, the answer is false.
            IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevelByXp(unit.GameEntityToken.ElementId, xp);
            if (unitLevel == null)
                return false;

            IPlayerBaseBuildingModel buildingModel = GetBuildingFromUnit(unitId);
            if (buildingModel == null)
                return false;

            // While the unit's building is being upgraded, the cap is never reported as reached.
            if (buildingModel.Construction != null && buildingModel.Construction.State == PlayerBaseConstructionState.Upgrading)
                return false;

            // The building model's BalancingId is used as the building level id to find which unit
            // level this building level unlocks.
            IBuildinglevelItemNodeVO buildingLevelVO = StaticDataService.GetBuildingLevel(buildingModel.BalancingId);
            if (buildingLevelVO == null)
                return false;

            IUnitlevelItemNodeVO unlockedUnitLevel = (IUnitlevelItemNodeVO)StaticDataService.GetItemVo(buildingLevelVO.UnlockUnitLevelId);
            if (unlockedUnitLevel == null)
                return false;

            // Example: if the unit's xp maps to unit level 3 and the building level unlocks unit
            // level 3, the result is true. At unit level 2 it is false. Any missing lookup above
            // also yields false.
            return unitLevel.Level >= unlockedUnitLevel.Level;
        }

        /// <summary>
        /// Detaches the building model from the slot but leaves Unlocked as it was, so the slot
        /// shows up again in GetSlotsAvailable. The server entity's building list is not changed
        /// here.
        /// </summary>
        public void RemoveBuildingFromSlot(int slotId)
        {
            if (!initialized)
            {
                GGLog.LogError("PlayerBaseService not initialized", LogMessageType.Balancing);
                return;
            }

            PlayerBaseSlotModel slotModel = PlayerBaseModel.GetSlot(slotId) as PlayerBaseSlotModel;
            if (slotModel != null)
            {
                slotModel.building = null;
            }

        }
    }
}
