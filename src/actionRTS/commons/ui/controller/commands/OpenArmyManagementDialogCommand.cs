/*
 * Opens the army management dialog. It lists each unit the player owns with its repair state and
 * costs, then one locked entry for each unit building whose unit is not among the player's unit
 * models. A lookup from unlock unit id to building is filled first, and owned units remove their
 * ids from it as they are added. Whatever remains becomes entries built from first building and
 * unit levels. Without an own player, no dialog opens.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenArmyManagementDialogCommand : Command
    {
        public OpenArmyManagementDialogCommand() : base()
        { }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            PlayerEntity owner = GameEntityService.GetOwnPlayer();

            if (owner == null)
            {
                return;
            }

            ArmyManagementDialogPropertiesVO armyManagementDialogProperties = new ArmyManagementDialogPropertiesVO();

            List<IBuildingItemNodeVO> unitBuildings = StaticDataService.GetUnitBuildings();
            // Keyed by UnlockUnitId; when two buildings unlock the same unit, the later one in the
            // list overwrites the earlier.
            Dictionary<int, IBuildingItemNodeVO> unitBuildingLookup = new Dictionary<int, IBuildingItemNodeVO>();

            for (int i = 0; i < unitBuildings.Count; i++)
            {
                IBuildingItemNodeVO buildingItemNodeVo = unitBuildings[i];
                unitBuildingLookup[buildingItemNodeVo.UnlockUnitId] = buildingItemNodeVo;
            }

            List<IPlayerBaseUnitModel> units = PlayerBaseService.GetUnitModels();

            for (int i = 0; i < units.Count; i++)
            {
                IPlayerBaseUnitModel unit = units[i];

                IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(unit.UnitLevelId);
                // Units without a level entry are left out, and because their id then stays in the
                // lookup, the unit also appears below as a locked entry.
                if (unitLevel == null)
                {
                    continue;
                }

                // Owned units count as meeting both requirements; repair cost, repair time and
                // instant finish price come from FormulaService using current and maximum health
                // and the seconds left.
                UnitRepairInfoPropertiesVO repairInfo = new UnitRepairInfoPropertiesVO()
                {
                    ModelUniqueId = unit.EntityKey,
                    UnitId = unit.UnitId,
                    UnitLevelId = unit.UnitLevelId,
                    UnitLevel = unitLevel.Level,
                    UnitName = unitLevel.Name,
                    UnitAssetName = unitLevel.AssetName,

                    HealthPoints = unit.HealthPoints,
                    MaxHealthPoints = unit.MaxHealthPoints,

                    SteelCost = FormulaService.CalculateUnitRepairCost(unit.UnitLevelId, unit.HealthPoints, unit.MaxHealthPoints),
                    RepairTime = FormulaService.CalculateRepairingUnitTime(unit.UnitLevelId, unit.HealthPoints, unit.MaxHealthPoints),

                    RepairFinishingTimeInFuture = unit.RepairFinishingTimeInFuture,
                    InstantFinishCost = FormulaService.CalculateSkipWaitingTimeCost(unit.RepairSecondsToFinish),

                    HasRequiredLevel = true,
                    HasRequiredBuilding = true,
                    IsRepairing = unit.IsRepairing,
                };

                armyManagementDialogProperties.Units.Add(repairInfo);

                // Removing the owned unit's id leaves only buildings whose unit is not among the
                // player's unit models.
                unitBuildingLookup.Remove(repairInfo.UnitId);
            }

            foreach (IBuildingItemNodeVO buildingItemNodeVo in unitBuildingLookup.Values)
            {
                if (buildingItemNodeVo == null)
                {
                    continue;
                }

                IBuildinglevelItemNodeVO firstBuildingLevel = StaticDataService.GetFirstBuildingLevel(buildingItemNodeVo.Id);
                IUnitlevelItemNodeVO firstUnitLevel = StaticDataService.GetFirstUnitLevel(buildingItemNodeVo.UnlockUnitId);

                // The player level needed is taken from the building's first level.
                int requiredLevel = StaticDataService.GetRequiredPlayerLevel(firstBuildingLevel.Id);

                // HasRequiredLevel compares the owner's level with that value, so a requirement of
                // 5 at level 4 gives false; HasRequiredBuilding is always false here, and no
                // health or cost fields are set.
                UnitRepairInfoPropertiesVO repairInfo = new UnitRepairInfoPropertiesVO()
                {
                    UnitId = buildingItemNodeVo.UnlockUnitId,
                    UnitLevelId = firstUnitLevel.Id,
                    UnitLevel = firstUnitLevel.Level,
                    UnitName = firstUnitLevel.Name,
                    UnitAssetName = firstUnitLevel.AssetName,

                    BuildingName = buildingItemNodeVo.Name,
                    UnlockLevel = requiredLevel,

                    RepairTime = firstUnitLevel.RepairTime,

                    HasRequiredLevel = owner.GetCurrentLevel() >= requiredLevel,
                    HasRequiredBuilding = false,
                };

                armyManagementDialogProperties.Units.Add(repairInfo);
            }

            // Owned units come first in the list, followed by the locked entries in dictionary
            // enumeration order.
            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("ArmyManagementDialog", "Default"), armyManagementDialogProperties), DialogPriority.ForceForeground);
        }
    }
}
