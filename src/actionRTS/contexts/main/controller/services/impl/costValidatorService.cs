using System.Collections.Generic;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class CostValidatorService : ICostValidatorService
    {
        private const int HARD_CURRENCY_ID = 101000001;
        private const int FUEL_ID = 101000002;
        private const int STEEL_ID = 101000003;

        #region Services

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        #endregion

        public CostValidatorService()
        {
            
        }

        #region ICostValidatorService implementation

        public bool CheckCostsForBuilding(int buildingLevelId, bool isInstant, out List<CostInfoPropertiesVO> costs)
        {
            costs = new List<CostInfoPropertiesVO>();

            IBuildinglevelItemNodeVO buildinglevelNode = StaticDataService.GetBuildingLevel(buildingLevelId);
            // A missing level or player returns false with an empty costs list, not null.
            if (buildinglevelNode == null) return false;

            PlayerEntity player = GameEntityService.GetOwnPlayer();
            if (player == null) return false;


            // Holds the hard currency entry from the balancing costs so an instant build adds to
            // it instead of making a second entry.
            CostInfoPropertiesVO instantCostInfoVo = null;

            for (int i = 0; i < buildinglevelNode.Costs.Count; i++)
            {
                ICostNodeVO cost = buildinglevelNode.Costs[i];
                var costInfoVo = new CostInfoPropertiesVO { ResourceId = cost.ResourceId, Value = cost.Amount };

                if (cost.ResourceId == HARD_CURRENCY_ID)
                {
                    instantCostInfoVo = costInfoVo;
                }

                costs.Add(costInfoVo);
            }

            // With isInstant, the instant build fee is added on top of any hard currency already
            // in the level's costs, so the player is checked once against the total.
            if (isInstant)
            {
                if (instantCostInfoVo == null)
                {
                    instantCostInfoVo = new CostInfoPropertiesVO { ResourceId = HARD_CURRENCY_ID };
                    costs.Add(instantCostInfoVo);
                }
                // For example a base cost of 20 with an instant fee of 35 makes one entry worth
                // 55.
                instantCostInfoVo.Value += FormulaService.CalculateInstantBuildCost(buildingLevelId);
            }

            // Every entry is checked, not stopping at the first shortfall, so the caller gets
            // MissingAmount for all resources.
            bool enough = true;
            for (int i = 0; i < costs.Count; i++)
            {
                CostInfoPropertiesVO cost = costs[i];

                switch (cost.ResourceId)
                {
                    case STEEL_ID:
                        // The cast makes the subtraction use long; the result is clamped at zero
                        // so a surplus never counts as a negative shortfall.
                        cost.MissingAmount = System.Math.Max(0, cost.Value - (long)player.GetSteel());
                        break;
                    case FUEL_ID:
                        cost.MissingAmount = System.Math.Max(0, cost.Value - (long)player.GetFuel());
                        break;
                    case HARD_CURRENCY_ID:
                        cost.MissingAmount = System.Math.Max(0, cost.Value - player.GetHardCurrency());
                        break;
                    // An unknown resource is marked as missing int.MaxValue so the check fails
                    // instead of treating an unpriced resource as paid.
                    default:
                        cost.MissingAmount = int.MaxValue;
                        GGLog.LogError("Invalid resource: " + cost.ResourceId, LogMessageType.Balancing);
                        break;
                }

                if (!cost.IsSufficient)
                {
                    enough = false;
                }
            }

            return enough;
        }

        public bool CheckCostsForSkippingConstruction(float timeLeft, out List<CostInfoPropertiesVO> costs)
        {
            costs = new List<CostInfoPropertiesVO>();

            PlayerEntity player = GameEntityService.GetOwnPlayer();
            if (player == null) return false;
            
            // Skipping only ever costs hard currency, so the list always has exactly one entry
            // once a player exists.
            var hardCurncyInfoVo = new CostInfoPropertiesVO { ResourceId = HARD_CURRENCY_ID };
            costs.Add(hardCurncyInfoVo);
            
            hardCurncyInfoVo.Value += FormulaService.CalculateSkipWaitingTimeCost(timeLeft);
            hardCurncyInfoVo.MissingAmount = System.Math.Max(0, hardCurncyInfoVo.Value - player.GetHardCurrency());

            return hardCurncyInfoVo.IsSufficient;
        }

        public bool CheckCostsForRestartMatchmaking(out List<CostInfoPropertiesVO> costs)
        {
            costs = new List<CostInfoPropertiesVO>();

            PlayerEntity player = GameEntityService.GetOwnPlayer();
            if (player == null) return false;

            bool enough = true;

            // The restart price depends on the player's current level; no null check is done on
            // the level node, so a level without balancing data would throw.
            IPlayerlevelItemNodeVO levelNode = StaticDataService.GetPlayerLevel(player.GetCurrentLevel());
            for (int i = 0; i < levelNode.Costs.Count; i++)
            {
                ICostNodeVO cost = levelNode.Costs[i];
                var costInfoVo = new CostInfoPropertiesVO { ResourceId = cost.ResourceId, Value = cost.Amount };

                switch (cost.ResourceId)
                {
                    case STEEL_ID:
                        costInfoVo.MissingAmount = System.Math.Max(0, cost.Amount - (long)player.GetSteel());
                        break;
                    case FUEL_ID:
                        costInfoVo.MissingAmount = System.Math.Max(0, cost.Amount - (long)player.GetFuel());
                        break;
                    case HARD_CURRENCY_ID:
                        costInfoVo.MissingAmount = System.Math.Max(0, cost.Amount - player.GetHardCurrency());
                        break;
                    default:
                        costInfoVo.MissingAmount = int.MaxValue;
                        GGLog.LogError("Invalid resource: " + cost.ResourceId, LogMessageType.Balancing);
                        break;
                }

                // Entries are added whatever their result, so the caller sees the full price even
                // when this returns true.
                costs.Add(costInfoVo);

                if (!costInfoVo.IsSufficient)
                {
                    enough = false;
                }
            }

            return enough;
        }

        #endregion
    }
}
