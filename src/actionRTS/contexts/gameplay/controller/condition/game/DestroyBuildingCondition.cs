/*
 * Decides whether enough buildings of one building type, at any level, have been destroyed. The
 * constructor snapshots how many of that type are alive on the map. For a continued battle it
 * looks up the building level of each dead, non-unit saved entity to count earlier kills of that
 * type. IsSatisfied adds the drop in the alive count to that number.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// A number of buildings of one building type (any level) must be destroyed. Counted like
    /// DestroyModelCondition, by building type instead of balancing id.
    /// </summary>
    public class DestroyBuildingCondition : ICondition
    {
        private readonly int buildingId;
        private readonly IMapService mapService;
        private readonly int amount;
        private readonly int initialCount;
        private readonly int destroyedBefore;

        public DestroyBuildingCondition(int buildingId, IMapService mapService, int amount)
            : this(buildingId, mapService, null, null, amount)
        {
        }

        public DestroyBuildingCondition(int buildingId, IMapService mapService, IStaticDataService staticDataService, List<IBattleEntity> savedEntities, int amount)
        {
            this.buildingId = buildingId;
            this.mapService = mapService;
            this.amount = amount;
            initialCount = CountAlive();

            // Saved kills are counted only when both the static data service and the saved list
            // are given; the short constructor passes neither, so it starts from zero.
            for (int i = 0; staticDataService != null && savedEntities != null && i < savedEntities.Count; i++)
            {
                IDestructible destructible = savedEntities[i] as IDestructible;
                // Units and anything still above 0 health are skipped.
                if (destructible == null || destructible is IUnitModel || destructible.HealthPoints > 0)
                {
                    continue;
                }

                // A balancing id with no building level in static data is not counted.
                IBuildinglevelItemNodeVO level = staticDataService.GetBuildingLevel(destructible.BalancingId);
                if (level != null && level.BuildingId == buildingId)
                {
                    destroyedBefore++;
                }
            }
        }

        public bool IsSatisfied()
        {
            // Example: 3 alive at start, 1 alive now, 2 destroyed before, amount 4: 2 + (3 - 1) =
            // 4, satisfied.
            return destroyedBefore + (initialCount - CountAlive()) >= amount;
        }

        private int CountAlive()
        {
            List<IDestructible> alive = mapService.GetAllDestructiblesFromType(buildingId);
            int count = 0;
            // Entities at 0 health or below are not counted as alive, even while still listed.
            for (int i = 0; alive != null && i < alive.Count; i++)
            {
                if (alive[i].HealthPoints > 0)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
