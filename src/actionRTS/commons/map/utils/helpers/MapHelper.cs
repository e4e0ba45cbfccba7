/*
 * Converts grid cells into world positions and builds a map's scene objects from its model.
 * PopulateMap creates terrain, walls, decorations and rocks in that order. When the model has a
 * defense gate, it then places one extra rock under the scene object named "Walls".
 * CreateObjectInsideMap filters out destroyed or collected objects and starts an asynchronous
 * prefab load; its completion handler parents and positions the result before calling the caller's
 * callback. Terrain materials are looked up by the current asset setting name, and the default
 * tile size is 25 world units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.commons.map.view;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.assetbundle.assetprovider;

namespace com.elroria.actionRTS.commons.map.utils.helpers
{
    public static class MapHelper
    {
        /// <summary>
        /// Returns without creating anything, and without calling the callback, when the model or
        /// its prefab name is null, when a destructible object has no health left, or when a
        /// collectible is already collected. The spawn zone animation is stopped for any unit model
        /// before the health check, so a dead unit still stops it.
        /// </summary>
        public static void CreateObjectInsideMap(IVisualComponent mapObjectModel, MapView map, Transform parent, Action<IVisualComponent, GameObject> callback)
        {
            if (mapObjectModel == null || mapObjectModel.PrefabName == null) return;

            if (mapObjectModel is IUnitModel)
            {
                map.StopSpawnZoneAnimation();
            }
            if (mapObjectModel is IDestructible && (mapObjectModel as IDestructible).IsDestructible && (mapObjectModel as IDestructible).HealthPoints <= 0)
            {
                return;
            }
            if (mapObjectModel is ICollectible && (mapObjectModel as ICollectible).IsCollected)
            {
                return;
            }

            // Units, towers, enemy weapons and collectibles load by their plain prefab name; every
            // other component goes through the setting-specific loader.
            if (mapObjectModel is IUnitModel || mapObjectModel is ITowerModel || mapObjectModel is IEnemyWeapon || mapObjectModel is ICollectible)
            {
                PrefabHelper.Instantiate(mapObjectModel.PrefabName, (prefabName, gameObject) => OnMapObjectGameObjectCreated(mapObjectModel, gameObject, parent, callback));
            }
            else
            {
                PrefabHelper.InstantiateForCurrentSetting(mapObjectModel.PrefabName, (prefabName, gameObject) => OnMapObjectGameObjectCreated(mapObjectModel, gameObject, parent, callback));
            }
        }

        /// <summary>
        /// Completion handler for both loaders. A null game object ends here, so the caller's
        /// callback only runs for objects that were actually created.
        /// </summary>
        private static void OnMapObjectGameObjectCreated(IVisualComponent mapObjectModel, GameObject gameObject, Transform parent, Action<IVisualComponent, GameObject> callback)
        {
            if (gameObject == null) return;

            // Uses the model's anchor cell and footprint size, so multi-cell objects are centred
            // over all their cells.
            var worldPosition = MapHelper.GetWorldCenterPosition(mapObjectModel.Position, mapObjectModel.Size);

            gameObject.transform.parent = parent;
            gameObject.transform.position = worldPosition;

            // Non-rock blockers get a random yaw of 0, 90, 180 or 270 degrees, because the integer
            // overload of Random.Range excludes the upper bound 4.
            if (mapObjectModel is IBlockerModel && (mapObjectModel as IBlockerModel).Type != BlockerType.Rock)
            {
                gameObject.transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 4) * 90, 0);
            }

            // The weapon's stored angle is copied only when the prefab has an IRotatableView and
            // the model is an IWeapon; otherwise the prefab keeps its own rotation.
            IRotatableView rotatableView = gameObject.GetComponent<IRotatableView>();
            IWeapon weaponModel = mapObjectModel as IWeapon;
            if (rotatableView != null && weaponModel != null)
            {
                rotatableView.RotationAngle = weaponModel.RotationAngle;
            }

            callback(mapObjectModel, gameObject);
        }

        public static Rect GetRect(GridSize size)
        {
            return MapHelper.GetRect(size, 25f);
        }

        public static Rect GetRect(GridSize size, float tileSize)
        {
            // The rect starts at the origin; for example, 10 columns by 8 rows at tile size 25
            // gives a rect 250 wide and 200 high.
            return new Rect(0f, 0f, size.Columns * tileSize, size.Rows * tileSize);
        }

        public static Vector3 GetWorldCenterPosition(GridIndex gridIndex, GridSize size)
        {
            return MapHelper.GetWorldCenterPosition(gridIndex, size, 25f);
        }

        public static Vector3 GetWorldCenterPosition(GridIndex gridIndex, GridSize size, float tileSize)
        {
            // Shifts the anchor by half of the extra cells. For example, row 2, column 3 with a
            // 2x2 size gives grid (3.5, 2.5); at tile size 25 that becomes world x = 100 and z =
            // 75.
            Vector2 gridCenterPosition = new Vector2(gridIndex.Column + (size.Columns - 1) * 0.5f, gridIndex.Row + (size.Rows - 1) * 0.5f);
            return MapHelper.GetWorldPosition(gridCenterPosition, tileSize);
        }

        public static Vector3 GetWorldPosition(Vector2 gridPosition)
        {
            return MapHelper.GetWorldPosition(gridPosition, 25f);
        }

        public static Vector3 GetWorldPosition(Vector2 gridPosition, float tileSize)
        {
            // Grid x maps to world x, grid y maps to world z, and height stays 0. Adding half a
            // tile moves the point to the cell centre, so cell (0,0) at tile size 25 lands at
            // (12.5, 0, 12.5).
            return new Vector3(gridPosition.x * tileSize, 0f, gridPosition.y * tileSize) + new Vector3(tileSize * 0.5f, 0f, tileSize * 0.5f);
        }

        public static void PopulateMap(GameObject map, IMapModel model, MapViewConfig config)
        {
            IVisualComponent defenseGate = model.GetDefenseGate();
            // Five cells in the row after the gate, from two columns left of it to two columns
            // right, are handed to the wall builder as gaps. The list stays empty when there is no
            // gate.
            var gaps = new List<GridIndex>();
            if (defenseGate != null)
            {
                int row = defenseGate.Position.Row;
                int col = defenseGate.Position.Column;
                gaps = new List<GridIndex>()
                    {
                        new GridIndex(row+1,col-2), new GridIndex(row+1,col-1), new GridIndex(row+1,col), new GridIndex(row+1,col+1), new GridIndex(row+1,col+2)
                    };
            }

            // Terrain loads asynchronously, so its object may appear after the walls, decorations
            // and rocks created by the following calls.
            CreateTerrain(map, model, config.TerrainContainer);
            CreateWalls(map, model, gaps, config.WallPieces);
            CreateDecorations(map, model);
            CreateRocks(map, model, config.RockPieces);

            if (defenseGate != null)
            {
                DefenseBaseGateRock_HACK(config); //Placed seperately from other rock pieces
            }
        }

        private static void DefenseBaseGateRock_HACK(MapViewConfig config)
        {
            // The rock prefab name comes from the first wall piece with its setting removed, so
            // WallPieces must contain at least one entry.
            string wallAssetName = config.WallPieces[0].gameObject.name;
            string coreName = AssetSettingService.Instance.RemoveSettingFromAssetName(wallAssetName);

            var walls = GameObject.Find("Walls");
            // Nothing is placed when the wall asset name is empty or when no active scene object
            // named "Walls" exists.
            if (wallAssetName == string.Empty || walls == null) return;

            // The cell is fixed and not derived from the gate's position; the resulting world
            // point is then pushed 4 units along z.
            GridIndex gateRockIndex = new GridIndex(14, 11);

            var worldPosition = MapHelper.GetWorldPosition((Vector2)gateRockIndex);
            worldPosition.z += 4;

            PrefabHelper.InstantiateForCurrentSetting(coreName, worldPosition, Quaternion.identity, (assetName, rock) => 
            {
                if (rock != null)
                {
                    rock.transform.SetParent(walls.transform);
                }
            });
        }

        /// <summary>
        /// Only anchor cells are compared. A decoration is dropped when a rating object shares its
        /// cell, or when a tower shares it, unless that tower is a hidden weapon.
        /// </summary>
        private static void CreateDecorations(GameObject map, IMapModel model)
        {
            IVisualComponent[] decorations = model.GetVisualComponents(VisualComponentType.Decoration);
            IVisualComponent[] towers = model.GetVisualComponents(VisualComponentType.Tower);
            IVisualComponent[] ratingObjects = model.GetVisualComponents(VisualComponentType.RatingObject);

            var decorationsOnGround = new List<IVisualComponent>();
            for (int i = 0; i < decorations.Length; i++)
            {
                var decoration = decorations[i];
                var decorationPosition = decoration.Position;
                bool isOccupiedByCampaignMeter = ratingObjects.Any(ratingObject => ratingObject.Position == decorationPosition);

                if (isOccupiedByCampaignMeter) continue;

                bool isOccupiedByTower = towers.Any(tower => tower.Position == decoration.Position && !(tower is IWeapon && (tower as IWeapon).IsHidden));

                if (isOccupiedByTower) continue;

                decorationsOnGround.Add(decoration);
            }

            DecorationViewBuilder.CreateDecorationsOnMap(map, decorationsOnGround);
        }

        private static void CreateRocks(GameObject map, IMapModel mapModel, List<RockPieceConfig> rockPieces)
        {
            // Entries that are not IBlockerModel, and blockers of any other type, are left out;
            // only rocks reach the rock builder.
            var blockers = mapModel.GetVisualComponents(VisualComponentType.Blocker);
            var rocks = new List<IBlockerModel>();
            for (int i = 0; i < blockers.Count(); i++)
            {
                var blocker = (blockers[i] as IBlockerModel);
                if (blocker != null && blocker.Type == BlockerType.Rock)
                {
                    rocks.Add(blocker);
                }
            }

            RockViewBuilder.CreateRocksOnMap(map, rocks, rockPieces, mapModel);
        }

        private static void CreateTerrain(GameObject map, IMapModel model, Transform parent)
        {
            PrefabHelper.Instantiate("dynamic_terrain", (prefabName, pGameObject) =>
            {
                // The captured parent is replaced inside the callback, so when none is configured
                // a "Terrain" object is created under the map the first time the prefab arrives.
                if (parent == null)
                {
                    var createParent = new GameObject { name = "Terrain" };
                    createParent.transform.parent = map.transform;
                    parent = createParent.transform;
                }

                // The terrain offset is converted with the default tile size, so it lands on a
                // cell centre.
                var worldPosition = MapHelper.GetWorldPosition((Vector2)model.Terrain.Offset);

                pGameObject.transform.parent = parent;
                pGameObject.transform.position = worldPosition;

                CustomizeTerrainForSetting(model, pGameObject);
            });
        }
        private static void CreateWalls(GameObject map, IMapModel model, IList<GridIndex> gaps, List<RockPieceConfig> wallPieces)
        {
            WallViewBuilder.CreateWallsOnMap(model.Size, wallPieces, map, gaps);
        }

        private static void CustomizeTerrainForSetting(IMapModel model, GameObject goTerrain)
        {
            // Three independent asynchronous lookups follow, named after the setting plus
            // "_Terrain_Inner", "_Terrain_Outer" and "_Rock_Decals". A missing material or child
            // path silently skips only that part.
            var setting = AssetSettingService.Instance.GetCurrentSetting().ToString();

            AssetProvider.Instance.GetAsset(setting + "_Terrain_Inner", (Material material) =>
            {
                if (material == null)
                {
                    return;
                }

                var inner = goTerrain.transform.Find("Terrain/InnerGroup");
                if (inner != null)
                {
                    // The inner group is shifted -200 on x and z and scaled to the larger map side
                    // plus 16; for example, a 20 by 30 map gives a scale of 46.
                    float adjust = 200f;
                    inner.localPosition = new Vector3(-adjust, 0, -adjust);
                    var maxSizeValue = Mathf.Max(model.Size.Rows, model.Size.Columns);

                    maxSizeValue += 16;
                    inner.localScale = new Vector3(maxSizeValue, 1, maxSizeValue);

                    Transform splatMap = goTerrain.transform.Find("Terrain/InnerGroup/Inner");
                    if (splatMap != null)
                    {
                        // The splat map chosen by map id and PVP flag is written into the
                        // material. Since it is then assigned as sharedMaterial, every renderer
                        // using that material sees the texture.
                        AssetProvider.Instance.GetSplatMapTexture(model.MapId, model.IsPVP, tex =>
                        {
                            material.SetTexture("_SplatMap01", tex);
                            splatMap.GetComponent<Renderer>().sharedMaterial = material;
                        });
                    }
                }
            });

            AssetProvider.Instance.GetAsset(setting + "_Terrain_Outer", (Material material) =>
            {
                if (material == null)
                {
                    return;
                }

                var outer = goTerrain.transform.Find("Terrain/Outer");
                if (outer != null)
                {
                    outer.GetComponent<Renderer>().sharedMaterial = material;
                }
            });

            Transform rocksContainer = goTerrain.transform.Find("RockDecals");
            if (rocksContainer != null)
            {
                // The decal material is only requested when the container has children, and it is
                // then applied to every child's renderer.
                if(rocksContainer.childCount > 0)
                {
                    AssetProvider.Instance.GetAsset(setting + "_Rock_Decals", (Material material) =>
                    {
                        if (material == null)
                        {
                            return;
                        }

                        for(int i = 0; i < rocksContainer.childCount; i ++)
                        {
                            rocksContainer.GetChild(i).GetComponent<Renderer>().sharedMaterial = material;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Upper-cases the first character and keeps the rest; strings of length 0 or 1 go through
        /// ToUpper as a whole, and null returns null.
        /// </summary>
        private static string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }
    }
}
