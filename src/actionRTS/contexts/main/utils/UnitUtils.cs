/*
 * Builds unit display data in two stages. GetUnitEntityInfo wraps a UnitEntity with its unit type,
 * whether that type is allowed on the current map, and its combat and booster consumable slots.
 * GetUnitInfo then turns that wrapper into a UnitInfoVO with level, XP progress, health, repair
 * figures, consumables and base stats taken from balancing data. The list variants apply both
 * stages to units of every type from IGameEntityService, and GetBoostedStatList lays the
 * consumable buffs over the base stats.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.utils;
using com.elroria.actionRTS.entities.utils;

namespace com.elroria.actionRTS.contexts.main.utils
{
    public static class UnitUtils
    {
        /// <summary>
        /// Convenience overload that runs both stages for a single entity.
        /// </summary>
        public static UnitInfoVO GetUnitInfo(UnitEntity unit, IGameEntityService GameEntityService, IStaticDataService StaticDataService, IFormulaService FormulaService, UnitType allowedUnitType = UnitType.Both)
        {
            return GetUnitInfo(GetUnitEntityInfo(unit, GameEntityService, StaticDataService, allowedUnitType), StaticDataService, FormulaService);
        }
        /// <summary>
        /// Uses two level lookups. The entity's balancing level supplies the id, name, asset, stats
        /// and repair inputs. The level derived from XP supplies the progress range: its own
        /// RequiredXp is the lower bound and the following level's RequiredXp is the upper bound.
        /// The result is null only when unitEntityInfo is null.
        /// </summary>
        public static UnitInfoVO GetUnitInfo(UnitEntityInfoVO unitEntityInfo, IStaticDataService StaticDataService, IFormulaService FormulaService)
        {
            UnitInfoVO unitInfo = null;
            if (unitEntityInfo != null)
            {
                UnitEntity unit = unitEntityInfo.Entity;
                
                IUnitlevelItemNodeVO unitLevelVo = StaticDataService.GetUnitLevel(unit.BalancingLevelID);
                IUnitlevelItemNodeVO unitLevelFromXpVo = StaticDataService.GetUnitLevelByXp(unit.GameEntityToken.ElementId, unit.GetExpPoints());

                IUnitlevelItemNodeVO nextLevelVo = StaticDataService.GetNextUnitLevel(unitLevelFromXpVo.Id);

                unitInfo = new UnitInfoVO
                {
                    ServerEntityKey = new ServerEntityKey(unit.GameEntityToken, unit.ParentEntityToken),
                    UnitLevelId = unitLevelVo.Id,
                    UnitLevel = unitLevelVo.Level,
                    UnitName = unitLevelVo.Name,
                    UnitAssetName = unitLevelVo.AssetName,
                    UnitXp = unit.GetExpPoints(),
                    UnitNextLevelRequiredXp = nextLevelVo.RequiredXp,
                    UnitCurrentLevelRequiredXp = unitLevelFromXpVo.RequiredXp,
                    UnitHealth = unit.GetCurrentHealthPoints(),
                    UnitMaxHealth = unit.GetMaxHealthPoints(),
                    UnitType = unitEntityInfo.UnitType,
                    IsUnitAllowedOnMap = unitEntityInfo.IsUnitAllowedOnMap,
                    RepairFinishingTimeInFuture = unit.RepairFinishingTimeInFuture
                };

                // The slot's stored amount replaces whatever amount the level-based builder left
                // on the consumable.
                if (unitEntityInfo.ConsumableCombat != null)
                {
                    unitInfo.CombatConsumable = ConsumableUtils.CreateConsumableVoFromConsumableLevelId(unitEntityInfo.ConsumableCombat.ConsumableLevelId, StaticDataService);
                    unitInfo.CombatConsumable.ConsumableAmount = unitEntityInfo.ConsumableCombat.Amount;
                }
                
                if (unitEntityInfo.ConsumableBooster != null)
                {
                    unitInfo.BoosterConsumable = ConsumableUtils.CreateConsumableVoFromConsumableLevelId(unitEntityInfo.ConsumableBooster.ConsumableLevelId, StaticDataService);
                    unitInfo.BoosterConsumable.ConsumableAmount = unitEntityInfo.ConsumableBooster.Amount;
                }

                // Repair cost, time and skip cost are computed only for damaged units, and from
                // the stored health. Only after that, for a unit under repair, UnitHealth is
                // replaced by the health projected from the remaining repair seconds. Moving that
                // replacement earlier would change the cost and time inputs.
                if (unit.IsDamaged)
                {
                    unitInfo.RepairSteelCost = FormulaService.CalculateUnitRepairCost(unitLevelVo.Id, unitInfo.UnitHealth, unitInfo.UnitMaxHealth);
                    unitInfo.RepairTime = FormulaService.CalculateRepairingUnitTime(unitLevelVo.Id, unitInfo.UnitHealth,
                        unitInfo.UnitMaxHealth);
                    unitInfo.RepairSkipHardCurrencyCost =
                        FormulaService.CalculateSkipWaitingTimeCost(unit.RepairSecondsToFinish);
                    if (unit.IsRepairing)
                    {
                        unitInfo.UnitHealth =
                            FormulaService.CalculateRepairingUnitHealth(unitLevelVo.Id, unitInfo.UnitMaxHealth, unit.RepairSecondsToFinish);
                    }

                }
                unitInfo.Stats = new List<StatInfoPropertiesVO>();
                
                // Each buff of the unit's level becomes a base stat with no bonus, and
                // BuildingInfoUtil decides whether it displays as a percentage.
                for (int i = 0; i < unitLevelVo.Buffs.Count; i++)
                {
                    IBuffNodeVO buffVO = unitLevelVo.Buffs[i];
                    StatInfoPropertiesVO statVo = new StatInfoPropertiesVO
                    {
                        Id = buffVO.PropertyID, IsPercentageValue = BuildingInfoUtil.IsPercentageStat(buffVO.PropertyID), Value = buffVO.Value
                    };
                    unitInfo.Stats.Add(statVo);
                }
            }
            return unitInfo;
        }

        /// <summary>
        /// Copies every base stat and adds a bonus of stat value × buff value. For example, a stat
        /// with Id 7 and Value 200 plus a combat buff on property 7 with value 0.1 gets Bonus 20. A
        /// property id of 0 means the slot has no buff.
        /// </summary>
        public static List<StatInfoPropertiesVO> GetBoostedStatList(UnitInfoVO unitInfo)
        {
            int combatBuffId = unitInfo.CombatConsumable != null ? unitInfo.CombatConsumable.BuffXmlPropertyId : 0;
            int boosterBuffId = unitInfo.BoosterConsumable != null ? unitInfo.BoosterConsumable.BuffXmlPropertyId : 0;
            float combatBuffValue = unitInfo.CombatConsumable != null ? unitInfo.CombatConsumable.BuffValue : 0.0f;
            float boosterBuffValue = unitInfo.BoosterConsumable != null ? unitInfo.BoosterConsumable.BuffValue : 0.0f;

            List<StatInfoPropertiesVO> boostedStats = new List<StatInfoPropertiesVO>();

            bool hasCombatBuff = false;
            bool hasBoosterBuff = false;

            for (int i = 0; i < unitInfo.Stats.Count; i++)
            {
                StatInfoPropertiesVO stat = unitInfo.Stats[i];
                double bonus = 0;
                // The else-if lets one stat take at most one bonus, and each consumable is applied
                // to its first matching stat only. If both consumables buff the same single stat,
                // the combat one wins and the booster falls through to an appended entry.
                if (!hasCombatBuff && combatBuffId == stat.Id)
                {
                    hasCombatBuff = true;
                    bonus = stat.Value * combatBuffValue;
                }
                else if(!hasBoosterBuff && boosterBuffId == stat.Id)
                {
                    hasBoosterBuff = true;
                    bonus = stat.Value * boosterBuffValue;
                }
                boostedStats.Add(new StatInfoPropertiesVO
                {
                    Id = stat.Id,
                    IsPercentageValue = stat.IsPercentageValue,
                    Value = stat.Value,
                    Bonus = bonus
                });
            }
            // A buff that matched no stat is appended as a percentage entry with Value 1 and the
            // raw buff value as Bonus.
            if (!hasCombatBuff && combatBuffId != 0)
            {
                boostedStats.Add(new StatInfoPropertiesVO
                {
                    Id = combatBuffId,
                    IsPercentageValue = true,
                    Value = 1,
                    Bonus = combatBuffValue
                });
            }
            if (!hasBoosterBuff && boosterBuffId != 0)
            {
                boostedStats.Add(new StatInfoPropertiesVO
                {
                    Id = boosterBuffId,
                    IsPercentageValue = true,
                    Value = 1,
                    Bonus = boosterBuffValue
                });
            }

            return boostedStats;
        }

        /// <summary>
        /// Always returns a list, with one UnitInfoVO for each unit entity that
        /// GetUnitEntityInfoList yields.
        /// </summary>
        public static List<UnitInfoVO> GetUnitInfoList(IGameEntityService GameEntityService, IStaticDataService StaticDataService, IFormulaService FormulaService, UnitType allowedUnitType = UnitType.Both)
        {
            List<UnitInfoVO> unitInfoList = new List<UnitInfoVO>();
            List<UnitEntityInfoVO> unitEntityInfoList = GetUnitEntityInfoList(GameEntityService, StaticDataService, allowedUnitType);
            if (unitEntityInfoList != null)
            {
                for (int i = 0; i < unitEntityInfoList.Count; i++)
                {
                    unitInfoList.Add(GetUnitInfo(unitEntityInfoList[i], StaticDataService, FormulaService));
                }
            }
            return unitInfoList;
        }

        public static UnitEntityInfoVO GetUnitEntityInfo(UnitEntity unit, IGameEntityService GameEntityService, IStaticDataService StaticDataService, UnitType allowedUnitType = UnitType.Both)
        {
            UnitEntityInfoVO unitInfo = new UnitEntityInfoVO
            {
                Entity = unit,
            };

            unitInfo.UnitType = GetUnitType(unitInfo.Entity.BalancingLevelID, GameEntityService);
            // The unit is allowed when the map accepts both types or its own type equals the
            // filter. A unit whose type resolves to None is therefore allowed only under Both.
            unitInfo.IsUnitAllowedOnMap = allowedUnitType == UnitType.Both || unitInfo.UnitType == allowedUnitType;
            unitInfo.ConsumableCombat = EntityModelConverter.CreateConsumableFromEntity(unit, ConsumableSlotType.UnitCombat, StaticDataService);
            unitInfo.ConsumableBooster = EntityModelConverter.CreateConsumableFromEntity(unit, ConsumableSlotType.UnitBooster, StaticDataService);
            
            
            return unitInfo;
        }

        /// <summary>
        /// Fetches units of every type regardless of allowedUnitType, so disallowed units stay in
        /// the list and only their IsUnitAllowedOnMap flag changes. A null service gives an empty
        /// list.
        /// </summary>
        public static List<UnitEntityInfoVO> GetUnitEntityInfoList(IGameEntityService GameEntityService, IStaticDataService StaticDataService, UnitType allowedUnitType = UnitType.Both)
        {
            List<UnitEntityInfoVO> unitInfoList = new List<UnitEntityInfoVO>();
            if (GameEntityService != null)
            {
                List<UnitEntity> unitEntityList = GameEntityService.GetUnitsFromType(UnitType.Both);
                if (unitEntityList != null)
                {
                    for (int i = 0; i < unitEntityList.Count; i++)
                    {
                        unitInfoList.Add(GetUnitEntityInfo(unitEntityList[i], GameEntityService, StaticDataService, allowedUnitType));
                    }
                }
            }
            return unitInfoList;
        }

        /// <summary>
        /// Resolves level id → unit node → type string through the BalancingModel of the concrete
        /// GameEntityService. The result is None for ids ≤ 0, a null service, or any other
        /// IGameEntityService implementation.
        /// </summary>
        public static UnitType GetUnitType(int unitLevelId, IGameEntityService gameEntityService)
        {
            UnitType unitType = UnitType.None;

            if (unitLevelId > 0 && gameEntityService != null)
            {
                GameEntityService gameEntityServiceImpl = gameEntityService as GameEntityService;
                if (gameEntityServiceImpl != null)
                {
                    IUnitlevelItemNodeVO unitLevelVo = gameEntityServiceImpl.BalancingModel.GetItemVO<IUnitlevelItemNodeVO>(unitLevelId);
                    IUnitItemNodeVO unitVo = gameEntityServiceImpl.BalancingModel.GetItemVO<IUnitItemNodeVO>(unitLevelVo.UnitId);
                    unitType = BalancingNamesConverter.GetUnitTypeForString(unitVo.Type);
                }
            }
            return unitType;
        }
    }
}
