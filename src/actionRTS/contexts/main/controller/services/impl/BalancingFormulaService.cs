using com.elroria.gameEntity.vos.balancing.items;
using UnityEngine;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class BalancingFormulaService : IFormulaService
    {

        [Inject] public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// Method to calculate the item cost from remaining time.
        /// formula: ceil(remainingTime / 60) * Itemcost
        /// </summary>
        /// <param name="remainingTime"></param>
        public long CalculateSkipWaitingTimeCost(float remainingTime)
        {
            // Waits at or below this constant are free. The cost applies only when the remaining
            // time is strictly greater.
            int minSecondsToSkip = StaticDataService.GetIntConstant(101006003, 0);
            if (remainingTime <= minSecondsToSkip)
            {
                return 0;
            }
            // Each started minute is charged in full. For example, 61 s gives ceil(1.0167) = 2
            // minutes times the per-minute constant.
            return Mathf.CeilToInt(remainingTime / 60f) * StaticDataService.GetIntConstant(101006002, 0);
        }
        
        /// <summary>
        /// Method to calculate the item cost from steel resource.
        /// formula: amount * Itemcost
        /// </summary>
        /// <param name="amount"></param>
        public long CalculateHardCurrencyToReplaceSteel(long amount)
        {
            IPropertyItemNodeVO stone = StaticDataService.GetPropertyVo(101000003);
            // The (float) cast loses precision on very large amounts, and CeilToInt returns an
            // int, so results beyond the int range do not fit.
            return Mathf.CeilToInt((float)amount * stone.HardCurrencyExchangeRate);
        }
        
        /// <summary>
        /// Method to calculate the item cost from fuel resource.
        /// formula: amount * Itemcost
        /// </summary>
        /// <param name="amount"></param>
        public long CalculateHardCurrencyToReplaceFuel(long amount)
        {
            IPropertyItemNodeVO fuel = StaticDataService.GetPropertyVo(101000002);
            return Mathf.CeilToInt((float)amount * fuel.HardCurrencyExchangeRate);
        }

        /// <summary>Method to calculate the item cost from building time.
        ///     formula ceil(buildingTime / 60) * Itemcost </summary>
        /// <param name="buildingLevelId"></param>
        public long CalculateInstantBuildCost(int buildingLevelId)
        {
            IBuildinglevelItemNodeVO constructionTime = StaticDataService.GetBuildingLevel(buildingLevelId);
            if(constructionTime == null) {
                return 0;
            }

            // The building time goes through the same minimum-time rule and per-minute pricing as
            // any other skip.
            return CalculateSkipWaitingTimeCost(constructionTime.BuildingTime);
        }

        /// <summary>
        /// Method to calculate the item cost for repair an unit.
        /// formula: unrepairedHealthPoints * Itemcost
        /// </summary>
        /// <param name="unitLevelId"></param>
        /// <param name="currentHealthPoints"></param>
        /// <param name="maxHealthPoints"></param>
        public long CalculateUnitRepairCost(int unitLevelId, long currentHealthPoints, long maxHealthPoints) 
        {

            ICostNodeVO fuelCost = StaticDataService.GetCostForUnitLevel(unitLevelId, CostType.Repair);
            if(fuelCost == null) {
                return 0;
            }

            // Only the missing share of health is charged. For example, 25 of 100 HP left with a
            // cost of 40 gives ceil(40 * 0.75) = 30.
            long unRepairedHealthPoints = maxHealthPoints - currentHealthPoints;
            // A maxHealthPoints of 0 gives a float division by zero, which yields NaN or infinity
            // rather than an exception.
            float percent = unRepairedHealthPoints / (float) maxHealthPoints;
            int costs = (int) Mathf.Ceil(fuelCost.Amount * percent);
            return costs;
        }
        
        /// <summary>
        ///  Method to calculate the item cost from repair the unit completely.
        ///     formula: ceil(repair Time / 60) * Itemcost
        /// </summary>
        /// <param name="unitLevelId"></param>
        public long CalculateInstantRepairCost(int unitLevelId)
        {
            IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(unitLevelId);
            if(unitLevel == null) {
                return 0;
            }
            return CalculateSkipWaitingTimeCost( unitLevel.RepairTime);
        }

        /// <summary>
        /// Calculates the sum of modules health, which has been repaired based on the overall repair time and the time to finish.
        /// </summary>
        /// <param name="unitLevelId">Unit type, to provide the overall repair time</param>
        /// <param name="maxHealthPoints">Maximum health of all damaged modules</param>
        /// <param name="secondsToFinish">Time until repairing will be finished</param> 
        /// <returns>The accumulated health of all damaged modules at the time of <paramref name="secondsToFinish"/> </returns>
        public long CalculateRepairingUnitHealth(int unitLevelId, long maxHealthPoints, float secondsToFinish)
        {
            IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(unitLevelId);
            if(unitLevel == null) {
                return 0;
            }

            // This is the elapsed fraction of the repair. For example, RepairTime 100 with 40 s
            // left gives 0.6, so 60% of maxHealthPoints is repaired, rounded down.
            float ed = (unitLevel.RepairTime - secondsToFinish) / unitLevel.RepairTime;
            return Mathf.FloorToInt(maxHealthPoints * ed);
        }

        /// <summary>
        /// Calculates the remaining repair time from the share of health points still to be repaired.
        /// </summary>
        /// <param name="unitLevelId">Unit level</param>
        /// <param name="currentHealthPoints">Current HP inside of repairing</param>
        /// <param name="maxHealthPoints">Maximum HP which is affected from reparing</param>
        /// <returns>Time in seconds</returns>
        public float CalculateRepairingUnitTime(int unitLevelId, long currentHealthPoints, float maxHealthPoints)
        {
            IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(unitLevelId);
            if(unitLevel == null) {
                return 0;
            }
            
            // maxHealthPoints is a float, so this is not integer division. For example, 30 of 120
            // HP gives 0.75 of RepairTime still to go.
            float ed = 1f - currentHealthPoints / maxHealthPoints;
            return unitLevel.RepairTime * ed;
        }

        /// <summary>
        /// Method to calculate the item cost for a tool, which scales  with the usage.
        /// </summary>
        /// <param name="cost"></param>
        /// <param name="useCount"></param>
        public long CalculateSupportToolCost(long cost, int useCount)
        {
            // The cost grows geometrically with use. For example, a factor of 1.5 gives cost *
            // 1.5^useCount, so 10 becomes 23 after two uses (10 * 2.25 = 22.5, rounded up).
            double increaseFormula = StaticDataService.GetConstant(101006001, 0d);
            // A factor of 0 makes every cost after the first use 0. The first use stays at the
            // base cost because pow(x, 0) is 1.
            int updateToolCost = Mathf.CeilToInt(cost * Mathf.Pow((float) increaseFormula, useCount));
            return updateToolCost;
        }

        public long CalculateHardCurrencyToReplaceSupportPoints(long amount)
        {
            IPropertyItemNodeVO supportPoints = StaticDataService.GetPropertyVo(101000004);
            return (int)Mathf.Ceil((float)amount * supportPoints.HardCurrencyExchangeRate);
        }
    }
}
