/*
 * Grants pending prime day rewards. It reads the prime days model and creates each rewarded
 * building with its matching unit from the server data in that model. It then reports the last
 * placed slot as a finished construction, resets the service's stored values, announces a resource
 * change and opens one reward dialog per reward. Execute drives the flow, AddNewBuildingWithUnit
 * builds the entities, and GetInventoryAndBuffs pairs each view record with its entity update
 * through the buff token.
 */
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.controller.commands {
    public class GivePrimeDayRewardCommand : Command
    {
        public GivePrimeDayRewardCommand()
        {
        }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IUnitDAO UnitDAO { get; set; }

        public override void Execute()
        {
            IPrimeDaysModel primeDaysModel = PrimeDaysService.GetPrimeDaysInfo();

            int rewardCount = primeDaysModel.RewardsCount;
            // With zero rewards the command stops before any entity is created or any value is
            // reset, so the service's stored values stay as they were.
            if (rewardCount == 0)
            {
                GGLog.LogWarning("No rewards were granted, can't give out prime day rewards.", LogMessageType.GameLogic);
                return;
            }

            // One properties object is built here and shared by every reward dialog opened at the
            // end.
            PrimeDaysDialogPropertiesVO dialogProperties = new PrimeDaysDialogPropertiesVO
            {
                PrimeDaysModel = primeDaysModel
            };

            // Holds the slot of the last building that passed every check, or -1 when the model
            // had no buildings or none could be created.
            int slotId = AddNewBuildingWithUnit(primeDaysModel);

            // Give building and unit
            if (slotId != -1)
            {
                // Only one confirmation is sent, for that last slot, with first argument 0, no
                // cost and a success status; other buildings from the same reward get no
                // confirmation of their own.
                ConfirmSignal.Dispatch(
                    0,
                    new FinishBuildingConstructionConfirmVO
                    {
                        Slot = PlayerBaseService.GetSlotByID(slotId),
                        Cost = null,
                        Status = CommandStatusEnum.Success
                    }
                );
            }

            // Give core
            PrimeDaysService.ResetKeyValuesFromModel();
            // Dispatched after the reset, so any listener that reads resources sees them as they
            // stand after it.
            ResourcesChangedProxySignal.Dispatch();

            // Show dialogs
            for (int i = 0; i < rewardCount; ++i)
            {
                // Each dialog gets the loop index as its instance id, so three rewards open "0",
                // "1" and "2" as separate foreground screens.
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PrimeDayRewardDialog", i.ToString()), dialogProperties), DialogPriority.ForceForeground);
            }
        }

        /// <summary>
        /// Creates entities for each building in the model, skipping a building when no entity
        /// update matches its buff token, when creation returns null, or when no balancing entry
        /// exists for its BuildingId.
        /// </summary>
        private int AddNewBuildingWithUnit(IPrimeDaysModel model)
        {
            if (model.Buildings == null)
            {
                return -1;
            }

            int slotId = -1;

            for (int i = 0; i < model.Buildings.Count; i++)
            {
                DataIBaseBuildingViewNetwork buildingData = model.Buildings[i];

                DataEntityUpdateNetwork buildingInventoryAndBuffs = GetInventoryAndBuffs(buildingData.BuffSystemToken, model.Entities);
                if (buildingInventoryAndBuffs == null)
                {
                    continue;
                }

                BuildingEntity buildingEntity = GameEntityService.CreatePlayerBaseBuilding(buildingData, buildingInventoryAndBuffs);
                if (buildingEntity == null)
                {
                    continue;
                }

                IBuildingItemNodeVO buildingItemNodeVO = BalancingModel.GetItemVO<IBuildingItemNodeVO>(buildingEntity.BuildingId);
                if (buildingItemNodeVO == null)
                {
                    continue;
                }

                // Only the first unit whose UnitXmlId equals the building's UnlockUnitId is used;
                // the loop breaks after it whether or not that unit could be created.
                for (int j = 0; j < model.Units.Count; j++)
                {
                    DataIUnitEntityViewNetwork unitData = model.Units[j];

                    if (buildingItemNodeVO.UnlockUnitId != unitData.UnitXmlId)
                    {
                        continue;
                    }

                    DataEntityUpdateNetwork unitInventoryAndBuffs = GetInventoryAndBuffs(unitData.BuffSystemToken, model.Entities);
                    if (unitInventoryAndBuffs == null)
                    {
                        break;
                    }

                    UnitEntity unitEntity = GameEntityService.CreateUnit(unitData, unitInventoryAndBuffs);
                    if (unitEntity == null)
                    {
                        break;
                    }

                    // The unit is attached to the building and then added to the owning player's
                    // unit list by walking the parent links unit, building, player base, player;
                    // each link must have that type, or the as-cast yields null and the next
                    // access throws.
                    buildingEntity.Unit = unitEntity;

                    (((unitEntity.Parent as BuildingEntity).Parent as PlayerBaseEntity).Parent as PlayerEntity).Units.Add(unitEntity);

                    // The unit's current level is read from its balancing level id and stored as
                    // its last seen level.
                    int currentLevel = StaticDataService.GetUnitLevel(buildingEntity.Unit.BalancingLevelID).Level;

                    UnitDAO.SaveLastSeenUnitLevelUp(buildingEntity.Unit, currentLevel);

                    break;
                }

                // The slot model is synced even when no unit was attached, and slotId is
                // overwritten on every pass, so only the last building's slot is returned.
                PlayerBaseService.SyncSlotModelFromServer(buildingEntity);

                slotId = buildingEntity.SlotId;
            }

            return slotId;
        }

        /// <summary>
        /// Scans the entity updates linearly for the first whose EntityToken equals the given token
        /// and returns null when none match, which the caller treats as a reason to skip.
        /// </summary>
        private DataEntityUpdateNetwork GetInventoryAndBuffs(DataBuffEntityTokenNetwork token, List<DataEntityUpdateNetwork> entities)
        {
            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i].EntityToken.Equals(token))
                {
                    return entities[i];
                }
            }

            return null;
        }
    }
}
