using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// One particular object placed on the map (by its map object id) must be destroyed.
    /// Destroyed objects leave the map, so an object no longer found counts as destroyed.
    /// </summary>
    public class DestroyObjectCondition : ICondition
    {
        private readonly int mapObjectId;
        private readonly IMapService mapService;

        public DestroyObjectCondition(int mapObjectId, IMapService mapService)
        {
            this.mapObjectId = mapObjectId;
            this.mapService = mapService;
        }

        public bool IsSatisfied()
        {
            IDestructible target = MapObjectLookup.FindDestructible(mapService, mapObjectId);
            return target == null || target.HealthPoints <= 0;
        }
    }
}
