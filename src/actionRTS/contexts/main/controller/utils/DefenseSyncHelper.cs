/*
 * Converts server defense data into a DefenseLayoutMappingsVO. The two-argument CreateMappingVOs
 * creates a BuildingEntity for each server defense building through IGameEntityService and keys it
 * by buff-system element id. It then hands the first defense mapping's slot list to the
 * list-building overload, which splits the slots into rating-object slots and building slots. The
 * result also carries a gate building, looked up from the player's own entity id, and the first
 * mapping's map id. Null comes back when there is no defense base or it has no mappings.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;
using com.elroria.ggLog;
using Gen.Com.Elroria.Rts.Entities.Defense;

namespace com.elroria.actionRTS.contexts.main.controller.utils
{
    public class DefenseSyncHelper
    {
        public DefenseSyncHelper() {}

        /// <summary>
        /// Walks serverMappings in order and fills two new out lists, so the results keep server
        /// order. An entry whose BuildingId is -1 becomes a rating-object slot holding only its
        /// SlotId. Any other id is looked up in buildingEntityMap and, if found, becomes a building
        /// slot with its entity and rotation. Unmatched ids are logged and dropped, so the
        /// buildings list can be shorter than the number of non-rating entries.
        /// </summary>
        public static void CreateMappingVOs(List<DataDefenseMappingEntryNetwork> serverMappings, 
            Dictionary<int, BuildingEntity> buildingEntityMap, 
            out List<DefenseBuildingMappingVO> buildings, 
            out List<DefenseRatingObjMappingVO> ratingObjects)
        {
            buildings = new List<DefenseBuildingMappingVO>();
            ratingObjects = new List<DefenseRatingObjMappingVO>();

            for (int i = 0; i < serverMappings.Count; ++i)
            {
                DataDefenseMappingEntryNetwork entry = serverMappings[i];

                if (entry.BuildingId == -1)
                {
                    DefenseRatingObjMappingVO ratingMapping = new DefenseRatingObjMappingVO
                    {
                        SlotId = entry.SlotId
                    };

                    ratingObjects.Add(ratingMapping);
                }
                else
                {
                    BuildingEntity buildingEntity;
                    // On a miss, TryGetValue sets buildingEntity to null, and the null check below
                    // relies on that.
                    buildingEntityMap.TryGetValue(entry.BuildingId, out buildingEntity);

                    if (buildingEntity != null)
                    {
                        DefenseBuildingMappingVO building = new DefenseBuildingMappingVO
                        {
                            SlotId = entry.SlotId,
                            Building = buildingEntity,
                            Rotation = entry.Rotation
                        };
                        buildings.Add(building);
                    }
                    else
                    {
                        GGLog.LogError("No specified building with id: " + entry.SlotId, LogMessageType.ServerSync);
                    }
                }
            }
        }

        public static DefenseLayoutMappingsVO CreateMappingVOs(IGameEntityService gameEntityService, DataIDefenseBaseViewNetwork defenseBase)
        {
            if (defenseBase == null) return null;

            Dictionary<int, BuildingEntity> buildings = new Dictionary<int, BuildingEntity>();
            List<DataDefenseBuildingNetwork> defenseBuildings = defenseBase.DefenseBuildings;

            if (defenseBuildings != null && defenseBuildings.Count > 0)
            {
                for (int i = 0; i < defenseBuildings.Count; ++i)
                {
                    DataDefenseBuildingNetwork buildingData = defenseBuildings[i];
                    BuildingEntity building = gameEntityService.CreatePlayerDefenseBuilding(buildingData);

                    if (building == null)
                    {
                        GGLog.LogError("Defense Building is Null!", LogMessageType.Network);
                        continue;
                    }

                    // Keyed by ElementId, which the slot mappings refer to as BuildingId; a
                    // repeated ElementId overwrites the earlier building.
                    buildings[buildingData.BuffSystemToken.ElementId] = building;
                }
            }

            if (defenseBase.DefenseMappings.Count > 0)
            {
                List<DefenseBuildingMappingVO> buildingMappings;
                List<DefenseRatingObjMappingVO> ratingObjMappings;

                // Only the first defense mapping is used; any further entries are ignored.
                CreateMappingVOs(defenseBase.DefenseMappings[0].SlotMappings, 
                    buildings, 
                    out buildingMappings, 
                    out ratingObjMappings);

                int playerEntityId = gameEntityService.GetOwnPlayer().GameEntityToken.EntityId;
                GameEntityToken gameEntityToken = new GameEntityToken(playerEntityId, 120000000, 4);
                // This is an explicit cast, so an entity that is not a BuildingEntity throws here.
                BuildingEntity gate = (BuildingEntity)gameEntityService.GetGameEntity(gameEntityToken);

                return new DefenseLayoutMappingsVO
                {
                    Gate = gate,
                    MapId = defenseBase.DefenseMappings[0].DefenseMapXmlId,
                    RatingObjects = ratingObjMappings,
                    Buildings = buildingMappings
                };
            }

            return null;
        }
    }
}
