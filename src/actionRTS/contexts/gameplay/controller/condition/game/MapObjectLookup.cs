/*
 * Resolves a designer's map object id to the destructible or collectible now on the battle map.
 * Each finder first asks the map service for the battle key derived from the id. Only on a miss
 * does it scan the map's visual components of the relevant types. A component matches if its
 * unique id equals that key or its entity token carries the id as element id.
 * CollectObjectCondition and DestroyObjectCondition find their targets through it.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// Finds an object the map designer placed, by its map object id, among what is still on the
    /// battle map.
    /// </summary>
    internal static class MapObjectLookup
    {
        public static bool Matches(IBattleEntity entity, int mapObjectId)
        {
            // Either form is accepted, so an entity is found whether it carries the derived battle
            // key or keeps the placed id as its element id.
            return entity != null && (entity.ModelUniqueId == MapEntityHelper.GetNewUniqueBattleKey(mapObjectId)
                                      || entity.ModelUniqueId.EntityToken.ElementId == mapObjectId);
        }

        public static IDestructible FindDestructible(IMapService mapService, int mapObjectId)
        {
            IDestructible byKey = mapService.GetDestructibleById(MapEntityHelper.GetNewUniqueBattleKey(mapObjectId));
            if (byKey != null)
            {
                return byKey;
            }

            MapModel map = mapService.GetMap();
            if (map == null)
            {
                // Without a map nothing is found, and callers read null differently:
                // DestroyObjectCondition counts it as destroyed, CollectObjectCondition as not
                // collected.
                return null;
            }

            IVisualComponent[] candidates = new IVisualComponent[0];
            // Towers are searched first, then buildings, then blockers; the first match wins.
            foreach (enums.VisualComponentType type in new[] { enums.VisualComponentType.Tower, enums.VisualComponentType.Building, enums.VisualComponentType.Blocker })
            {
                candidates = map.GetVisualComponents(type);
                for (int i = 0; i < candidates.Length; i++)
                {
                    IDestructible destructible = candidates[i] as IDestructible;
                    if (destructible != null && Matches(destructible, mapObjectId))
                    {
                        return destructible;
                    }
                }
            }
            return null;
        }

        public static ICollectible FindCollectible(IMapService mapService, int mapObjectId)
        {
            ICollectible byKey = mapService.GetCollectibleById(MapEntityHelper.GetNewUniqueBattleKey(mapObjectId));
            if (byKey != null)
            {
                return byKey;
            }

            MapModel map = mapService.GetMap();
            if (map == null)
            {
                return null;
            }

            // Collectibles are looked for only among rating objects.
            IVisualComponent[] candidates = map.GetVisualComponents(enums.VisualComponentType.RatingObject);
            for (int i = 0; i < candidates.Length; i++)
            {
                ICollectible collectible = candidates[i] as ICollectible;
                if (collectible != null && Matches(collectible, mapObjectId))
                {
                    return collectible;
                }
            }
            return null;
        }
    }
}
