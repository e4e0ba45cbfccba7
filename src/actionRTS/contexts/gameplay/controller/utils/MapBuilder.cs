/*
 * Builds a grid-based MapModel for battles, PvP defense layouts and defense management, either
 * from a map or defense asset loaded through AssetProvider, from an already loaded map value
 * object, or from entities recorded in a battle log. Each builder runs the same ordered pipeline.
 * It reads the map size and version, creates the tile grid with its neighbour links, and adds the
 * terrain, blockers, buildings and towers, decorations, rating objects and spawn zones. Where it
 * applies, it then computes the tiles each tower and building reaches. The order matters because
 * later steps read what earlier ones wrote: tower and rating object heights are looked up from
 * blockers already in the map, and spawn zones and range calculations need the finished grid. The
 * asynchronous builders hand the finished map, or null when the asset cannot be loaded, to a
 * callback delegate instead of returning it.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.commons;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.gameEntity.vos.balancing;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.utils
{
    /// <summary>
    /// Stateless helper; every builder creates a fresh MapModel and fills it, so nothing is shared
    /// between calls apart from the keys handed out by MapEntityHelper.
    /// </summary>
    public static class MapBuilder
    {
        /// <summary>
        /// Receives the map rebuilt from a battle log, or null when the map asset for the id could
        /// not be loaded.
        /// </summary>
        public delegate void BuildMapFromBattleLogDelegate(MapModel model);
        
        /// <summary>
        /// Receives the map built from a map asset, or null when that asset could not be loaded.
        /// </summary>
        public delegate void BuildMapFromSODelegate(MapModel model);
        
        /// <summary>
        /// Receives the PvP map built from a defense layout asset, or null after the missing asset
        /// has been logged as an error.
        /// </summary>
        public delegate void BuildMapForPvpDelegate(MapModel model);
        
        /// <summary>
        /// Loads the map asset named "actmap" plus the id (mapId 7 gives "actmap7") and builds the
        /// map inside the load delegate, so the result only reaches the caller through callback.
        /// The allowed unit type and amount are copied unchanged onto the map.
        /// </summary>
        public static void BuildMapFromSO(IStaticDataService staticDataService, IAssetInfoService assetInfoService, int mapId, UnitType allowedUnitType,
            int allowedUnitAmount, BuildMapFromSODelegate callback)
        {
            AssetProvider.Instance.GetAsset<MapVO>("actmap" + mapId, delegate (MapVO mapVo)
            {
                // A missing asset ends the build here and the callback receives null instead of a
                // half-built map.
                if (mapVo == null)
                {
                    callback(null);
                    return;
                }
                
                MapModel map = new MapModel(false){MapId = mapId};
                
                map.AllowedUnitType = allowedUnitType;
                map.AllowedUnitAmount = allowedUnitAmount;
                
                ReadMapConfig(staticDataService, map);
                ReadMapSize(mapVo, map);
                ReadMapVersion(mapVo.VersionInfo, map);
                // The grid has to exist before the content steps, because BuildSpawnZones marks
                // tiles and the range calculations read the grid.
                CreateGrid(map);
                BuildTerrain(mapVo.Terrain, map);
                // Blockers are added before buildings and rating objects because
                // CalculateHeightLevel reads map.Blockers to place those on top of a blocker.
                BuildBlockers(staticDataService, assetInfoService, mapVo.Blockers, map);
                BuildBuildings(staticDataService, assetInfoService, mapVo.Buildings, map);
                BuildDecorations(staticDataService, assetInfoService, mapVo.Decorations, map);
                BuildRatingObjects(staticDataService, assetInfoService, mapVo.RatingObjects, map);
                BuildSpawnZones(mapVo.SpawnZones, map);
                
                // Tile ranges are computed last, once every tower, building and blocker is on the
                // map.
                CalculateAffectedAreasForTowers(map);
                CalculateAffectedAreasForBuildings(map);
                
                callback(map);
            });
        }

        /// <summary>
        /// Synchronous counterpart of BuildMapFromSO for a map value object the caller already
        /// holds. It runs the same steps in the same order, takes the id from the value object and
        /// lets the caller set the PvP flag.
        /// </summary>
        public static MapModel BuildMapFromIMapVO(IMapVO mapVo, bool isPVP, UnitType allowedUnitType, int allowedUnitAmount, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            MapModel map = new MapModel(isPVP){MapId = mapVo.Id};
            
            map.AllowedUnitType = allowedUnitType;
            map.AllowedUnitAmount = allowedUnitAmount;
            
            ReadMapConfig(staticDataService, map);
            ReadMapSize(mapVo, map);
            ReadMapVersion(mapVo.VersionInfo, map);
            CreateGrid(map);
            BuildTerrain(mapVo.Terrain, map);
            BuildBlockers(staticDataService, assetInfoService, mapVo.Blockers, map);
            BuildBuildings(staticDataService, assetInfoService, mapVo.Buildings, map);
            BuildDecorations(staticDataService, assetInfoService, mapVo.Decorations, map);
            BuildRatingObjects(staticDataService, assetInfoService, mapVo.RatingObjects, map);
            BuildSpawnZones(mapVo.SpawnZones, map);
            
            CalculateAffectedAreasForTowers(map);
            CalculateAffectedAreasForBuildings(map);

            return map;
        }
        
        /// <summary>
        /// Appends the reward buff for each index 0 through 3, so a map gains four entries in
        /// StarRewardBuffs on every call.
        /// </summary>
        private static void ReadMapConfig(IStaticDataService staticDataService, MapModel map)
        {
            //Star reward buffs
            for (int i = 0; i <= 3; i++)
            {
                map.StarRewardBuffs.Add(staticDataService.GetRewardBuff(i));
            }
        }

        /// <summary>
        /// Starts from "unknown" and replaces it only when the version string is not empty, so an
        /// empty version never ends up on the map.
        /// </summary>
        private static void ReadMapVersion(IVersionInfoVO versionInfo, MapModel map)
        {
            map.MapVersion = "unknown";
            if (!(versionInfo.Version == string.Empty))
            {
                map.MapVersion = versionInfo.Version;
            }
        }
        
        /// <summary>
        /// A zero row or column count falls back to 25. For example Rows 0 and Columns 30 gives a
        /// 25 x 30 grid, and both zero gives 25 x 25.
        /// </summary>
        private static void ReadMapSize(IMapVO mapVo, MapModel map)
        {
            map.Size = new GridSize()
            {
                Rows = mapVo.Rows == 0 ? 25 : mapVo.Rows,
                Columns = mapVo.Columns == 0 ? 25 : mapVo.Columns
            };
        }

        /// <summary>
        /// Turns each blocker node into a BlockerModel from balancing data. The node's MapObjectId
        /// only seeds the battle key, while its XmlId selects the balancing entry and asset.
        /// </summary>
        private static void BuildBlockers(IStaticDataService staticDataService, IAssetInfoService assetInfoService, List<IMapBlockerItemNodeVO> blockers, MapModel map)
        {
            for (int i = 0; i < blockers.Count; i++)
            {
                int modelId = blockers[i].MapObjectId;
                int balancingId = blockers[i].XmlId;
                int row = blockers[i].Row;
                int col = blockers[i].Col;
                int rot = blockers[i].Rot;
                int height = blockers[i].Height;
                
                BlockerModel blocker = staticDataService.GetBlockerById(balancingId, MapEntityHelper.GetNewUniqueBattleKey(modelId));
                // The asset name is chosen with the blocker's prefab variations, unlike towers and
                // buildings, which pass only the id.
                blocker.PrefabName = assetInfoService.GetAssetName(balancingId, blocker.PrefabVariations);
                blocker.Position = new GridIndex(row, col);
                blocker.RotationAngle = rot;
                
                // A FixedHeightLevel of 0 or more overrides the height stored in the node. For
                // example a fixed level of 2 always gives height 2, while -1 takes the node's
                // value.
                if (blocker.FixedHeightLevel > -1)
                {
                    blocker.HeightLevel = blocker.FixedHeightLevel;
                }
                else
                {
                    blocker.HeightLevel = height;
                }
                
                // A blocker occupies only its own position tile.
                blocker.UsedTileIndexes.Add(blocker.Position);
                map.Blockers.Add(blocker);
            }
        }
        
        /// <summary>
        /// Splits building nodes into towers and plain buildings: any balancing id whose target
        /// type is not UnitType.None becomes a TowerModel in map.Towers, and the rest become
        /// BuildingModels in map.Buildings.
        /// </summary>
        private static void BuildBuildings(IStaticDataService staticDataService, IAssetInfoService assetInfoService, List<IMapBuildingItemNodeVO> buildings, MapModel map)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                int balancingId = buildings[i].XmlId;
                UnitType targetType = staticDataService.GetTargetForBuilding(balancingId);
                GridIndex position = new GridIndex(buildings[i].Row, buildings[i].Col);
                
                if (targetType != UnitType.None)
                {
                    // Tower height comes from any blocker at the same position. This works only
                    // because BuildBlockers has already run in every builder that calls this
                    // method.
                    TowerModel tower = BuildTower(buildings[i].XmlId, MapEntityHelper.GetNewUniqueBattleKey(buildings[i].MapObjectId), position,
                        CalculateHeightLevel(position, map), buildings[i].Rot, staticDataService, assetInfoService);
                    map.Towers.Add(tower);
                }
                else
                {
                    BuildingModel building = BuildBuilding(buildings[i].XmlId, MapEntityHelper.GetNewUniqueBattleKey(buildings[i].MapObjectId), position,
                        buildings[i].Rot, staticDataService, assetInfoService);
                    map.Buildings.Add(building);
                }
            }
        }
        
        /// <summary>
        /// Shared by the map builders and CreateModel. It fills the balancing tower with position,
        /// rotation and height and then lets it recompute its occupied tiles, so
        /// UpdateUsedTileIndexes has to come after Position is set.
        /// </summary>
        private static TowerModel BuildTower(int xmlId, ServerEntityKey modelId, GridIndex position, int height, int rotation,
            IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            TowerModel tower = staticDataService.GetTowerById(xmlId, modelId);
            tower.PrefabName = assetInfoService.GetAssetName(xmlId);
            tower.Position = position;
            tower.RotationAngle = rotation;
            tower.HeightLevel = height;
            tower.UpdateUsedTileIndexes();
            return tower;
        }
        
        /// <summary>
        /// Like BuildTower but always at height 0, so a building never sits on top of a blocker.
        /// </summary>
        private static BuildingModel BuildBuilding(int xmlId, ServerEntityKey modelId, GridIndex position, int rotation,
            IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            BuildingModel building = staticDataService.GetBuildingById(xmlId, modelId);
            building.PrefabName = assetInfoService.GetAssetName(xmlId);
            building.Position = position;
            building.RotationAngle = rotation;
            building.HeightLevel = 0;
            building.UpdateUsedTileIndexes();
            return building;
        }
        
        /// <summary>
        /// Creates one DecorationModel per node at its row and column, keyed from the node's
        /// MapObjectId.
        /// </summary>
        private static void BuildDecorations(IStaticDataService staticDataService, IAssetInfoService assetInfoService, List<IMapDecorationItemNodeVO> decorations, MapModel map)
        {
            for (int i = 0; i < decorations.Count; i++)
            {
                IMapDecorationItemNodeVO node = decorations[i];
                int modelId = node.MapObjectId;
                int balancingId = node.XmlId;
                int row = node.Row;
                int col = node.Col;
                int rot = node.Rot;

                DecorationModel decoration = CreateDecorationModel(staticDataService, assetInfoService, new GridIndex(row, col), MapEntityHelper.GetNewUniqueBattleKey(modelId), rot, balancingId);
                map.Decorations.Add(decoration);
            }
        }

        /// <summary>
        /// Rating objects, like towers, take their height from a blocker at the same position, so
        /// they need map.Blockers filled first.
        /// </summary>
        private static void BuildRatingObjects(IStaticDataService staticDataService, IAssetInfoService assetInfoService,
            List<IMapRatingObjectItemNodeVO> ratingObjects, MapModel map)
        {
            for (int i = 0; i < ratingObjects.Count; i++)
            {
                int row = ratingObjects[i].Row;
                int col = ratingObjects[i].Col;
                int modelId = ratingObjects[i].MapObjectId;
                int balancingId = ratingObjects[i].XmlId;
                
                RatingObjectModel ratingObject = BuildRatingObject(balancingId, MapEntityHelper.GetNewUniqueBattleKey(modelId), new GridIndex(row, col),
                    CalculateHeightLevel(new GridIndex(row, col), map), staticDataService, assetInfoService);
                map.RatingObjects.Add(ratingObject);
            }
        }
        
        /// <summary>
        /// Shared by the rating object loop, CreateModel and CreateDefenseModelFromStaticData. The
        /// result occupies exactly one tile, its position.
        /// </summary>
        private static RatingObjectModel BuildRatingObject(int balancingId, ServerEntityKey modelId, GridIndex position,
            int height, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            RatingObjectModel ratingObject = staticDataService.GetRatingObjectById(balancingId, modelId);
            ratingObject.Position = position;
            ratingObject.PrefabName = assetInfoService.GetAssetName(balancingId);
            ratingObject.HeightLevel = height;
            ratingObject.UsedTileIndexes.Add(ratingObject.Position);
            return ratingObject;
        }

        /// <summary>
        /// Creates one SpawnZoneModel per node. Each zone gathers tiles from one or more rectangles
        /// given by a start row and column plus a size.
        /// </summary>
        private static void BuildSpawnZones(List<IMapSpawnZoneItemNodeVO> spawnZones, MapModel map)
        {
            for (int index = 0; index < spawnZones.Count; index++)
            {
                SpawnZoneModel spawnZone = new SpawnZoneModel(MapEntityHelper.GetNewUniqueBattleKey());
                spawnZone.IsDefault = spawnZones[index].Default;
                
                for (int i = 0; i < spawnZones[index].SpawnZoneTiles.Count; i++)
                {
                    int row = spawnZones[index].SpawnZoneTiles[i].Row;
                    int col = spawnZones[index].SpawnZoneTiles[i].Col;
                    int rows = spawnZones[index].SpawnZoneTiles[i].Rows;
                    int columns = spawnZones[index].SpawnZoneTiles[i].Columns;
                    
                    // Covers rows row through row + rows - 1 and columns col through col + columns
                    // - 1. For example Row 2, Col 3, Rows 2, Columns 1 marks tiles (2,3) and
                    // (3,3).
                    for (int x = row; x < rows + row; x++)
                    {
                        for (int y = col; y < columns + col; y++)
                        {
                            // Tiles that hold null are skipped, so they are neither flagged as
                            // spawners nor listed in the zone.
                            if (map.Tiles[x, y] != null)
                            {
                                map.Tiles[x, y].IsSpawner = true;
                                spawnZone.TilesInZone.Add(map.Tiles[x, y].Position);
                            }
                        }
                    }
                }
                
                // The focus tile is optional; without it FocusTile keeps whatever the new
                // SpawnZoneModel holds.
                if (spawnZones[index].SpawnZoneFocusTile != null)
                {
                    int row = spawnZones[index].SpawnZoneFocusTile.Row;
                    int column = spawnZones[index].SpawnZoneFocusTile.Column;
                    spawnZone.FocusTile = new GridIndex(row, column);
                }
                
                map.SpawnZones.Add(spawnZone);
                
                // The index is overwritten for each default zone, so when several are marked
                // default the last one in the list is selected.
                if (spawnZone.IsDefault)
                {
                    map.SelectedSpawnZoneIndex = index;
                }
            }

            // If no default zone set the index and it is still negative, the first zone is
            // selected.
            if (map.SelectedSpawnZoneIndex < 0)
            {
                map.SelectedSpawnZoneIndex = 0;
            }
        }
        
        /// <summary>
        /// Rebuilds a replay map from the asset plus the entity list saved with the battle. Only
        /// decorations come from the asset; blockers, towers, buildings, units, terrain and spawn
        /// zones come from battleModels. The allowed unit type and amount are looked up by the saga
        /// map level stored in the log.
        /// </summary>
        public static void BuildMapFromBattleLog(int mapId, IStaticDataService staticDataService, IAssetInfoService assetInfoService, 
            BattleLogLocalData battleLog, List<IBattleEntity> battleModels, BuildMapFromBattleLogDelegate callback)
        {
            AssetProvider.Instance.GetAsset<MapVO>("actmap" + mapId, delegate (MapVO mapVo)
            {
                if (mapVo == null)
                {
                    callback(null);
                    return;
                }
                
                MapModel map = new MapModel(false){MapId = mapId};
                
                map.AllowedUnitType = staticDataService.GetAllowedUnitTypeForSagaMapLevel(battleLog.SagaMapLevelId);
                map.AllowedUnitAmount = staticDataService.GetAllowedUnitAmountForSagaMapLevel(battleLog.SagaMapLevelId);
                
                ReadMapConfig(staticDataService, map);
                ReadMapSize(mapVo, map);
                ReadMapVersion(mapVo.VersionInfo, map);
                CreateGrid(map);
                BuildDecorations(staticDataService, assetInfoService, mapVo.Decorations, map);
                // Decorations come from the asset because DistributeModels has no decoration
                // branch.
                DistributeModels(battleModels, map);

                callback(map);
            });
        }
        
        /// <summary>
        /// Sorts each logged entity into the matching map list. The first matching type check wins
        /// and the loop moves on, and entities that match none of the branches, or fail their
        /// condition, are left out.
        /// </summary>
        private static void DistributeModels(List<IBattleEntity> battleModels, MapModel map)
        {
            for (int index = 0; index < battleModels.Count; index++)
            {
                IBattleEntity battleModel = battleModels[index];

                BlockerModel blockerModel = battleModel as BlockerModel;

                // Indestructible blockers are kept whatever their health; destructible ones only
                // while their health is above 0.
                if (blockerModel != null && (!blockerModel.IsDestructible || blockerModel.HealthPoints > 0))
                {
                    map.Blockers.Add(blockerModel);
                    continue;
                }

                TowerModel towerModel = battleModel as TowerModel;

                if (towerModel != null && towerModel.HealthPoints > 0)
                {
                    map.Towers.Add(towerModel);
                    continue;
                }

                UnitModel unitModel = battleModel as UnitModel;

                // Only units that have been spawned and are not dead are put back on the map.
                if (unitModel != null && unitModel.IsSpawned && !unitModel.IsDead)
                {
                    map.Units.Add(unitModel);
                    continue;
                }

                BuildingModel buildingModel = battleModel as BuildingModel;

                if (buildingModel != null && buildingModel.HealthPoints > 0)
                {
                    map.Buildings.Add(buildingModel);
                    continue;
                }

                RatingObjectModel ratingObject = battleModel as RatingObjectModel;

                // Rating objects and terrain are taken without any health check, and a later
                // terrain entity replaces an earlier one.
                if (ratingObject != null)
                {
                    map.RatingObjects.Add(ratingObject);
                    continue;
                }

                TerrainModel terrainModel = battleModel as TerrainModel;

                if (terrainModel != null)
                {
                    map.Terrain = terrainModel;
                    continue;
                }

                SpawnZoneModel spawnZone = battleModel as SpawnZoneModel;

                if (spawnZone != null)
                {
                    map.SpawnZones.Add(spawnZone);
                    // The selected zone is recorded by its position in map.SpawnZones. For example
                    // a selected zone added as the third entry gives index 2, and a later selected
                    // zone overrides it.
                    if (spawnZone.IsSelected)
                    {
                        map.SelectedSpawnZoneIndex = map.SpawnZones.Count - 1;
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads the defense layout asset named "actdefense" plus the id, builds the slot grid from
        /// it and places the logged battle entities as the defenses. The allowed unit type comes
        /// from the asset's string and the amount from the caller.
        /// </summary>
        public static void BuildMapForPvPFromBattleLog(int mapId, int allowedUnitCount, IStaticDataService staticDataService,
            IAssetInfoService assetInfoService, List<IBattleEntity> battleModels, BuildMapForPvpDelegate callback)
        {
            AssetProvider.Instance.GetAsset<DefenseMapVO>("actdefense" + mapId, delegate (DefenseMapVO mapVo)
            {
                if (mapVo == null)
                {
                    GGLog.LogError("Unable to load the asset for defense layout: actdefense" + mapId, LogMessageType.Assets);
                    callback.Invoke(null);
                    return;
                }

                MapModel map = new MapModel(true);

                map.MapId = mapId;
                map.AllowedUnitType = BalancingNamesConverter.GetUnitTypeForString(mapVo.AllowedUnitType);
                map.AllowedUnitAmount = allowedUnitCount;

                ReadMapSize(mapVo, map);
                ReadMapVersion(mapVo.VersionInfo, map);
                CreateGrid(map, mapVo, staticDataService);
                BuildTerrain(mapVo.Terrain, map);
                BuildSpawnZones(mapVo.SpawnZones, map);
                // Slot objects from the layout are placed first, so that BuildPvpBuildings can
                // then remove any decoration sharing a position with a logged entity.
                BuildPvpDecorations(map, mapVo, staticDataService, assetInfoService);
                BuildPvpBuildings(map, battleModels, staticDataService);

                CalculateAffectedAreasForTowers(map);
                CalculateAffectedAreasForBuildings(map);

                callback.Invoke(map);
            });
        }

        /// <summary>
        /// Same as BuildMapForPvPFromBattleLog, except that the defenses are created from building
        /// mappings, each tied to a layout slot by its slot id, instead of from logged entities.
        /// </summary>
        public static void BuildMapForPvP(int mapId, List<PvpBuildingMappingVO> bildingMappings, int allowedUnitCount,
            IStaticDataService staticDataService, IAssetInfoService assetInfoService, BuildMapForPvpDelegate callback)
        {
            AssetProvider.Instance.GetAsset<DefenseMapVO>("actdefense" + mapId, delegate (DefenseMapVO mapVo)
            {
                if (mapVo == null)
                {
                    GGLog.LogError("Unable to load the asset for defense layout: actdefense" + mapId, LogMessageType.Assets);
                    callback.Invoke(null);
                    return;
                }

                MapModel map = new MapModel(true);

                map.MapId = mapId;
                map.AllowedUnitType = BalancingNamesConverter.GetUnitTypeForString(mapVo.AllowedUnitType);
                map.AllowedUnitAmount = allowedUnitCount;

                ReadMapSize(mapVo, map);
                ReadMapVersion(mapVo.VersionInfo, map);
                CreateGrid(map, mapVo, staticDataService);
                BuildTerrain(mapVo.Terrain, map);
                BuildSpawnZones(mapVo.SpawnZones, map);
                BuildPvpDecorations(map, mapVo, staticDataService, assetInfoService);
                BuildPvpBuildings(map, mapVo, bildingMappings, staticDataService, assetInfoService);

                CalculateAffectedAreasForTowers(map);
                CalculateAffectedAreasForBuildings(map);

                callback.Invoke(map);
            });
        }
        
        /// <summary>
        /// Synchronous form of the mapping-based PvP build for a defense layout the caller already
        /// holds.
        /// </summary>
        public static MapModel BuildMapForPvP(IDefenseMapVO mapVo, List<PvpBuildingMappingVO> bildingMappings,
            IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            MapModel map = new MapModel(true);

            map.MapId = mapVo.Id;
            map.AllowedUnitType = BalancingNamesConverter.GetUnitTypeForString(mapVo.AllowedUnitType);

            ReadMapSize(mapVo, map);
            ReadMapVersion(mapVo.VersionInfo, map);
            CreateGrid(map, mapVo, staticDataService);
            BuildTerrain(mapVo.Terrain, map);
            BuildSpawnZones(mapVo.SpawnZones, map);
            BuildPvpDecorations(map, mapVo, staticDataService, assetInfoService);
            BuildPvpBuildings(map, mapVo, bildingMappings, staticDataService, assetInfoService);

            CalculateAffectedAreasForTowers(map);
            CalculateAffectedAreasForBuildings(map);

            return map;
        }

        /// <summary>
        /// Places the static object set in each layout slot that has a MapObjectXmlId above 0. Each
        /// one gets a fresh battle key and a height from any blocker already in the map at that
        /// slot.
        /// </summary>
        private static void BuildPvpDecorations(MapModel map, IDefenseMapVO vo, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            for (int i = 0; i < vo.DefenseSlots.Count; i++)
            {
                IDefenseSlotItemNodeVO slotVo = vo.DefenseSlots[i];
                
                if (slotVo.MapObjectXmlId > 0)
                {
                    GridIndex position = new GridIndex(slotVo.Row, slotVo.Col);
                    int height = CalculateHeightLevel(position, map);
                    ServerEntityKey modelId = MapEntityHelper.GetNewUniqueBattleKey();
                    IVisualComponent model = CreateDefenseModelFromStaticData(slotVo.MapObjectXmlId, modelId, slotVo.Row, slotVo.Col, slotVo.Rot, height, staticDataService, assetInfoService);
                    map.AddVisualComponent(model);
                }
            }
        }

        /// <summary>
        /// Adds every logged entity that is an IVisualComponent and removes decorations at the same
        /// position, so a defense replaces what the layout put there. Entities of other kinds are
        /// skipped.
        /// </summary>
        private static void BuildPvpBuildings(MapModel map, List<IBattleEntity> battleModels, IStaticDataService staticDataService)
        {
            for (int i = 0; i < battleModels.Count; i++)
            {
                IBattleEntity battleModel = battleModels[i];

                IVisualComponent model = battleModel as IVisualComponent;

                if (model == null)
                {
                    continue;
                }

                map.Decorations.RemoveAll(decoration => decoration.Position == model.Position);
                map.AddVisualComponent(model);

                // When several gates appear, the last one processed becomes map.DefenseGate.
                if (staticDataService.IsDefenseGate(model.BalancingId))
                {
                    map.DefenseGate = model;
                }
            }
        }

        /// <summary>
        /// Matches each mapping to the layout slot whose MapObjectId equals its SlotId. Mappings
        /// without a matching slot are skipped. The rest become models at the slot's row and column
        /// with the mapping's rotation and final property values.
        /// </summary>
        private static void BuildPvpBuildings(MapModel map, IDefenseMapVO vo, List<PvpBuildingMappingVO> bildingMappings, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            for (int i = 0; i < bildingMappings.Count; i++)
            {
                PvpBuildingMappingVO buildingVo = bildingMappings[i];
                IDefenseSlotItemNodeVO slot = vo.DefenseSlots.Find(defenseSlot => defenseSlot.MapObjectId == buildingVo.SlotId);
                
                if (slot == null)
                    continue;

                // The battle key is derived from the slot id, so a slot yields the same key input
                // each time it is rebuilt.
                ServerEntityKey modelId = MapEntityHelper.GetNewUniqueBattleKey(buildingVo.SlotId);
                int balancingId = buildingVo.BuildingLevelXmlId;
                int row = slot.Row;
                int col = slot.Col;
                GridIndex position = new GridIndex(row, col);
                
                //Clear decoration if exists. 
                map.Decorations.RemoveAll(decoration => decoration.Position == position);
                
                //Create model
                IVisualComponent model = CreateModel(modelId, position, CalculateHeightLevel(position, map), buildingVo.Rotation, balancingId, buildingVo.FinalValues, staticDataService, assetInfoService);
                // CreateModel returns null for ids that are not a tower, gate, barrier or rating
                // object; these are logged as a warning and left off the map.
                if (model != null)
                {
                    //In case a user placed a decoration over a existing tower, the decoration should be cleared
                    map.Decorations.RemoveAll(decoration => decoration.Position == model.Position);
                    
                    //Add model to the map
                    map.AddVisualComponent(model);

                    if (staticDataService.IsDefenseGate(model.BalancingId))
                    {
                        map.DefenseGate = model;
                    }
                }
                else
                {
                    GGLog.LogWarning("Unknown pvp building. Balancing Id: " + balancingId, LogMessageType.GameLogic);
                }
            }
        }
        
        /// <summary>
        /// Picks the model kind from balancing classification in a fixed order: tower or gate, then
        /// barrier, then rating object. An id that fits none gives null. Only towers receive the
        /// property values; barriers and rating objects ignore them.
        /// </summary>
        private static IVisualComponent CreateModel(ServerEntityKey modelId, GridIndex position, int height, int rotation, int xmlId, 
            List<InventoryValueVO> propertyValues, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            //Tower
            if (staticDataService.IsDefenseTower(xmlId) || staticDataService.IsDefenseGate(xmlId))
            {
                TowerModel tower = BuildTower(xmlId, modelId, position, height, rotation, staticDataService, assetInfoService);
                
                //The gate is a tower
                if (staticDataService.IsDefenseGate(xmlId))
                {
                    tower.PrefabName = tower.PrefabName + "_pvp";
                }
                
                //Attributes / Weapons
                for (int i = 0; i < propertyValues.Count; i++)
                {
                    InventoryValueVO value = propertyValues[i];

                    switch (value.XmlId)
                    {
                        case 101003005:
                            tower.ShootingAngle = (int)value.Value;
                            break;
                        case 101003003:
                            tower.MinShootingRange = (int)value.Value;
                            break;
                        case 101003004:
                            tower.MaxShootingRange = (int)value.Value;
                            break;
                        case 101003007:
                            tower.DamagePower = (int)value.Value;
                            break;
                        case 101000004:
                            tower.SupportToolPoints = (int)value.Value;
                            break;
                        // Setting max health also refills the current health to that maximum and
                        // makes the tower destructible, so towers without this entry keep their
                        // balancing health and destructibility.
                        case 101003006:
                            tower.MaxHealthPoints = (int)value.Value;
                            tower.HealthPoints = tower.MaxHealthPoints;
                            tower.IsDestructible = true;
                            break;
                    }
                }
                
                return tower;
            }
            //Barrier
            if (staticDataService.IsDefenseBarrier(xmlId))
            {
                return BuildBuilding(xmlId, modelId, position, rotation, staticDataService, assetInfoService);
            }
            //Rating Object
            if (staticDataService.IsRatingObject(xmlId))
            {
                return BuildRatingObject(xmlId, modelId, position, height, staticDataService, assetInfoService);
            }

            return null;
        }
        
        /// <summary>
        /// Builds the layout for defense management. It fills the slot grid, terrain, spawn zones
        /// and static slot objects but adds no defenses and computes no tower ranges. The allowed
        /// unit amount is set to int.MaxValue.
        /// </summary>
        public static MapModel BuildMapForDefenseMngt(int mapId, DefenseMapVO vo, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            MapModel map = new MapModel(true);
            map.MapId = mapId;
            map.AllowedUnitType = BalancingNamesConverter.GetUnitTypeForString(vo.AllowedUnitType);
            map.AllowedUnitAmount = int.MaxValue;

            ReadMapSize(vo, map);
            ReadMapVersion(vo.VersionInfo, map);
            CreateGrid(map, vo, staticDataService);
            BuildTerrain(vo.Terrain, map);
            BuildSpawnZones(vo.SpawnZones, map);
            BuildStaticItems(map, vo, staticDataService, assetInfoService);

            return map;
        }
        
        /// <summary>
        /// Same slot loop as BuildPvpDecorations, but typed to the concrete DefenseMapVO.
        /// </summary>
        private static void BuildStaticItems(MapModel map, DefenseMapVO vo, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            int count = vo.DefenseSlots.Count;
            for (int i = 0; i < count; i++)
            {
                IDefenseSlotItemNodeVO slotVo = vo.DefenseSlots[i];
                if (slotVo.MapObjectXmlId > 0)
                {
                    int height = CalculateHeightLevel(new GridIndex(slotVo.Row, slotVo.Col), map);
                    IVisualComponent model = CreateDefenseModelFromStaticData(slotVo.MapObjectXmlId, MapEntityHelper.GetNewUniqueBattleKey(), slotVo.Row, slotVo.Col, slotVo.Rot, height, staticDataService, assetInfoService);
                    map.AddVisualComponent(model);
                }
            }
        }
        
        /// <summary>
        /// Wraps a stored building entity in a DefenseTowerModel after classifying its level id as
        /// tower, barrier, mine or gate, checked in that order with the first match winning. A null
        /// entity or an unclassified id gives null, and the unclassified case is also logged as an
        /// error.
        /// </summary>
        public static IVisualComponent CreateDefenseModelFromEntity(BuildingEntity buildingEntity, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            if (buildingEntity == null)
                return null;

            DefenseType? realDefenseType = null;

            if (staticDataService.IsDefenseTower(buildingEntity.BuildingLevelId))
            {
                realDefenseType = DefenseType.Tower;
            }
            else if (staticDataService.IsDefenseBarrier(buildingEntity.BuildingLevelId))
            {
                realDefenseType = DefenseType.Barrier;
            }
            else if (staticDataService.IsDefenseMine(buildingEntity.BuildingLevelId))
            {
                realDefenseType = DefenseType.Mine;
            }
            else if (staticDataService.IsDefenseGate(buildingEntity.BuildingLevelId))
            {
                realDefenseType = DefenseType.Gate;
            }

            if (realDefenseType == null)
            {
                GGLog.LogError("Invalid entity component for id " + buildingEntity.BuildingLevelId, LogMessageType.GameLogic);
                return null;
            }

            DefenseTowerModel towerModel = new DefenseTowerModel(buildingEntity)
            {
                PrefabName = assetInfoService.GetAssetName(buildingEntity.BuildingLevelId),
                DefenseType = realDefenseType.Value
            };
            
            //Extended stats
            towerModel.TargetType = staticDataService.GetTargetForBuilding(buildingEntity.BuildingLevelId);
            towerModel.IsIgnoringShadowing = staticDataService.IsIgnoringShadowing(buildingEntity.BuildingId);
            // The size comes from the entity rather than from balancing data.
            towerModel.Size = buildingEntity.BuildingSize;

            // Gates again use the "_pvp" prefab variant, as in CreateModel.
            if (realDefenseType == DefenseType.Gate && realDefenseType != null)
            {
                towerModel.PrefabName = towerModel.PrefabName + "_pvp";
            }

            return towerModel;
        }
        
        /// <summary>
        /// Convenience overload that places the model at row 0, column 0 with rotation and height 0
        /// under a fresh battle key.
        /// </summary>
        public static IVisualComponent CreateDefenseModelFromStaticData(int balancingId, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            return CreateDefenseModelFromStaticData(balancingId, MapEntityHelper.GetNewUniqueBattleKey(), 0, 0, 0, 0, staticDataService, assetInfoService);
        }

        /// <summary>
        /// Creates the static slot object for a balancing id, checked in order as decoration,
        /// blocker, then rating object. Other ids are logged and give null. The height argument is
        /// used only for rating objects; blockers take their fixed height level or 0, and
        /// decorations always sit at 0.
        /// </summary>
        public static IVisualComponent CreateDefenseModelFromStaticData(int balancingId, ServerEntityKey modelId, int row, int column, int rotation, int height, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
        {
            GridIndex position = new GridIndex(row, column);
            if (staticDataService.IsDecoration(balancingId))
            {
                return CreateDecorationModel(staticDataService, assetInfoService, position, modelId, rotation, balancingId);
            }
            if (staticDataService.IsBlocker(balancingId))
            {
                BlockerModel blocker = staticDataService.GetBlockerById(balancingId, modelId);
                // Unlike BuildBlockers, the asset name here is chosen without prefab variations.
                blocker.PrefabName = assetInfoService.GetAssetName(balancingId);
                blocker.Position = position;
                blocker.RotationAngle = rotation;

                if (blocker.FixedHeightLevel > -1)
                {
                    blocker.HeightLevel = blocker.FixedHeightLevel;
                }
                else
                {
                    blocker.HeightLevel = 0;
                }

                blocker.UsedTileIndexes.Add(blocker.Position);

                return blocker;
            }
            if (staticDataService.IsRatingObject(balancingId))
            {
                return BuildRatingObject(balancingId, modelId, position, height, staticDataService, assetInfoService);
            }

            GGLog.LogError("Invalid static component for id " + balancingId, LogMessageType.GameLogic);

            return null;
        }

        /// <summary>
        /// Same 25-tile fallback as the IMapVO overload, for defense layouts.
        /// </summary>
        private static void ReadMapSize(IDefenseMapVO vo, MapModel map)
        {
            map.Size = new GridSize()
            {
                Rows = vo.Rows == 0 ? 25 : vo.Rows,
                Columns = vo.Columns == 0 ? 25 : vo.Columns
            };
        }

        /// <summary>
        /// Builds the grid for a defense layout in three passes: slot tiles from the layout, plain
        /// ground tiles for every cell still empty, then neighbour lists. Neighbours must come
        /// last, because FindAdjacentTiles leaves out null cells and would otherwise produce
        /// incomplete lists.
        /// </summary>
        public static void CreateGrid(MapModel map, IDefenseMapVO vo, IStaticDataService staticDataService)
        {
            map.Tiles = new TileModel[map.Size.Rows, map.Size.Columns];

            int count = vo.DefenseSlots.Count;
            for (int i = 0; i < count; i++)
            {
                IDefenseSlotItemNodeVO slotVo = vo.DefenseSlots[i];
                                
                //Assign tile as defense slot
                map.Tiles[slotVo.Row, slotVo.Col] = new TileModel(MapEntityHelper.GetNewUniqueBattleKey(slotVo.MapObjectId))
                {
                    Position = new GridIndex(slotVo.Row, slotVo.Col),
                    Type = TileType.Ground,
                    DefaultRot = slotVo.Rot,
                    AutoDefensePreferredItem = slotVo.AutoDefenseXmlId,
                    AutoDefensePriority = slotVo.Priority,
                    AllowedDefenseBalancingIds = GetAllowedDefenses(slotVo, staticDataService)
                };
                
                //Needs to have a at least one defense to be a slot
                if (map.Tiles[slotVo.Row, slotVo.Col].AllowedDefenseBalancingIds.Count > 0)
                {
                    map.Tiles[slotVo.Row, slotVo.Col].IsSlot = true;
                    // Only the first allowed defense decides the tile's DefenseType; tower is
                    // checked first, then rating object, then mine or barrier as Other, and
                    // anything else becomes None.
                    int defenseId = map.Tiles[slotVo.Row, slotVo.Col].AllowedDefenseBalancingIds[0];

                    if (staticDataService.IsDefenseTower(defenseId))
                    {
                        map.Tiles[slotVo.Row, slotVo.Col].DefenseType = DefenseStorageItemType.Tower;
                    }
                    else if (staticDataService.IsRatingObject(defenseId))
                    {
                        map.Tiles[slotVo.Row, slotVo.Col].DefenseType = DefenseStorageItemType.RatingObject;
                    }
                    else if (staticDataService.IsDefenseMine(defenseId) || staticDataService.IsDefenseBarrier(defenseId))
                    {
                        map.Tiles[slotVo.Row, slotVo.Col].DefenseType = DefenseStorageItemType.Other;
                    }
                    else
                    {
                        map.Tiles[slotVo.Row, slotVo.Col].DefenseType = DefenseStorageItemType.None;
                    }
                }
                else
                {
                    // A slot entry with no allowed defenses keeps its tile settings but does not
                    // count as a slot.
                    map.Tiles[slotVo.Row, slotVo.Col].IsSlot = false;
                    map.Tiles[slotVo.Row, slotVo.Col].DefenseType = DefenseStorageItemType.None;
                }
            }

            int rows = map.Tiles.GetLength(0);
            int columns = map.Tiles.GetLength(1);

            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < columns; col++)
                {
                    if (map.Tiles[row, col] == null)
                    {
                        map.Tiles[row, col] = new TileModel(MapEntityHelper.GetNewUniqueBattleKey())
                        {
                            IsSlot = false,
                            Position = new GridIndex(row, col),
                            Type = TileType.Ground,
                        };
                    }
                }
            }
            
            for (int curRow = 0; curRow < rows; curRow++)
            {
                for (int curColumn = 0; curColumn < columns; curColumn++)
                {
                    List<TileModel> adjacentTiles = FindAdjacentTiles(map.Tiles[curRow, curColumn], map);
                    map.Tiles[curRow, curColumn].Neighbors = adjacentTiles;
                }
            }
        }
        
        /// <summary>
        /// Looks up the slot's balancing entry by the node's XmlId and copies the XmlIds of its
        /// allowed defenses in order. A missing entry or a null list gives an empty list, which
        /// CreateGrid treats as "not a slot".
        /// </summary>
        private static List<int> GetAllowedDefenses(IDefenseSlotItemNodeVO slotVo, IStaticDataService staticDataService)
        {
            int slotId = slotVo.XmlId;
            IDefenseslotItemNodeVO defenseSlot = staticDataService.GetDefenseSlotById(slotId);
            if (defenseSlot == null)
                return new List<int>();

            List<int> retVal = new List<int>();
            
            if (defenseSlot.Alloweddefenses != null)
            {
                int alloweddefensesCount = defenseSlot.Alloweddefenses.Count;
                for (int i = 0; i < alloweddefensesCount; i++)
                {
                    retVal.Add(defenseSlot.Alloweddefenses[i].XmlId);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Fills every cell with a fresh ground tile before linking neighbours, so each tile gets
        /// its full set of two to four neighbours.
        /// </summary>
        public static void CreateGrid(MapModel map)
        {
            map.Tiles = new TileModel[map.Size.Rows, map.Size.Columns];

            for (int curRow = 0; curRow < map.Tiles.GetLength(0); curRow++)
            {
                for (int curColumn = 0; curColumn < map.Tiles.GetLength(1); curColumn++)
                {
                    map.Tiles[curRow, curColumn] = new TileModel(MapEntityHelper.GetNewUniqueBattleKey())
                    {
                        Position = new GridIndex(curRow, curColumn),
                        Type = TileType.Ground
                    };
                }
            }

            int rows = map.Tiles.GetLength(0);
            int columns = map.Tiles.GetLength(1);

            for (int curRow = 0; curRow < rows; curRow++)
            {
                for (int curColumn = 0; curColumn < columns; curColumn++)
                {
                    List<TileModel> adjacentTiles = FindAdjacentTiles(map.Tiles[curRow, curColumn], map);
                    map.Tiles[curRow, curColumn].Neighbors = adjacentTiles;
                }
            }
        }

        /// <summary>
        /// The terrain is one model with a fresh battle key, carrying the asset name and a row and
        /// column offset taken from the node.
        /// </summary>
        private static void BuildTerrain(IMapTerrainNodeVO terrainNode, MapModel map)
        {
            int rowOffset = terrainNode.RowOffset;
            int columnOffset = terrainNode.ColumnOffset;
            string terrainAsset = terrainNode.AssetName;

            map.Terrain = new TerrainModel(MapEntityHelper.GetNewUniqueBattleKey())
            {
                PrefabName = terrainAsset,
                Offset = new GridIndex(rowOffset, columnOffset)
            };
        }

        /// <summary>
        /// Falls back to no random rotation and zero variations when the balancing data has no
        /// entry for the id. The variation count is passed to the asset lookup and stored on the
        /// model.
        /// </summary>
        private static DecorationModel CreateDecorationModel(IStaticDataService staticDataService, IAssetInfoService assetInfoService, GridIndex position, ServerEntityKey serverEntityKey, int defaultRotation, int balancingId)
        {
            IDecorationItemNodeVO decorationItem = staticDataService.GetDecoration(balancingId);
            bool randomRotation = decorationItem != null ? decorationItem.RandomRotation : false;
            int variations = decorationItem != null ? decorationItem.Variations : 0;
                        
            DecorationModel decoration = new DecorationModel(serverEntityKey)
            {
                PrefabName = assetInfoService.GetAssetName(balancingId, variations),
                Position = position,
                HeightLevel = 0,
                DefaultRotation = defaultRotation,
                RandomRotation = randomRotation,
                PrefabVariations = variations
            };

            decoration.UsedTileIndexes.Add(position);
            return decoration;
        }

        /// <summary>
        /// Collects the orthogonal neighbours in the order row below, row above, column right,
        /// column left, skipping indexes outside the grid and null cells. For example a corner tile
        /// at (0,0) in a filled grid gets only (1,0) and (0,1).
        /// </summary>
        private static List<TileModel> FindAdjacentTiles(TileModel tile, MapModel map)
        {
            List<TileModel> neighbours = new List<TileModel>();

            if (tile.Position.Row + 1 <= map.Tiles.GetLength(0) - 1)
            {
                if (map.Tiles[tile.Position.Row + 1, tile.Position.Column] != null)
                {
                    neighbours.Add(map.Tiles[tile.Position.Row + 1, tile.Position.Column]);
                }
            }

            if (tile.Position.Row - 1 >= 0)
            {
                if (map.Tiles[tile.Position.Row - 1, tile.Position.Column] != null)
                {
                    neighbours.Add(map.Tiles[tile.Position.Row - 1, tile.Position.Column]);
                }
            }

            if (tile.Position.Column + 1 <= map.Tiles.GetLength(1) - 1)
            {
                if (map.Tiles[tile.Position.Row, tile.Position.Column + 1] != null)
                {
                    neighbours.Add(map.Tiles[tile.Position.Row, tile.Position.Column + 1]);
                }
            }

            if (tile.Position.Column - 1 >= 0)
            {
                if (map.Tiles[tile.Position.Row, tile.Position.Column - 1] != null)
                {
                    neighbours.Add(map.Tiles[tile.Position.Row, tile.Position.Column - 1]);
                }
            }

            return neighbours;
        }

        /// <summary>
        /// Stores on each tower the grid indexes that MapUtils reports as in range. It needs the
        /// grid and all blockers and towers placed first.
        /// </summary>
        public static void CalculateAffectedAreasForTowers(MapModel map)
        {
            List<ITowerModel> towers = map.Towers;
            for (int i = 0; i < towers.Count; i++)
            {
                ITowerModel tower = towers[i];
                List<GridIndex> tilesInRange = MapUtils.CalculateTilesInRange(tower, map);
                tower.TilesInRange = tilesInRange;
            }
        }

        /// <summary>
        /// Same range calculation as for towers, for every plain building in map.Buildings.
        /// </summary>
        public static void CalculateAffectedAreasForBuildings(MapModel map)
        {
            List<BuildingModel> buildings = map.Buildings;
            for (int i = 0; i < buildings.Count; i++)
            {
                BuildingModel building = buildings[i];
                List<GridIndex> tilesInRange = MapUtils.CalculateTilesInRange(building, map);
                building.TilesInRange = tilesInRange;
            }
        }
        
        /// <summary>
        /// Returns the top of the first blocker found at exactly this index, its HeightLevel plus
        /// its Height, or 0 when no blocker sits there. For example a blocker at HeightLevel 1 with
        /// Height 2 puts an object at that tile on level 3.
        /// </summary>
        private static int CalculateHeightLevel(GridIndex index, MapModel map)
        {
            for (int i = 0; i < map.Blockers.Count; i++)
            {
                BlockerModel blocker = map.Blockers[i];
                if (blocker.Position == index)
                    return blocker.HeightLevel + blocker.Height;
            }
            return 0;
        }
    }
}
