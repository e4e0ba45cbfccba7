/*
 * Gathers running timed processes into ProcessVO lists: building construction, upgrade or
 * deconstruction, unit repairs, and one defense item upgrade. Each Check method appends to the
 * list it is given. GetAllProcesses runs all three into one list, while the two narrower getters
 * each use a single source, so defense upgrades appear only in the full list. Every list is sorted
 * by RemainingTime, shortest first.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.localization.utils;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class ProcessesService : IProcessesService
    {
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        public List<ProcessVO> GetAllProcesses()
        {
            var processes = new List<ProcessVO>();

            CheckBuildings(processes);
            CheckUnits(processes);
            CheckDefenseItems(processes);

            // The comparator rounds the difference to an int. For example, 12.3 against 5.0 gives
            // 7, so b comes first. Differences under 0.5 s round to 0 and count as equal, and
            // List.Sort does not keep the order of equal items.
            processes.Sort(delegate(ProcessVO a, ProcessVO b)
                {
                    return UnityEngine.Mathf.RoundToInt(a.RemainingTime - b.RemainingTime);
                });

            return processes;
        }
        public List<ProcessVO> GetBuildingProcesses()
        {
            var processes = new List<ProcessVO>();

            CheckBuildings(processes);

            processes.Sort(delegate(ProcessVO a, ProcessVO b)
                {
                    return UnityEngine.Mathf.RoundToInt(a.RemainingTime - b.RemainingTime);
                });

            return processes;
        }
        public List<ProcessVO> GetUnitProcesses()
        {
            var processes = new List<ProcessVO>();

            CheckUnits(processes);

            processes.Sort(delegate(ProcessVO a, ProcessVO b)
                {
                    return UnityEngine.Mathf.RoundToInt(a.RemainingTime - b.RemainingTime);
                });

            return processes;
        }

        /// <summary>
        /// Only buildings with a non-null Construction produce a process. Its state picks both the
        /// balancing level and the process type: NewBuilding uses the current level, Upgrading uses
        /// the next level's build time, and any other state counts as deconstruction using the
        /// current level.
        /// </summary>
        private void CheckBuildings(List<ProcessVO> list)
        {
            var buildings = PlayerBaseService.GetBuildingModels();

            for (var i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i];

                if (building.Construction != null)
                {
                    IBuildinglevelItemNodeVO vo;

                    switch (building.Construction.State)
                    {
                        case PlayerBaseConstructionState.NewBuilding:
                            vo = StaticDataService.GetBuildingLevel(building.BalancingId);
                            break;
                        case PlayerBaseConstructionState.Upgrading:
                            vo = StaticDataService.GetNextBuildingLevel(building.BalancingId);
                            break;
                        default:
                            vo = StaticDataService.GetBuildingLevel(building.BalancingId);
                            break;
                    }

                    // The building's own Name is used as is, while unit and defense entries hold
                    // localization text ids.
                    var process = new ProcessVO
                    {
                        Name = building.Name,
                        TotalTime = vo.BuildingTime,
                        FinishingTimeInFuture = building.Construction.FinishingTimeInFuture,
                        UnitEntityKey = building.ModelUniqueId,
                    };

                    switch (building.Construction.State)
                    {
                        case PlayerBaseConstructionState.NewBuilding:
                            process.Type = ProcessType.BuildingConstruction;
                            break;
                        case PlayerBaseConstructionState.Upgrading:
                            process.Type = ProcessType.BuildingUpgrade;
                            break;
                        default:
                            process.Type = ProcessType.BuildingDeconstruction;
                            break;
                    }

                    list.Add(process);
                }
            }
        }

        /// <summary>
        /// Only units flagged IsRepairing are added. TotalTime is recomputed by FormulaService from
        /// the unit's current and maximum health, so it depends on the health at call time.
        /// </summary>
        private void CheckUnits(List<ProcessVO> list)
        {
            var units = PlayerBaseService.GetUnitModels();

            for (var i = 0; i < units.Count; i++)
            {
                var unit = units[i];

                if (unit.IsRepairing)
                {
                    var unitVO = StaticDataService.GetUnitLevel(unit.UnitLevelId);

                    var process = new ProcessVO
                    {
                        Type = ProcessType.UnitRepair,
                        Name = LocalizeUtil.GetUnitNameTextId(unitVO.Name),
                        TotalTime = FormulaService.CalculateRepairingUnitTime(unit.UnitLevelId, unit.HealthPoints, unit.MaxHealthPoints),
                        FinishingTimeInFuture = unit.RepairFinishingTimeInFuture,
                        UnitEntityKey = unit.EntityKey,
                    };
                    list.Add(process);
                }
            }
        }

        /// <summary>
        /// At most one entry is added, for whatever GetUpgradingItem returns, and only when it is a
        /// DefenseTowerModel with a next building level. Otherwise nothing is added. The name comes
        /// from the next level, while TotalTime comes from the model's ConstructionTime rather than
        /// balancing.
        /// </summary>
        private void CheckDefenseItems(ICollection<ProcessVO> list)
        {
            var model = DefenseService.GetUpgradingItem() as DefenseTowerModel;
            if (model == null)
            {
                return;
            }

            var nextBuildingLevel = StaticDataService.GetNextBuildingLevel(model.BalancingId);
            if (nextBuildingLevel == null)
            {
                return;
            }

            list.Add(new ProcessVO
            {
                Type = ProcessType.ItemUpgrade,
                UnitEntityKey = model.ModelUniqueId,
                Name = LocalizeUtil.GetBuildingNameTextId(nextBuildingLevel.Name),
                FinishingTimeInFuture = model.ConstructionFinishingTimeInFuture,
                TotalTime = model.ConstructionTime,
            });
        }
    }
}
