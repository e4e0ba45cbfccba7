/*
 * Builds the map's visual objects from a map model, keeps a registry from server model ids to the
 * views that represent them, and tracks what the player has selected: a unit, an enemy tower, an
 * enemy target, a support tool or a unit waiting to spawn. PopulateMap lays out terrain through
 * MapHelper and then creates each visual component; every created object comes back through
 * OnMapItemCreated, which registers it, records units as spawned and alive, and prepares
 * destructible non-unit objects. Gameplay code calls a "Will..." method before an action and a
 * matching "...Confirm" method once it is validated; these clear and redraw highlights, paths,
 * shooting lines and ranges on the IMapView. Removals can be deferred: MarkAsDestroyedObject
 * queues ids and RemoveDestroyedObjects drops them from the registry later. Handlers on
 * VisualEventManager are added in Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.commons.map.view;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    public class MapManager : MonoSingleton<MapManager>
    {
        /// <summary>
        /// Raised from OnMapItemCreated only for created items whose model is IDestructible, whose
        /// object has an IDestructibleView, and whose model is not an IUnitModel.
        /// </summary>
        public event Action<IVisualComponent> MapItemCreated;

        /// <summary>
        /// Identifies that a new enemy was selected. Recieves the model id of the selected or null if (de)selection has happened.
        /// </summary>
        public event Action<ServerEntityKey?> SelectedEnemyChanged;

        /// <summary>
        /// Set only by WillSelectUnit and kept after the unit is deselected, so sound switching,
        /// unit cycling and RestoreUnitDefaultRotation still find the previous unit.
        /// </summary>
        public ServerEntityKey LastSelectedUnitId { get; private set; }

        /// <summary>
        /// Taken from the unit's transform on selection and replaced by the world position of its
        /// tile if that unit is destroyed.
        /// </summary>
        public Vector3 LastSelectedUnitPosition { get; private set; }

        /// <summary>
        /// Null whenever no unit is selected; ClearSelectedUnit, OnMoveUnitConfirm,
        /// OnAttackEnemyTargetConfirm and WillSpawnUnit set it back to null.
        /// </summary>
        public IUnitView CurrentSelectedUnit { get; private set; }

        /// <summary>
        /// Assigned only by WillShowEnemyInfo; every clearing path resets it to null.
        /// </summary>
        public IEnemyWeaponView CurrentSelectedTower { get; private set; }

        private IDestructible currentSelectedEnemy;
        public IDestructible CurrentSelectedEnemy
        {
            get { return currentSelectedEnemy; }
            private set
            {
                // Reference comparison: assigning the current value again, including null over
                // null, raises no SelectedEnemyChanged event.
                if (value == currentSelectedEnemy)
                {
                    return;
                }

                currentSelectedEnemy = value;
                // A deselection passes null, so listeners get either the new enemy's id or null.
                OnSelectedEnemyChanged(currentSelectedEnemy != null ? currentSelectedEnemy.ModelUniqueId : (ServerEntityKey?)null);
            }
        }

        /// <summary>
        /// Settable from outside; within this class only WillCancelActions resets it to false.
        /// </summary>
        public bool IsAutoAttacking { get; set; }

        /// <summary>
        /// -1 means no tool is selected; Awake and ClearSelectedSupportTool restore that value.
        /// </summary>
        public int SelectedSupportToolId { get; private set; }
        /// <summary>
        /// Any id from 0 upward counts as selected, so a tool with id 0 is valid.
        /// </summary>
        public bool IsSupportToolSelected => SelectedSupportToolId > -1;
        public GridIndex SelectedSupportToolTargetTile { get; private set; }

        /// <summary>
        /// Must hold a component implementing IMapView before Awake runs; otherwise GetComponent
        /// yields null and every later MapView call throws.
        /// </summary>
        public GameObject mapView;
        public IMapView MapView;

        /// <summary>
        /// Sorted in Awake with List.Sort, so the order comes from RockPieceConfig's own
        /// comparison; WallPieces is passed on unsorted.
        /// </summary>
        public List<RockPieceConfig> RockPieces;
        public List<RockPieceConfig> WallPieces;

        /// <summary>
        /// One-shot callback stored by SpawnUnit and invoked, then cleared, by the next unit model
        /// created through OnMapItemCreated.
        /// </summary>
        private UnityAction<GameObject> unitSpawnedCallback;

        /// <summary>
        /// Filled with Dictionary.Add, so creating a second object with an id that is already
        /// registered throws ArgumentException.
        /// </summary>
        private readonly IDictionary<ServerEntityKey, IModelReference> MapObjectByModelId = new Dictionary<ServerEntityKey, IModelReference>();

        /// <summary>
        /// Note: MapItem to remove as sometimes next process is to create a new MapItem
        /// </summary>
        private readonly IList<ServerEntityKey> MapObjectsToRemove = new List<ServerEntityKey>();

        /// <summary>
        /// Starts at 1 and is applied to every unit created later, so units spawned after a speed
        /// change match the others.
        /// </summary>
        private int CurrentSpeed = 1;
        /// <summary>
        /// Holds unit ids in creation order; that order drives TrySelectNextAliveSpawnedPlayerUnit,
        /// and RemoveMapObjectByModelId takes ids out again.
        /// </summary>
        private readonly IList<ServerEntityKey> spawnedAndAliveUnits = new List<ServerEntityKey>();

        /// <summary>
        /// Tiles from the last OnCreateSupportToolTargetConfirm; emptied whenever the tool
        /// selection is cleared or retargeted.
        /// </summary>
        private readonly List<GridIndex> selectedSupportToolAffectedTiles = new List<GridIndex>();

        public override void Awake()
        {
            base.Awake();
            MapView = mapView.GetComponent<IMapView>();

            RockPieces.Sort();
            // -1 matches the "none" rule used by IsSupportToolSelected.
            SelectedSupportToolId = -1;
            // (-1, -1) marks that there is no target tile. It lies outside the grid.
            SelectedSupportToolTargetTile = new GridIndex(-1, -1);
        }

        public override void Start()
        {
            base.Start();
            // The same method groups are removed in OnDestroy, so any new subscription here needs
            // a matching removal there.
            VisualEventManager.Instance.OnUnitDestroyed += OnUnitDestroyed;
            VisualEventManager.Instance.OnWillCancelActions += OnWillCancelActions;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            VisualEventManager.Instance.OnUnitDestroyed -= OnUnitDestroyed;
            VisualEventManager.Instance.OnWillCancelActions -= OnWillCancelActions;
        }

        public void SetAnimationSpeed(int currentSpeed)
        {
            // Stored so that units created after this call get the same speed in OnMapItemCreated.
            CurrentSpeed = currentSpeed;

            for (var i = 0; i < spawnedAndAliveUnits.Count; i++)
            {
                // Uses the indexer, which throws KeyNotFoundException for an id missing from the
                // registry; objects that are not UnitView are skipped.
                var unitView = MapObjectByModelId[spawnedAndAliveUnits[i]] as UnitView;
                if (unitView != null)
                {
                    unitView.SetAnimationSpeed(currentSpeed);
                }
            }
        }

        private void OnUnitDestroyed(ServerEntityKey unitId, GridIndex tile)
        {
            // Only the last selected unit's death is recorded; other units' destruction is ignored
            // here.
            if (LastSelectedUnitId == unitId)
            {
                LastSelectedUnitPosition = MapViewUtils.GetWorldPosition(MapView, tile);
            }
        }

        private void OnWillCancelActions()
        {
            if (CurrentSelectedUnit == null)
                return;

            // Fired by VisualEventManager before actions are cancelled, so a range preview moved
            // along a planned path returns to the unit.
            CurrentSelectedUnit.ResetShootingRangePosition();
        }


        // query

        public TowerView GetAnyTower()
        {
            // Returns the first tower met while enumerating the dictionary, whose order is not
            // guaranteed, so with several towers which one comes back is unspecified.
            foreach (var mapObject in MapObjectByModelId.Values)
            {
                var towerView = mapObject as TowerView;
                if (towerView != null)
                    return towerView;
            }

            return null;
        }

        /// <summary>
        /// Linear scan that turns each tower's world position back into a grid index and compares
        /// it with the requested one; null if no tower sits on that tile.
        /// </summary>
        public TowerView GetTowerAt(GridIndex index)
        {
            foreach (var mapObject in MapObjectByModelId.Values)
            {
                var towerView = mapObject as TowerView;
                if (towerView != null)
                {
                    var towerIndex = MapViewUtils.GetGridPosition(MapView, towerView.transform.position);
                    if (towerIndex == index)
                        return towerView;
                }
            }

            return null;
        }

        /// <summary>
        /// First headquarter found in the registry, or null when none was created.
        /// </summary>
        public HeadquarterView GetHQ()
        {
            foreach (var mapObject in MapObjectByModelId.Values)
            {
                var headquarterView = mapObject as HeadquarterView;
                if (headquarterView != null)
                    return headquarterView;
            }

            return null;
        }

        public T GetMapObjectByModelId<T>(ServerEntityKey modelId)
            where T : class, IModelReference
        {
            IModelReference mapObject;
            // Returns null both for an unknown id and for an object that is not of type T, so
            // callers cannot tell the two apart.
            return MapObjectByModelId.TryGetValue(modelId, out mapObject) ? (mapObject as T) : null;
        }

        public bool RemoveMapObjectByModelId(ServerEntityKey modelId)
        {
            // Also drops the id from the alive list; the return value reports only whether the
            // registry held it.
            spawnedAndAliveUnits.Remove(modelId);
            return MapObjectByModelId.Remove(modelId);
        }

        public void MarkAsDestroyedObject(ServerEntityKey modelId)
        {
            // Duplicates are accepted; a second removal of the same id just returns false from
            // Dictionary.Remove.
            MapObjectsToRemove.Add(modelId);
        }

        /// <summary>
        /// Entries are cleared from MapObjectsToRemove after removal, so a later call does not
        /// remove the same ids again.
        /// </summary>
        public void RemoveDestroyedObjects()
        {
            for (var i = 0; i < MapObjectsToRemove.Count; i++)
            {
                RemoveMapObjectByModelId(MapObjectsToRemove[i]);
            }
            MapObjectsToRemove.Clear();
        }

        /// <summary>
        /// Matches by GridIndex equality against the list stored by
        /// OnCreateSupportToolTargetConfirm; false when no target is set.
        /// </summary>
        public bool IsSupportToolAffectedTile(GridIndex gridIndex)
        {
            // The whole list of affected tiles is checked, including the centre tile.
            return selectedSupportToolAffectedTiles.Contains(gridIndex);
        }

        public void PopulateMap(GameObject mapGameObject, IMapModel mapModel)
        {
            // Terrain is laid out first, then the components are created inside the same map
            // object, then gameplay music and ambience start.
            MapHelper.PopulateMap(mapGameObject, mapModel, new MapViewConfig { RockPieces = RockPieces, WallPieces = WallPieces });
            CreateComponents(mapGameObject, mapModel, OnMapItemCreated);
            AudioManager.Instance.PlaySingleInstance(AudioClipEnum.Music_Gameplay_Gameplay, true);
            AudioManager.Instance.PlaySingleInstance(AudioClipEnum.SFX_Combat_AtmoNeutral, true);
        }

        /// <summary>
        /// Creates one child object per VisualComponentType, named after the enum value plus "s",
        /// and places that type's models under it; SpawnUnit later looks up a child called "Units".
        /// </summary>
        private static void CreateComponents(GameObject map, IMapModel model, Action<IVisualComponent, GameObject> callback)
        {
            var mapView = map.GetComponent<MapView>();
            // Enum.GetValues returns values sorted by their underlying number, which sets the
            // order in which the groups are created.
            var visualComponentTypes = Enum.GetValues(typeof(VisualComponentType));

            for (var i = 0; i < visualComponentTypes.Length; i++)
            {
                var type = (VisualComponentType)visualComponentTypes.GetValue(i);
                // Decoration components are not created by this method.
                if (type == VisualComponentType.Decoration)
                    continue;

                var mapElement = new GameObject(type + "s");
                mapElement.transform.parent = map.transform;

                foreach (var visualComponent in model.GetVisualComponents(type))
                {
                    MapHelper.CreateObjectInsideMap(visualComponent, mapView, mapElement.transform, callback);
                }
            }
        }

        /// <summary>
        /// Every object built by MapHelper returns here, from PopulateMap and from SpawnUnit alike.
        /// </summary>
        private void OnMapItemCreated(IVisualComponent mapObjectModel, GameObject pGameObject)
        {
            IModelReference mapObject = pGameObject.GetComponent<IModelReference>();
            if (mapObject != null)
            {
                // Copies the model's id onto the view before registering it, so the view and the
                // registry use the same key.
                mapObject.ModelUniqueId = mapObjectModel.ModelUniqueId;
                MapObjectByModelId.Add(mapObject.ModelUniqueId, mapObject);
            }

            var destructibleModel = mapObjectModel as IDestructible;
            var destructibleView = pGameObject.GetComponent<IDestructibleView>();
            var unitModel = mapObjectModel as IUnitModel;
            // Units, non-destructible items and destructible models without a destructible view
            // leave early; only units get extra handling, and none of these raise MapItemCreated.
            if (destructibleModel == null || destructibleView == null || unitModel != null)
            {
                if (unitModel != null)
                {
                    if (unitSpawnedCallback != null)
                    {
                        unitSpawnedCallback(pGameObject);
                        // Cleared at once so the callback fires for exactly one unit per SpawnUnit
                        // call.
                        unitSpawnedCallback = null;
                    }

                    var castedUnitView = pGameObject.GetComponent<UnitView>();
                    if (castedUnitView != null)
                    {
                        castedUnitView.SetAnimationSpeed(CurrentSpeed);
                    }

                    // Appended at the end, so a newly spawned unit comes last when cycling through
                    // units.
                    spawnedAndAliveUnits.Add(unitModel.ModelUniqueId);
                }

                return;
            }

            var weaponModel = mapObjectModel as IWeapon;
            if (weaponModel != null)
            {
                var weaponView = pGameObject.GetComponent<IWeaponView>();
                if (weaponView != null)
                {
                    // Copies the model's hidden flag onto the weapon view so that hidden enemy
                    // weapons start hidden.
                    weaponView.SetHidden(weaponModel.IsHidden);
                }
            }

            var colorizableObject = pGameObject.GetComponent<ColorizeMaterials>();
            if (colorizableObject != null)
            {
                // Every destructible non-unit object that has ColorizeMaterials gets the map's
                // enemy colour.
                colorizableObject.SetColor(MapView.EnemyColorCode);
            }

            OnMapItemCreated(mapObjectModel);
        }

        /// <summary>
        /// Clears only the map overlays; the selection properties stay as they are.
        /// </summary>
        private void ClearUnitInfo()
        {
            MapView.UnhighlightTiles();
            MapView.HidePath();
            MapView.HideShootingLine();
            MapView.UnhighlightTarget();
        }

        private void ClearSelectedUnit()
        {
            ClearUnitInfo();
            CurrentSelectedTower = null;
            // Goes through the property setter, so an active enemy selection raises
            // SelectedEnemyChanged with null.
            CurrentSelectedEnemy = null;

            if (CurrentSelectedUnit != null)
            {
                MapView.UnhighlightUnit();
                CurrentSelectedUnit.HideShootingRange();
            }

            CurrentSelectedUnit = null;
            SpawnableUnit = null;
            // Turns off spawn tile colliders together with the pending spawn.
            SetStateOfSpawnZoneColliders(false);
        }

        private void ClearSelectedSupportTool()
        {
            MapView.UnhighlightSupportToolArea();
            SelectedSupportToolId = -1;
            // Same sentinel as in Awake: a tile outside the grid means there is no target.
            SelectedSupportToolTargetTile = new GridIndex(-1, -1);
            selectedSupportToolAffectedTiles.Clear();
        }

        private void ClearAll()
        {
            ClearSelectedUnit();
            ClearSelectedSupportTool();
        }

        #region Unit
        public void WillSelectUnit(ServerEntityKey unitId)
        {
            // Clears everything first, so on an unknown id the method returns with nothing
            // selected at all.
            ClearAll();

            IUnitView unit = GetMapObjectByModelId<IUnitView>(unitId);
            if (unit == null)
                return;

            // Sounds change only when a different unit is picked: selecting unit A twice in a row
            // plays its selected sound only the first time.
            if (LastSelectedUnitId != unit.ModelUniqueId)
            {
                IUnitView lastUnit = GetMapObjectByModelId<IUnitView>(LastSelectedUnitId);
                if(lastUnit != null)
                    AudioManager.Instance.Stop(lastUnit.IdleSound);

                AudioManager.Instance.Play(unit.SelectedSound);
                // The idle sound is stopped for the previous unit above, so at most one selected
                // unit keeps its idle sound running through this path.
                AudioManager.Instance.Play(unit.IdleSound, int.MaxValue);
            }

            CurrentSelectedUnit = unit;
            LastSelectedUnitId = CurrentSelectedUnit.ModelUniqueId;
            LastSelectedUnitPosition = unit.Object.transform.position;
            MapView.HighlightUnit(unit);
        }

        /// <summary>
        /// Gives the last selected unit when it is still spawned and alive; nothing is selected here.
        /// </summary>
        public bool TrySelectLastPlayedUnit(out ServerEntityKey unitId)
        {
            unitId = LastSelectedUnitId;
            // The id is written even when the result is false, so callers must check the return
            // value before using it.
            return spawnedAndAliveUnits.Contains(unitId);
        }

        /// <summary>
        /// Gives the living spawned unit that follows the last selected one in spawn order,
        /// wrapping round to the first.
        /// </summary>
        public bool TrySelectNextAliveSpawnedPlayerUnit(out ServerEntityKey unitId)
        {
            unitId = default(ServerEntityKey);
            if (spawnedAndAliveUnits.Count == 0)
                return false;

            // Example with [A, B, C]: last B gives index 1, (1 + 1) % 3 = 2, so C; last C wraps to
            // A; an id not in the list gives IndexOf -1, so index 0, A.
            unitId = spawnedAndAliveUnits[(spawnedAndAliveUnits.IndexOf(LastSelectedUnitId) + 1) % spawnedAndAliveUnits.Count];
            return true;
        }

        public void WillCreateTarget()
        {
            // Keeps CurrentSelectedUnit so the target is planned for the unit already selected.
            ClearUnitInfo();
            CurrentSelectedTower = null;
            CurrentSelectedEnemy = null;
        }
        #endregion

        #region Enemy
        public void WillSelectEnemyTarget()
        {
            ClearUnitInfo();
            CurrentSelectedTower = null;
            CurrentSelectedEnemy = null;
        }

        public void WillShowEnemyInfo(IEnemyWeaponView tower)
        {
            // Drops any unit or support tool selection, so only the tower is selected afterwards.
            ClearAll();
            CurrentSelectedTower = tower;
        }

        public void WillCancelActions()
        {
            // Unlike ClearAll this keeps CurrentSelectedUnit but turns the last selected unit back
            // to its default rotation.
            ClearUnitInfo();
            ClearSelectedSupportTool();
            RestoreUnitDefaultRotation();
            SetStateOfSpawnZoneColliders(false);
            SpawnableUnit = null;
            CurrentSelectedTower = null;
            CurrentSelectedEnemy = null;
            IsAutoAttacking = false;
        }

        #endregion

        #region OnMoveUnitConfirm
        public void OnMoveUnitConfirm()
        {
            // The same overlays as ClearUnitInfo are cleared even when no unit is selected.
            MapView.UnhighlightTiles();
            MapView.HidePath();
            MapView.HideShootingLine();
            MapView.UnhighlightTarget();

            if (CurrentSelectedUnit == null)
                return;
            AudioManager.Instance.Play(CurrentSelectedUnit.ConfirmSound);

            MapView.UnhighlightUnit();
            CurrentSelectedUnit.HideShootingRange();
            // LastSelectedUnitId stays set, so the moved unit can be selected again through
            // TrySelectLastPlayedUnit.
            CurrentSelectedUnit = null;
        }
        #endregion

        #region OnUnitSelectedConfirm

        public void OnUnitSelectedConfirm(IUnitModel unit)
        {
            // A confirm for a unit that is no longer selected is ignored.
            if (CurrentSelectedUnit == null || CurrentSelectedUnit.ModelUniqueId != unit.ModelUniqueId)
            {
                return;
            }

            // Tile ranges become world radii with half a tile added: a maximum range of 3 with
            // TileSize 2 gives (3 + 0.5) * 2 = 7.
            float minShootingRange = (unit.MinShootingRange + 0.5f) * MapView.TileSize;
            float maxShootingRange = (unit.MaxShootingRange + 0.5f) * MapView.TileSize;
            CurrentSelectedUnit.ShowShootingRange(minShootingRange, maxShootingRange);
        }
        #endregion

        #region OnShowEnemyInfoConfirm
        public void OnShowEnemyInfoConfirm(List<GridIndex> tilesInRangeWithShadowing)
        {
            // Tiles are highlighted before contours are built, since contours are made from the
            // tiles highlighted at that moment.
            MapView.HighlightTiles(tilesInRangeWithShadowing);
            MapView.CreateContoursForHighlightedTiles();
            AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTargetSelect);
        }
        #endregion

        #region OnCreateTargetConfirm

        public void OnCreateTargetConfirm(List<GridIndex> path, List<WeaponShadowingVO> enemiesInvolved, Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReactions)
        {
            // Enemy shot tiles are merged into one list without duplicates before the path is
            // drawn.
            List<GridIndex> shots = MergeShotsFromEnemyReactions(enemyReactions);
            MapView.ShowPath(path, shots, true);
            ShowUnitShootingRangeOnLastTile(path);

            if (enemiesInvolved != null)
            {
                for (int i = 0; i < enemiesInvolved.Count; i++)
                {
                    // Each involved enemy's tiles are highlighted in turn and one contour pass
                    // follows, so the areas show as one combined highlight.
                    MapView.HighlightTiles(enemiesInvolved[i].TilesInRangeWithShadowing);
                }
                MapView.CreateContoursForHighlightedTiles();
            }

            bool hasReactions = enemyReactions != null && enemyReactions.Count > 0;
            // Red whenever any enemy reaction entry exists, even if its shot lists are empty;
            // white otherwise.
            MapView.PathLine.vertexColor = hasReactions ? Color.red : Color.white;
            AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTargetSelect);
        }
        #endregion

        #region OnSelectEnemyTargetConfirm
        public void OnSelectEnemyTargetConfirm(IDestructible target, List<GridIndex> path, List<WeaponShadowingVO> enemiesInvolved, Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReactions)
        {
            // Set first, through the setter, so listeners learn of the new target before the
            // overlays are drawn.
            CurrentSelectedEnemy = target;
            IDestructibleView targetView = GetMapObjectByModelId<IDestructibleView>(target.ModelUniqueId);
            Vector3 source;

            // With a path the shooting line starts from the path's last tile; with no path it
            // starts from the selected unit's turret.
            if (path != null && path.Count > 0)
            {
                List<GridIndex> shots = MergeShotsFromEnemyReactions(enemyReactions);
                MapView.ShowPath(path, shots, true);
                ShowUnitShootingRangeOnLastTile(path);
                source = MapViewUtils.GetWorldPosition(MapView, path[path.Count - 1]);

                bool hasReactions = enemyReactions != null && enemyReactions.Count > 0;
                MapView.PathLine.vertexColor = hasReactions ? Color.red : Color.white;
            }
            else
            {
                source = CurrentSelectedUnit.Turret.position;
            }

            Vector3 target2 = targetView.AimPoint.position;
            MapView.ShowShootingLine(source, target2);

            if (enemiesInvolved != null)
            {
                for (int i = 0; i < enemiesInvolved.Count; i++)
                {
                    MapView.HighlightTiles(enemiesInvolved[i].TilesInRangeWithShadowing);
                }
                MapView.CreateContoursForHighlightedTiles();
            }

            MapView.HighlightTarget(targetView);

            AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTargetSelect);
        }

        /// <summary>
        /// The path must hold at least one tile because its last element is read.
        /// </summary>
        private void ShowUnitShootingRangeOnLastTile(List<GridIndex> path)
        {
            if (CurrentSelectedUnit == null)
                return;

            Vector3 lastMapPosition = MapViewUtils.GetWorldPosition(MapView, path[path.Count - 1]);
            CurrentSelectedUnit.MoveShootingRangeTo(lastMapPosition);
        }
        #endregion

        #region OnAttackEnemyTargetConfirm
        public void OnAttackEnemyTargetConfirm()
        {
            // Path, tile highlights and contours are left shown; only the line and target marker
            // go.
            MapView.HideShootingLine();
            MapView.UnhighlightTarget();

            if (CurrentSelectedUnit != null)
            {
                AudioManager.Instance.Play(CurrentSelectedUnit.ConfirmSound);
                MapView.UnhighlightUnit();
                CurrentSelectedUnit.HideShootingRange();
                CurrentSelectedUnit = null;
            }
        }
        #endregion

        #region OnEnemyDestroyedConfirm

        public void OnEnemyDestroyedConfirm(ServerEntityKey enemy)
        {
            // Restores the last selected unit's rotation whichever enemy was destroyed.
            RestoreUnitDefaultRotation();
        }

        private void RestoreUnitDefaultRotation()
        {
            // Looks up LastSelectedUnitId, so this works after CurrentSelectedUnit has been
            // cleared.
            IUnitView unit = GetMapObjectByModelId<IUnitView>(LastSelectedUnitId);
            if (unit != null)
            {
                unit.ReturnToDefaultRotation();
            }
        }
        #endregion

        #region OnWillSpawnUnit
        /// <summary>
        /// Plain data for a unit waiting to be placed on a spawn tile.
        /// </summary>
        public class UnitToSpawn
        {
            public long SpawnCostInFuel { get; set; }

            public bool CanSpawnForFuel { get; set; }

            public ServerEntityKey ModelUniqueId { get; set; }
        }

        /// <summary>
        /// Non-null between WillSpawnUnit and SpawnUnit or any clearing path.
        /// </summary>
        public UnitToSpawn SpawnableUnit { get; set; }

        public void WillSpawnUnit(ServerEntityKey unitId, bool canSpawnForFuel, long spawnCostInFuel)
        {
            ClearAll();

            CurrentSelectedUnit = null;
            SpawnableUnit = new UnitToSpawn { ModelUniqueId = unitId, CanSpawnForFuel = canSpawnForFuel, SpawnCostInFuel = spawnCostInFuel };
            // Enables the spawn tile colliders only while a spawn is pending; ClearSelectedUnit,
            // WillCancelActions and SpawnUnit turn them off.
            SetStateOfSpawnZoneColliders(true);

            Vector3 lookAtPoint = MapView.SpawnFocusPoint;
            CameraManager.Instance.SetCombatCameraTargetPoint(lookAtPoint, 0.5f, null);
        }
        #endregion

        #region SupportTool

        public void WillSelectSupportTool(int supportToolId)
        {
            // Only clears the current state; SelectedSupportToolId is set later by
            // OnSupportToolSelectedConfirm.
            ClearAll();
        }

        public void WillCreateSupportToolTarget(GridIndex gridIndex)
        {
            ClearAll();
        }

        public void WillUseSupportTool(int supportToolId)
        {

        }
        #endregion

        /// <summary>
        /// Tiles without a BoxCollider are skipped, and a null SpawnTiles list makes this a no-op.
        /// </summary>
        private void SetStateOfSpawnZoneColliders(bool status)
        {
            if(MapView.SpawnTiles != null)
            {
                for(int i = 0; i < MapView.SpawnTiles.Count; i++)
                {
                    if(MapView.SpawnTiles[i].GetComponent<BoxCollider>() != null)
                    {
                        MapView.SpawnTiles[i].GetComponent<BoxCollider>().enabled = status;
                    }
                }
            }
        }

        public void SpawnUnit(SpawnUnitConfirmVO spawnConfirmVo, GameObject map, UnityAction<GameObject> callback = null)
        {
            // Stored before anything else; OnMapItemCreated invokes it once the unit's object
            // exists.
            unitSpawnedCallback = callback;

            IVisualComponent unitModel = spawnConfirmVo.SpawnedUnit;
            if (map == null)
                  return;

            Transform unitsTransform = map.transform.Find("Units");
            // Creates the "Units" group if the map has none, so spawned units share a parent with
            // units made by CreateComponents.
            if (unitsTransform == null)
            {
                var unitsObject = new GameObject("Units");
                unitsObject.transform.parent = map.transform;
                unitsTransform = unitsObject.transform;
            }

            if (unitModel != null && unitsTransform != null)
            {
                MapHelper.CreateObjectInsideMap(unitModel, MapView as MapView, unitsTransform, OnMapItemCreated);
            }

            // The pending spawn and spawn colliders are cleared after the unit is created.
            SpawnableUnit = null;
            SetStateOfSpawnZoneColliders(false);
        }

        public void OnSupportToolSelectedConfirm(int supportToolId)
        {
            SelectedSupportToolId = supportToolId;
        }

        public void OnCreateSupportToolTargetConfirm(CreateSupportToolTargetConfirmVO vo)
        {
            SelectedSupportToolId = vo.SupportToolId;
            // Previous affected tiles are dropped first so areas from an earlier target never
            // linger.
            selectedSupportToolAffectedTiles.Clear();

            if (vo.AffectedTiles.Count > 0)
            {
                SelectedSupportToolTargetTile = vo.CenterTile;
                // The tiles are copied into this class's own list, so IsSupportToolAffectedTile
                // does not depend on the value object afterwards.
                selectedSupportToolAffectedTiles.AddRange(vo.AffectedTiles);
                MapView.HighlightSupportToolArea(selectedSupportToolAffectedTiles);
            }
            else
            {
                // An empty area counts as no target: sentinel tile and no highlight.
                SelectedSupportToolTargetTile = new GridIndex(-1, -1);
                MapView.UnhighlightSupportToolArea();
            }
        }

        public void OnUseSupportToolConfirm(UseSupportToolConfirmVO vo)
        {
            SupportToolUseStatus status = vo.Status;
            switch (status)
            {
                // Only a successful use removes the area highlight; other statuses leave it and
                // the tool selection in place.
                case SupportToolUseStatus.Success:
                    MapView.UnhighlightSupportToolArea();
                    break;
            }
        }

        public void OnStartPlayerTurn()
        {
            // A new turn drops any support tool selection carried over from the last one.
            ClearSelectedSupportTool();
        }

        private void OnMapItemCreated(IVisualComponent item)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // instance.
            var handler = MapItemCreated;
            if (handler != null) handler(item);
        }

        private void OnSelectedEnemyChanged(ServerEntityKey? enemyId)
        {
            var handler = SelectedEnemyChanged;
            if (handler != null) handler(enemyId);
        }

        public List<GridIndex> MergeShotsFromEnemyReactions(Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReactions)
        {
            // Always returns a list, empty when the input is null.
            List<GridIndex> shots = new List<GridIndex>();

            if (enemyReactions == null)
                return shots;

            foreach (KeyValuePair<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> row in enemyReactions)
            {
                List<LogicActionUtil.EnemyReaction> reactions = row.Value;
                for (int i = 0; i < reactions.Count; i++)
                {
                    List<ShotInfoVO> infoList = reactions[i].ShotInfoList;
                    for (int k = 0; k < infoList.Count; k++)
                    {
                        GridIndex nextShot = infoList[k].Tile;
                        // Keeps each tile once, in order of first appearance: shots at (1,2),
                        // (3,4), (1,2) give [(1,2), (3,4)]; the Contains check makes this
                        // quadratic in the number of shots.
                        if (!shots.Contains(nextShot)) shots.Add(nextShot);
                    }
                }
            }
            
            return shots;
        }
    }
}
