/*
 * Builds level-up events for every unit the player has, one signal per unit. For each unit the
 * last seen level comes from the unit DAO and the current level from the unit's balancing level
 * entry. Every level in between gets an event whose stats come from that level's static data,
 * reached by walking back from the current level with GetPrevUnitLevel. Each stat is reported as
 * the previous level's value plus the bonus gained at the shown level.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.balancing.gen;
    using com.elroria.actionRTS.balancing.gen.enums;
    using com.elroria.actionRTS.balancing.gen.vos;
    using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
    using com.elroria.actionRTS.contexts.basemanagement.view.utils;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using com.elroria.actionRTS.contexts.main.controller.signals.vo;
    using com.elroria.actionRTS.dao;
    using com.elroria.actionRTS.entities;
    using com.elroria.gameEntity.model;
    using com.elroria.gameEntity.vos.balancing.items;
    using strange.extensions.command.impl;

    public class CheckUnitLevelUpCommand : Command
    {
        [Inject]
        public UnitLevelUpEventSignal EventSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IUnitDAO UnitDao { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        public override void Execute()
        {
            List<UnitEntity> unitList = this.GameEntityService.GetUnitsFromType(UnitType.Both);

            for (int i = 0; i < unitList.Count; ++i)
            {
                int lastSeenLevelUp = this.UnitDao.GetLastSeenLevelUp(unitList[i]);
                IUnitlevelItemNodeVO unitLevelVo = this.StaticDataService.GetUnitLevel(unitList[i].BalancingLevelID);
                int unitLevel = unitLevelVo.Level;

                // Units already seen at their level, or still at level 1, get no dispatch; a last
                // seen level above the current one still dispatches an empty list.
                if (unitLevel == lastSeenLevelUp || unitLevel == 1)
                    continue;

                // With last seen 2 and level 5, the events show levels 3, 4 and 5, using 2, 1 and
                // 0 steps back from the level 5 entry.
                var eventVoList = new List<UnitLevelUpEventVO>();

                // NOTE: we need to start from 2, because we seen level up to lastSeenLevelUp.
                while (lastSeenLevelUp < unitLevel)
                {
                    // Each event uses the stats of its own level, found by stepping back
                    // from the current level.
                    eventVoList.Add(new UnitLevelUpEventVO()
                    {
                        UnitToLevelUp = unitList[i],
                        LastSeenLevelUp = lastSeenLevelUp,
                        LevelToShow = lastSeenLevelUp + 1,
                        Stats = GetUnitStatPropertyList(GetLowerUnitLevel(unitLevelVo, unitLevel - (lastSeenLevelUp + 1))),
                    });
                    lastSeenLevelUp = lastSeenLevelUp + 1;
                }

                // One dispatch per unit, so listeners get a separate list for each levelled unit.
                this.EventSignal.Dispatch(eventVoList);
            }
        }

        private IUnitlevelItemNodeVO GetLowerUnitLevel(IUnitlevelItemNodeVO unitLevelVo, int steps)
        {
            for (int s = 0; s < steps; s++)
            {
                // Each step moves one level down in the static data.
                unitLevelVo = this.StaticDataService.GetPrevUnitLevel(unitLevelVo.Id);
            }

            return unitLevelVo;
        }

        private List<StatInfoPropertiesVO> GetUnitStatPropertyList(IUnitlevelItemNodeVO unitLevelVo)
        {
            var statInfos = new List<StatInfoPropertiesVO>();

            // iterate through unit stats, find out the bonus
            for (int j = 0; j < unitLevelVo.Buffs.Count; ++j)
            {
                IBuffNodeVO unitBuff = unitLevelVo.Buffs[j];

                // get unit buff of previous level
                float prevBuff = GetUnitPropertyValuePrevLevel(unitLevelVo, unitBuff.PropertyID);
                // A stat of 12 at this level and 10 at the previous one gives Value 10 and Bonus
                // 2.
                StatInfoPropertiesVO statInfo = new StatInfoPropertiesVO()
                {
                    Id = unitBuff.PropertyID,
                    IsPercentageValue = BuildingInfoUtil.IsPercentageStat(unitBuff.PropertyID),
                    Value = prevBuff,
                    Bonus = unitBuff.Value - prevBuff
                };
                statInfos.Add(statInfo);
            }

            return statInfos;
        }

        private float GetUnitPropertyValuePrevLevel(IUnitlevelItemNodeVO unitLevelVo, int propertyId)
        {
            float value = 0;

            // Looks one level below the given entry, not below the unit's current one.
            IUnitlevelItemNodeVO unitLevelPrevVo = this.StaticDataService.GetPrevUnitLevel(unitLevelVo.Id);

            for (int j = 0; j < unitLevelPrevVo.Buffs.Count; j++)
            {
                if (unitLevelPrevVo.Buffs[j].PropertyID == propertyId)
                {
                    return unitLevelPrevVo.Buffs[j].Value;
                }
            }

            // A property absent from the previous level counts as 0, so its whole value shows as
            // bonus.
            return value;
        }
    }
}
