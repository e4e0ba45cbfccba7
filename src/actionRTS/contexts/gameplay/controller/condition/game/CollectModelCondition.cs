/*
 * Decides whether enough collectibles of one balancing id have been picked up. The constructor
 * snapshots how many are still uncollected on the map. For a continued battle it also counts the
 * saved entities of that id already collected. IsSatisfied adds the drop in the uncollected count
 * since the snapshot to that saved number.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// A number of collectibles of one balancing id must be collected: those of that id still
    /// uncollected when the condition was made and collected since, plus those a continued
    /// battle had collected already.
    /// </summary>
    public class CollectModelCondition : ICondition
    {
        private readonly int balancingId;
        private readonly IMapService mapService;
        private readonly int amount;
        /// <summary>
        /// Taken once at construction; every later check measures the current map against it.
        /// </summary>
        private readonly int initialCount;
        private readonly int collectedBefore;

        public CollectModelCondition(int balancingId, IMapService mapService, int amount)
            : this(balancingId, mapService, null, amount)
        {
        }

        public CollectModelCondition(int balancingId, IMapService mapService, List<IBattleEntity> savedEntities, int amount)
        {
            this.balancingId = balancingId;
            this.mapService = mapService;
            this.amount = amount;
            initialCount = CountUncollected();

            for (int i = 0; savedEntities != null && i < savedEntities.Count; i++)
            {
                ICollectible collectible = savedEntities[i] as ICollectible;
                if (collectible != null && collectible.BalancingId == balancingId && collectible.IsCollected)
                {
                    collectedBefore++;
                }
            }
        }

        public bool IsSatisfied()
        {
            // Example: 5 uncollected at start, 2 now, 1 collected in the saved battle, amount 4: 1
            // + (5 - 2) = 4, satisfied.
            return collectedBefore + (initialCount - CountUncollected()) >= amount;
        }

        private int CountUncollected()
        {
            List<ICollectible> uncollected = mapService.GetAllCollectiblesOfType(balancingId);
            // A null list counts as zero uncollected.
            return uncollected != null ? uncollected.Count : 0;
        }
    }
}
