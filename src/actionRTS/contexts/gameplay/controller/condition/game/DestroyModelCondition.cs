using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// A number of objects of one balancing id must be destroyed. Counted as the objects of that
    /// id that were on the map when the condition was made and are gone now, plus - for a
    /// continued battle - those the saved battle already had destroyed.
    /// </summary>
    public class DestroyModelCondition : ICondition
    {
        private readonly int balancingId;
        private readonly IMapService mapService;
        private readonly int amount;
        private readonly int initialCount;
        private readonly int destroyedBefore;

        public DestroyModelCondition(int balancingId, IMapService mapService, int amount)
            : this(balancingId, mapService, null, amount)
        {
        }

        public DestroyModelCondition(int balancingId, IMapService mapService, List<IBattleEntity> savedEntities, int amount)
        {
            this.balancingId = balancingId;
            this.mapService = mapService;
            this.amount = amount;
            initialCount = CountAlive();

            for (int i = 0; savedEntities != null && i < savedEntities.Count; i++)
            {
                IDestructible destructible = savedEntities[i] as IDestructible;
                if (destructible != null && !(destructible is IUnitModel) && destructible.BalancingId == balancingId && destructible.HealthPoints <= 0)
                {
                    destroyedBefore++;
                }
            }
        }

        public bool IsSatisfied()
        {
            return destroyedBefore + (initialCount - CountAlive()) >= amount;
        }

        private int CountAlive()
        {
            List<IDestructible> alive = mapService.GetAllDestructiblesOfType(balancingId);
            int count = 0;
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
