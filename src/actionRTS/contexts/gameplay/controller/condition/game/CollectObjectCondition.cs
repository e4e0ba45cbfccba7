using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// One particular collectible placed on the map (by its map object id) must be collected.
    /// </summary>
    public class CollectObjectCondition : ICondition
    {
        private readonly int mapObjectId;
        private readonly IMapService mapService;

        public CollectObjectCondition(int mapObjectId, IMapService mapService)
        {
            this.mapObjectId = mapObjectId;
            this.mapService = mapService;
        }

        public bool IsSatisfied()
        {
            ICollectible target = MapObjectLookup.FindCollectible(mapService, mapObjectId);
            return target != null && target.IsCollected;
        }
    }
}
