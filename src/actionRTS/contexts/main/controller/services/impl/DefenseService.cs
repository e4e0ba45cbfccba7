/*
 * Keeps the editable defense layout for the own player's base, along with the storage of placeable
 * items and the per-level placement limits. Init builds one template map per layout id found in
 * balancing data, each loaded from an asset by callback. SetActiveLayout clones a template, fills
 * storage from the player's defense buildings and limits from static data, and places mapped
 * items. It then clones the result into the current layout that the editing methods change.
 * Assigning CurrentLayout rebuilds the grid caches, shot shadowing and storage statuses.
 * activeLayout holds the last saved state: RestoreSavedLayout copies it back, and
 * CurrentLayoutSavedOnServerSide replaces it with the current layout.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
	using com.elroria.actionRTS.balancing.gen.enums;
	using com.elroria.actionRTS.balancing.gen.vos;
	using com.elroria.actionRTS.commons.model;
	using com.elroria.actionRTS.contexts.gameplay.controller.utils;
	using com.elroria.actionRTS.contexts.gameplay.enums;
	using com.elroria.actionRTS.contexts.gameplay.model.map;
	using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
	using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
	using com.elroria.actionRTS.contexts.main.enums;
	using com.elroria.actionRTS.contexts.main.model;
	using com.elroria.actionRTS.contexts.main.model.defense;
	using com.elroria.actionRTS.contexts.main.model.defense.impl;
	using com.elroria.actionRTS.contexts.main.vos;
	using com.elroria.actionRTS.entities;
	using com.elroria.actionRTS.entities.serializable.vos;
	using com.elroria.assetbundle.assetprovider;
	using com.elroria.gameEntity.model;
	using com.elroria.gameEntity.vos.balancing.items;
	using com.elroria.ggLog;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class DefenseService : IDefenseService
	{
		/// <summary>
		/// The layout id is appended to this prefix to form the asset name, so layout id 5 loads
		/// the asset named "actdefense5".
		/// </summary>
		public const string DefenseLayoutAssetPrefix = "actdefense";

		/// <summary>
		/// Passed to BalancingModel.GetItemsByIdMask in Init to select the defense map balancing
		/// entries whose MapId values become the layout ids.
		/// </summary>
		private const int DefenseMapIdMask = 100000028;
		/// <summary>
		/// Buff PropertyID that InitRequirementsModel reads as the tower limit for the player's
		/// level. The next two constants give the rating object limit and the limit for all other
		/// item types.
		/// </summary>
		private const int DefenseTowerLimitPropertyId = 101003020;
		private const int DefenseRatingObjectLimitPropertyId = 101003022;
		private const int DefenseOtherLimitPropertyId = 101003021;
		/// <summary>
		/// Balancing id of the rating object. InitStorageModel creates two models with it, and
		/// mapped rating objects are taken from the storage entry with this id.
		/// </summary>
		private const int RatingObjectBalancingId = 111000000;

		// dynamic data
		protected List<int> layoutIds;
		/// <summary>
		/// Template maps keyed by map id, filled only when each asset callback succeeds. They are
		/// never edited: SetActiveLayout works on a clone.
		/// </summary>
		protected Dictionary<int, IMapModel> layouts;

		/// <summary>
		/// Last saved layout. It is never assigned to CurrentLayout directly, only cloned, so edits
		/// to the current layout never reach it.
		/// </summary>
		protected IMapModel activeLayout;
		/// <summary>
		/// Backing field, read directly while the caches are built. Assign through CurrentLayout so
		/// that caches, shadowing and statuses follow.
		/// </summary>
		private IMapModel _currentLayout;

		/// <summary>
		/// Slot lists per balancing id, filled lazily by GetSuitableSlotsFromCurrentLayout. They
		/// are reset on every CurrentLayout assignment because the tiles belong to the replaced
		/// layout.
		/// </summary>
		protected Dictionary<int, List<ITileModel>> suitableSlots;
		/// <summary>
		/// Set true by SetActiveLayout, restore and server save. Edits to the current layout set it
		/// false.
		/// </summary>
		protected bool isSaved;

		/// <summary>
		/// Grid of [row, column] holding each placed tower, rating object or other item only at its
		/// anchor Position, not at every used tile. A null cell counts as an empty slot.
		/// </summary>
		protected IVisualComponent[,] gridItemsCache;
		/// <summary>
		/// Grid of blockers at their positions and of the gate at every used tile inside the map.
		/// Placing and moving items never change it.
		/// </summary>
		protected IVisualComponent[,] gridBlockersCache;

		#region Injects

		[Inject]
		public BalancingModel BalancingModel { get; set; }

		[Inject]
		public DefenseStorageModel DefenseStorageModel { get; set; }

		[Inject]
		public DefenseRequirementsModel DefenseRequirementsModel { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public IAssetInfoService AssetInfoService { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		#endregion

		/// <summary>
		/// The setter order matters: the caches must exist before shadowing, because the shot
		/// blocker search reads them, and statuses come last.
		/// </summary>
		protected IMapModel CurrentLayout
		{
			get
			{
				return this._currentLayout;
			}
			set
			{
				this._currentLayout = value;

				this.suitableSlots = new Dictionary<int, List<ITileModel>>();

				this.PopulateGridCacheFromCurrentLayout();

				this.CalculateShadowingForCurrentLayout();

				this.UpdateStorageStatuses();
			}
		}

		/// <summary>
		/// Both grids are allocated fresh at the layout size. Iterating backwards means that, when
		/// two components share a cell, the one earlier in the array is written last and wins.
		/// </summary>
		private void PopulateGridCacheFromCurrentLayout()
		{
			this.gridItemsCache = new IVisualComponent[this._currentLayout.Size.Rows, this._currentLayout.Size.Columns];
			this.gridBlockersCache = new IVisualComponent[this._currentLayout.Size.Rows, this._currentLayout.Size.Columns];

			IVisualComponent[] visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.Tower);

			for (int i = visualComponents.Length - 1; i >= 0; i--)
			{
				IVisualComponent visualComponent = visualComponents[i];
				this.gridItemsCache[visualComponent.Position.Row, visualComponent.Position.Column] = visualComponent;
			}

			visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.RatingObject);

			for (int i = visualComponents.Length - 1; i >= 0; i--)
			{
				IVisualComponent visualComponent = visualComponents[i];
				this.gridItemsCache[visualComponent.Position.Row, visualComponent.Position.Column] = visualComponent;
			}

			visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.Blocker);

			for (int i = visualComponents.Length - 1; i >= 0; i--)
			{
				IVisualComponent visualComponent = visualComponents[i];
				this.gridBlockersCache[visualComponent.Position.Row, visualComponent.Position.Column] = visualComponent;
			}

			IVisualComponent gate = this.CurrentLayout.GetDefenseGate();
			List<GridIndex> usedTilesIndex = gate.GetUsedTileIndexes();

			for (int i = 0; i < usedTilesIndex.Count; i++)
			{
				GridIndex gridIndex = usedTilesIndex[i];
				// Gate tiles past the last row or column are skipped. Without this check a gate
				// reaching beyond the map edge would throw an index error.
				if (gridIndex.Row < this.CurrentLayout.Size.Rows && gridIndex.Column < this.CurrentLayout.Size.Columns)
				{
					this.gridBlockersCache[gridIndex.Row, gridIndex.Column] = gate;
				}
			}
		}

		/// <summary>
		/// Resets both collections, then starts one asset load per layout id. layouts is filled
		/// only when each load's callback runs.
		/// </summary>
		public void Init()
		{
			this.layoutIds = new List<int>();
			this.layouts = new Dictionary<int, IMapModel>();

			List<IDefensemapItemNodeVO> mapItemNodeVOs = this.BalancingModel.GetItemsByIdMask<IDefensemapItemNodeVO>(DefenseMapIdMask);

			for (int i = 0; i < mapItemNodeVOs.Count; i++)
			{
				this.layoutIds.Add(mapItemNodeVOs[i].MapId);
			}

			for (int i = 0; i < this.layoutIds.Count; i++)
			{
				// Each layout is requested separately. A layout is usable by SetActiveLayout only
				// after its callback has stored it, since the dictionary indexer there throws for
				// a missing key.
				this.CreateDefenseMapFromStaticData(this.layoutIds[i]);
			}
		}

		private void CreateDefenseMapFromStaticData(int layoutId)
		{
			string defenseLayoutAsset = DefenseLayoutAssetPrefix + layoutId;

			// A null asset is logged and the layout id stays without a template.
			AssetProvider.Instance.GetAsset<DefenseMapVO>(defenseLayoutAsset, delegate(DefenseMapVO defenseMapVo)
			{
				if (defenseMapVo != null)
				{
					this.BuildLayoutFromFile(layoutId, defenseMapVo);
				}
				else
				{
					GGLog.LogError("Unable to load the asset for defense layout: " + defenseLayoutAsset, LogMessageType.Assets);
				}
			});
		}

		private void BuildLayoutFromFile(int layoutId, DefenseMapVO vo)
		{
			// MapBuilder builds the template from the asset. A null result is dropped silently,
			// leaving no entry for that id.
			MapModel buildingWorldModel = MapBuilder.BuildMapForDefenseMngt(layoutId, vo, this.StaticDataService, this.AssetInfoService);

			if (buildingWorldModel != null)
			{
				this.layouts[layoutId] = buildingWorldModel;
			}
		}

		/// <summary>
		/// Called when defense mngt is opened.
		/// </summary>
		public void SetActiveLayout(DefenseLayoutMappingsVO mappings)
		{
			// Cloning keeps the template untouched, so the same map can be opened again from a
			// clean state.
			this.activeLayout = (IMapModel)this.layouts[mappings.MapId].Clone();

			// Storage and requirements must exist before mapping: MapUserModelsOnActiveLayout
			// takes models from storage, and PlaceItem increments the requirement entry of each
			// placed type, which must be present.
			this.InitStorageModel(mappings.Gate, this.GameEntityService.GetOwnPlayer().PlayerBase.DefenseBuildings);
			this.InitRequirementsModel();

			this.MapUserModelsOnActiveLayout(mappings);

			// Used tiles and ranges are computed once on the active layout because mapping placed
			// items with calculateTiles false. The clone below then carries them.
			this.CalculateAffectedTiles(this.activeLayout as MapModel);

			// A second clone separates the editable layout from the saved one, and the setter
			// builds the caches and shadowing for it.
			this.CurrentLayout = (IMapModel)this.activeLayout.Clone();
			this.isSaved = true;
		}

		/// <summary>
		/// Casts the layout to MapModel and recomputes shadowing for every tower in its list and
		/// then for the gate.
		/// </summary>
		private void CalculateShadowingForCurrentLayout()
		{
			MapModel mapModel = this.CurrentLayout as MapModel;

			List<ITowerModel> towers = mapModel.Towers;
			for (int i = 0; i < towers.Count; i++)
			{
				this.CalculateShadowingForTowerInCurrentLayout(towers[i]);
			}

			ITowerModel gateTower = mapModel.DefenseGate as ITowerModel;
			this.CalculateShadowingForTowerInCurrentLayout(gateTower);
		}

		/// <summary>
		/// Only DefenseTowerModel instances get shadowing; any other model, or null, is skipped. A
		/// tower targeting Both gets separate Air and Land tile sets.
		/// </summary>
		private void CalculateShadowingForTowerInCurrentLayout(ITowerModel tower)
		{
			DefenseTowerModel item = tower as DefenseTowerModel;
			if (item == null)
			{
				return;
			}

			switch (tower.TargetType)
			{
				case UnitType.Both:
					this.CalculateShadowingForTowerInCurrentLayout(item, UnitType.Air);
					this.CalculateShadowingForTowerInCurrentLayout(item, UnitType.Land);
					break;

				case UnitType.Air:
					this.CalculateShadowingForTowerInCurrentLayout(item, UnitType.Air);
					break;

				case UnitType.Land:
					this.CalculateShadowingForTowerInCurrentLayout(item, UnitType.Land);
					break;
			}
		}

		/// <summary>
		/// Air targets ignore obstacles, so the shadowed Air set is the full range. The Land set is
		/// MapUtils' shadowing of the range against the shot blockers found in the current layout.
		/// </summary>
		private void CalculateShadowingForTowerInCurrentLayout(DefenseTowerModel item, UnitType targetType)
		{
			switch (targetType)
			{
				case UnitType.Air:
					item.SetTilesInRangeWithShadowing(UnitType.Air, item.TilesInRange);
					break;

				case UnitType.Land:
					List<IDestructible> destructiblesInRange = this.GetShotBlockersInsideRangeFromCurrentLayout(item);
					List<GridIndex> shadowingTiles = MapUtils.CalculateTilesInRangeWithShadowing(item, item.TilesInRange, destructiblesInRange, null);

					item.SetTilesInRangeWithShadowing(UnitType.Land, shadowingTiles);
					break;
			}
		}

		/// <summary>
		/// Scans the square around the tower center that is clamped to the map, keeping cells that
		/// hold an item or blocker inside the shooting angle. For a center of (4.5, 6.0) and range
		/// 3, rows run from ceil(4.5)-3=2 to floor(4.5)+3=7 and columns from 3 to 9.
		/// </summary>
		private List<IDestructible> GetShotBlockersInsideRangeFromCurrentLayout(ITowerModel tower)
		{
			if (tower == null)
			{
				return new List<IDestructible>();
			}

			Vector2 center = MapUtils.CalculateCenter(tower);
			int maxShootingRange = tower.MaxShootingRange;

			GridSize mapSize = this.CurrentLayout.Size;

			int startRow = Math.Max(Mathf.CeilToInt(center.x) - maxShootingRange, 0);
			int endRow = Math.Min(Mathf.FloorToInt(center.x) + maxShootingRange, mapSize.Rows - 1);
			int startCol = Math.Max(Mathf.CeilToInt(center.y) - maxShootingRange, 0);
			int endCol = Math.Min(Mathf.FloorToInt(center.y) + maxShootingRange, mapSize.Columns - 1);

			List<IDestructible> shotBlockers = new List<IDestructible>();

			for (int row = startRow; row <= endRow; row++)
			{
				for (int col = startCol; col <= endCol; col++)
				{
					IDestructible item = this.gridItemsCache[row, col] as IDestructible;
					IDestructible blocker = this.gridBlockersCache[row, col] as IDestructible;

					if (item == null && blocker == null)
					{
						continue;
					}

					// The angle test uses the cell's row and column as a point, matching the (row,
					// column) center returned by MapUtils.CalculateCenter.
					bool isInsideAngle = MapUtils.IsInsideShootingAngle(new Vector2(row, col), center, tower.RotationAngle, tower.ShootingAngle);

					if (isInsideAngle)
					{
						// The tower never blocks itself. The Contains check stops a multi-tile
						// component such as the gate, which fills many blocker cells, from being
						// listed more than once.
						if (item != null && item.ModelUniqueId != tower.ModelUniqueId && !shotBlockers.Contains(item))
						{
							shotBlockers.Add(item);
						}
						if (blocker != null && blocker.ModelUniqueId != tower.ModelUniqueId && !shotBlockers.Contains(blocker))
						{
							shotBlockers.Add(blocker);
						}
					}
				}
			}

			return shotBlockers;
		}

		/// <summary>
		/// Recomputes used tiles and range for every tower in the given layout and for its gate. It
		/// works on any MapModel, not only the current layout.
		/// </summary>
		protected void CalculateAffectedTiles(MapModel layout)
		{
			List<ITowerModel> towers = layout.Towers;
			for (int i = 0; i < towers.Count; i++)
			{
				ITowerModel towerModel = towers[i];
				this.CalculateAffectedTilesFor(towerModel, layout);
			}

			ITowerModel gateTower = layout.DefenseGate as ITowerModel;
			this.CalculateAffectedTilesFor(gateTower, layout);
		}

		/// <summary>
		/// Rebuilds the used tiles as the rectangle from Position over Size: a 2x2 tower at (3,4)
		/// uses (3,4), (3,5), (4,4) and (4,5). The range is then computed from these tiles and the
		/// layout.
		/// </summary>
		private void CalculateAffectedTilesFor(ITowerModel towerModel, MapModel layout)
		{
			if (towerModel == null)
			{
				return;
			}

			GridIndex initialPosition = towerModel.Position;

			towerModel.UsedTileIndexes.Clear();

			for (int row = 0; row < towerModel.Size.Rows; row++)
			{
				for (int col = 0; col < towerModel.Size.Columns; col++)
				{
					towerModel.UsedTileIndexes.Add(new GridIndex(initialPosition.Row + row, initialPosition.Column + col));
				}
			}

			towerModel.TilesInRange = MapUtils.CalculateTilesInRange(towerModel, layout);
		}

		/// <summary>
		/// Replaces the requirements with limits from the buffs for the player's current level. A
		/// buff value of 3.9 becomes a limit of 3 through the int cast. A type without a matching
		/// buff gets no entry, and a repeated property id makes Dictionary.Add throw.
		/// </summary>
		private void InitRequirementsModel()
		{
			this.DefenseRequirementsModel.Requirements = new Dictionary<DefenseStorageItemType, DefenseRequirementItemModel>();
			int currentLevel = this.GameEntityService.GetOwnPlayer().GetCurrentLevel();

			List<IBuffNodeVO> buffs = this.StaticDataService.GetDefenseRequirementsForLevel(currentLevel);

			int count = buffs.Count;
			for (int i = 0; i < count; i++)
			{
				IBuffNodeVO buff = buffs[i];

				if (buff.PropertyID == DefenseTowerLimitPropertyId)
				{
					this.DefenseRequirementsModel.Requirements.Add(DefenseStorageItemType.Tower, new DefenseRequirementItemModel()
					{
						Type = DefenseStorageItemType.Tower,
						RequiredAmount = (int)buff.Value
					});
				}
				else if (buff.PropertyID == DefenseRatingObjectLimitPropertyId)
				{
					this.DefenseRequirementsModel.Requirements.Add(DefenseStorageItemType.RatingObject, new DefenseRequirementItemModel()
					{
						Type = DefenseStorageItemType.RatingObject,
						RequiredAmount = (int)buff.Value
					});
				}
				else if (buff.PropertyID == DefenseOtherLimitPropertyId)
				{
					this.DefenseRequirementsModel.Requirements.Add(DefenseStorageItemType.Other, new DefenseRequirementItemModel()
					{
						Type = DefenseStorageItemType.Other,
						RequiredAmount = (int)buff.Value
					});
				}
			}
		}

		/// <summary>
		/// Rebuilds storage from the player's buildings. Models are grouped by balancing id, so
		/// buildings at the same level share one storage entry whose asset and type come from its
		/// first model.
		/// </summary>
		private void InitStorageModel(BuildingEntity gateEntity, List<BuildingEntity> defenseBuildings)
		{
			IVisualComponent gateModel = this.CreateModelFromEntity(gateEntity);

			this.DefenseStorageModel.Gate = gateModel;
			this.DefenseStorageModel.DefenseItems = new List<DefenseStorageItemModel>();

			// populate UserModelComponents
			Dictionary<int, List<IVisualComponent>> userModelComponents = new Dictionary<int, List<IVisualComponent>>();
			// Every building is converted, including ones placed in the layout. Models that are on
			// the map are removed from their entry's available set when PlaceItem places them.
			int count = defenseBuildings.Count;
			for (int i = 0; i < count; i++)
			{
				IVisualComponent visualComponent = this.CreateModelFromEntity(defenseBuildings[i]);

				if (userModelComponents.ContainsKey(visualComponent.BalancingId))
				{
					userModelComponents[visualComponent.BalancingId].Add(visualComponent);
				}
				else
				{
					List<IVisualComponent> visualComponents = new List<IVisualComponent>();
					visualComponents.Add(visualComponent);
					userModelComponents.Add(visualComponent.BalancingId, visualComponents);
				}
			}

			foreach (KeyValuePair<int, List<IVisualComponent>> pair in userModelComponents)
			{
				List<IVisualComponent> visualComponents = pair.Value;
				int level = this.StaticDataService.GetBuildingLevel(pair.Key).Level;

				DefenseStorageItemModel storageItem = new DefenseStorageItemModel()
				{
					AssetName = visualComponents[0].PrefabName,
					BalancingId = pair.Key,
					Type = this.GetTypeForModel(visualComponents[0] as IDefenseItemModel),
					Status = DefenseStorageItemStatus.Available,
					Level = level
				};

				storageItem.AddItems(visualComponents);
				this.DefenseStorageModel.DefenseItems.Add(storageItem);
			}

			// add rating objects
			List<IVisualComponent> ratingObjectComponents = new List<IVisualComponent>();
			// Exactly two rating object models are always offered, with level 0, whatever the
			// player owns.
			ratingObjectComponents.Add(this.CreateModelFromBalancingId(RatingObjectBalancingId));
			ratingObjectComponents.Add(this.CreateModelFromBalancingId(RatingObjectBalancingId));
			DefenseStorageItemModel darkalloyItem = new DefenseStorageItemModel()
			{
				AssetName = ratingObjectComponents[0].PrefabName,
				BalancingId = ratingObjectComponents[0].BalancingId,
				Type = DefenseStorageItemType.RatingObject,
				Status = DefenseStorageItemStatus.Available,
				Level = 0
			};

			darkalloyItem.AddItems(ratingObjectComponents);
			this.DefenseStorageModel.DefenseItems.Add(darkalloyItem);
		}

		private IVisualComponent CreateModelFromEntity(BuildingEntity building)
		{
			return MapBuilder.CreateDefenseModelFromEntity(building, this.StaticDataService, this.AssetInfoService);
		}

		private IVisualComponent CreateModelFromBalancingId(int balancingId)
		{
			return MapBuilder.CreateDefenseModelFromStaticData(balancingId, this.StaticDataService, this.AssetInfoService);
		}

		/// <summary>
		/// Tower and RatingObject map to their storage types, and every other defense type,
		/// including Barrier and Mine, maps to Other. A model that is not an IDefenseItemModel is
		/// logged and yields Unknown.
		/// </summary>
		private DefenseStorageItemType GetTypeForModel(IDefenseItemModel defenseModel)
		{
			if (defenseModel == null)
			{
				GGLog.LogError("Type not specified for visualcomponent: null", LogMessageType.GameLogic);
				return DefenseStorageItemType.Unknown;
			}

			if (defenseModel.DefenseType == DefenseType.Tower)
			{
				return DefenseStorageItemType.Tower;
			}

			if (defenseModel.DefenseType == DefenseType.RatingObject)
			{
				return DefenseStorageItemType.RatingObject;
			}

			return DefenseStorageItemType.Other;
		}

		/// <summary>
		/// Places the server mapping onto activeLayout without touching the grid caches or
		/// computing tiles. Buildings use their stored models, slots and rotations. Rating objects
		/// take any available model from their storage entry, and the gate is placed last.
		/// </summary>
		private void MapUserModelsOnActiveLayout(DefenseLayoutMappingsVO mappings)
		{
			int length = mappings.Buildings.Count;
			for (int i = 0; i < length; i++)
			{
				// place all user towers and shield generators
				IVisualComponent model = this.FindModelForEntity(mappings.Buildings[i].Building);

				// A building missing from storage, or whose slot id is not found, is skipped
				// without error.
				if (model != null)
				{
					IDefenseStorageItemModel storageItem = this.GetDefenseStorageItem(model.BalancingId);
					ITileModel slot = this.GetSlotFromActiveLayout(mappings.Buildings[i].SlotId);
					if (slot != null)
					{
						this.PlaceItem(storageItem, slot, false, this.activeLayout, model, mappings.Buildings[i].Rotation);
					}
				}
			}

			length = mappings.RatingObjects.Count;
			for (int i = 0; i < length; i++)
			{
				// place all user rating objects
				IDefenseStorageItemModel storageItem = this.GetDefenseStorageItem(RatingObjectBalancingId);
				ITileModel slot = this.GetSlotFromActiveLayout(mappings.RatingObjects[i].SlotId);

				if (slot != null && storageItem != null)
				{
					this.PlaceItem(storageItem, slot, false, this.activeLayout);
				}
			}

			BuildingEntity gateEntity = mappings.Gate;
			IVisualComponent gateModel = this.FindModelForEntity(gateEntity);

			// place gate
			this.PlaceGate(gateModel, this.activeLayout);
		}

		/// <summary>
		/// Sets the gate on the layout and anchors it at the first slot whose allowed ids contain
		/// the gate's building id. Its used tiles are then set as the rectangle of its size from
		/// that anchor. A non-MapModel layout or a non-DefenseTowerModel gate leaves the layout
		/// unchanged.
		/// </summary>
		private void PlaceGate(IVisualComponent gateVisualComponent, IMapModel layout)
		{
			MapModel mapLayout = layout as MapModel;
			if (mapLayout == null)
			{
				return;
			}

			DefenseTowerModel gate = gateVisualComponent as DefenseTowerModel;
			if (gate == null)
			{
				return;
			}

			mapLayout.DefenseGate = gate;

			int gateBalancingId = gate.BalancingId;
			// Slots list building ids rather than level-specific balancing ids, so the gate's id
			// is converted before matching.
			int gateAllowedId = this.ConvertToTileAllowedId(gateBalancingId);

			GridIndex slotIndex = new GridIndex();

			List<ITileModel> slots = layout.GetSlotTiles();
			int ssl = slots.Count;
			for (int i = 0; i < ssl; i++)
			{
				if (slots[i].AllowedDefenseBalancingIds.Contains(gateAllowedId))
				{
					slotIndex = slots[i].Position;
					break;
				}
			}

			gate.Position = slotIndex;
			gate.UsedTileIndexes = new List<GridIndex>();
			for (int row = 0; row < gate.Size.Rows; row++)
			{
				for (int col = 0; col < gate.Size.Columns; col++)
				{
					gate.UsedTileIndexes.Add(new GridIndex(slotIndex.Row + row, slotIndex.Column + col));
				}
			}
		}

		/// <summary>
		/// Builds the entity key from the building's tokens and returns the available model with
		/// that key from the storage entry for its BuildingLevelId. Failing that, it returns the
		/// storage gate if its key matches, and otherwise null.
		/// </summary>
		private IVisualComponent FindModelForEntity(BuildingEntity building)
		{
			if (building == null)
			{
				return null;
			}

			ServerEntityKey entityId = new ServerEntityKey(building.GameEntityToken, building.ParentEntityToken);

			int length = this.DefenseStorageModel.DefenseItems.Count;
			for (int i = 0; i < length; i++)
			{
				DefenseStorageItemModel storageItem = this.GetDefenseStorageItem(building.BuildingLevelId) as DefenseStorageItemModel;

				IVisualComponent availableItem;
				if (storageItem != null && storageItem.TryGetAvailableItem(entityId, out availableItem))
				{
					return availableItem;
				}
			}

			if (this.DefenseStorageModel.Gate.ModelUniqueId == entityId)
			{
				return this.DefenseStorageModel.Gate;
			}

			return null;
		}

		public IMapModel GetCurrentLayout()
		{
			return this.CurrentLayout;
		}

		/// <summary>
		/// The setter rebuilds the caches from a fresh clone of the saved layout. Storage and
		/// counts are then recomputed from what that layout contains.
		/// </summary>
		public void RestoreSavedLayout()
		{
			this.CurrentLayout = this.activeLayout.Clone() as IMapModel;

			this.ResetStorageAndRequirementsModel();

			this.isSaved = true;
		}

		/// <summary>
		/// Only the saved copy changes here. The current layout, caches and storage stay as they
		/// are, so editing can continue.
		/// </summary>
		public void CurrentLayoutSavedOnServerSide()
		{
			this.activeLayout = this.CurrentLayout.Clone() as IMapModel;
			this.isSaved = true;
		}

		public bool CurrentLayoutIsSaved()
		{
			return this.isSaved;
		}

		/// <summary>
		/// Returns a new list over the same storage item objects, so callers can reorder it without
		/// affecting storage.
		/// </summary>
		public List<IDefenseStorageItemModel> GetDefenseStorageItems()
		{
			List<IDefenseStorageItemModel> storage = new List<IDefenseStorageItemModel>();

			int count = this.DefenseStorageModel.DefenseItems.Count;
			for (int i = 0; i < count; i++)
			{
				storage.Add(this.DefenseStorageModel.DefenseItems[i]);
			}

			return storage;
		}

		public List<IDefenseRequirementItemModel> GetDefenseRequirements()
		{
			List<IDefenseRequirementItemModel> requirements = new List<IDefenseRequirementItemModel>();

			foreach (KeyValuePair<DefenseStorageItemType, DefenseRequirementItemModel> pair in this.DefenseRequirementsModel.Requirements)
			{
				requirements.Add(pair.Value);
			}

			return requirements;
		}

		/// <summary>
		/// Adds a model to the entry with its balancing id. A new entry starts as
		/// LayoutLimitReached when its type's requirement reports fulfilled. An existing AllUsed
		/// entry returns to Available because it now has one more model.
		/// </summary>
		public void AddDefenseStorageItem(IVisualComponent item)
		{
			DefenseStorageItemModel storageItem = this.DefenseStorageModel.DefenseItems.FirstOrDefault(existingDefenseStorage => existingDefenseStorage.BalancingId == item.BalancingId);

			if (storageItem == null)
			{
				DefenseStorageItemType storageType = this.GetTypeForModel(item as IDefenseItemModel);
				IDefenseRequirementItemModel requirement = this.GetDefenseRequirementFor(storageType);
				int level = this.StaticDataService.GetBuildingLevel(item.BalancingId).Level;

				storageItem = new DefenseStorageItemModel()
				{
					AssetName = item.PrefabName,
					BalancingId = item.BalancingId,
					Type = storageType,
					Status = requirement != null && requirement.IsFulfilled ? DefenseStorageItemStatus.LayoutLimitReached : DefenseStorageItemStatus.Available,
					Level = level
				};

				this.DefenseStorageModel.DefenseItems.Add(storageItem);
			}
			else if (storageItem.Status == DefenseStorageItemStatus.AllUsed)
			{
				storageItem.Status = DefenseStorageItemStatus.Available;
			}

			storageItem.AddItem(item);
		}

		/// <summary>
		/// Linear search returning the first entry with this balancing id, or null.
		/// </summary>
		public IDefenseStorageItemModel GetDefenseStorageItem(int balancingId)
		{
			int length = this.DefenseStorageModel.DefenseItems.Count;
			for (int i = 0; i < length; i++)
			{
				if (this.DefenseStorageModel.DefenseItems[i].BalancingId == balancingId)
				{
					return this.DefenseStorageModel.DefenseItems[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Matches on the building id derived from the balancing id, so any level of a building
		/// fits the same slots.
		/// </summary>
		public bool SlotAllowsItem(ITileModel slot, int balancingId)
		{
			int allowedDefenceId = this.ConvertToTileAllowedId(balancingId);
			return slot.AllowedDefenseBalancingIds.Contains(allowedDefenceId);
		}

		/// <summary>
		/// Results are cached by balancing id until CurrentLayout is reassigned. The returned list
		/// is the cached instance, so callers must not modify it.
		/// </summary>
		public List<ITileModel> GetSuitableSlotsFromCurrentLayout(int balancingId)
		{
			int allowedDefenceId = this.ConvertToTileAllowedId(balancingId);
			List<ITileModel> slots;

			this.suitableSlots.TryGetValue(balancingId, out slots);

			if (slots == null)
			{
				slots = new List<ITileModel>();

				List<ITileModel> allSlots = this.CurrentLayout.GetSlotTiles();

				int length = allSlots.Count;
				for (int i = 0; i < length; i++)
				{
					ITileModel slot = allSlots[i];
					if (slot.AllowedDefenseBalancingIds.Contains(allowedDefenceId))
					{
						slots.Add(slot);
					}
				}

				this.suitableSlots[balancingId] = slots;
			}

			return slots;
		}

		/// <summary>
		/// A suitable slot counts as empty when no item is anchored at its position in
		/// gridItemsCache. Blocker and gate cells are not consulted.
		/// </summary>
		public List<ITileModel> GetEmptySuitableSlotsFromCurrentLayout(int balancingId)
		{
			List<ITileModel> slots = this.GetSuitableSlotsFromCurrentLayout(balancingId);

			List<ITileModel> emptySlots = new List<ITileModel>();

			int length = slots.Count;
			for (int i = 0; i < length; i++)
			{
				ITileModel slot = slots[i];
				if (this.gridItemsCache[slot.Position.Row, slot.Position.Column] == null)
				{
					emptySlots.Add(slot);
				}
			}

			return emptySlots;
		}

		public ITileModel GetSlotFromCurrentLayout(ServerEntityKey slotId)
		{
			List<ITileModel> slots = this.CurrentLayout.GetSlotTiles();

			int length = slots.Count;
			for (int i = 0; i < length; i++)
			{
				ITileModel slot = slots[i];
				if (slot.ModelUniqueId == slotId)
				{
					return slot;
				}
			}

			return null;
		}

		/// <summary>
		/// Compares positions exactly, so only the slot whose anchor equals the position matches.
		/// </summary>
		public ITileModel GetSlotFromCurrentLayout(GridIndex position)
		{
			List<ITileModel> slots = this.CurrentLayout.GetSlotTiles();

			int slotsCount = slots.Count;

			for (int i = 0; i < slotsCount; i++)
			{
				ITileModel slot = slots[i];
				if (slot.Position == position)
				{
					return slot;
				}
			}

			return null;
		}

		/// <summary>
		/// Filters by the slot's DefenseType instead of allowed balancing ids, keeping slots with
		/// no item anchored on them.
		/// </summary>
		public List<ITileModel> GetEmptySlotsFromCurrentLayout(DefenseStorageItemType type)
		{
			List<ITileModel> slots = this.CurrentLayout.GetSlotTiles();

			List<ITileModel> emptySlots = new List<ITileModel>();

			int length = slots.Count;
			for (int i = 0; i < length; i++)
			{
				ITileModel slot = slots[i];

				if (this.gridItemsCache[slot.Position.Row, slot.Position.Column] != null)
				{
					continue;
				}

				if (slot.DefenseType != type)
				{
					continue;
				}

				emptySlots.Add(slot);
			}

			return emptySlots;
		}

		/// <summary>
		/// Searches towers, rating objects and buildings in that order before checking the gate,
		/// and returns null if nothing has this key.
		/// </summary>
		public IVisualComponent GetItemFromCurrentLayout(ServerEntityKey defenseItemId)
		{
			IVisualComponent[] visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.Tower);

			for (int i = 0; i < visualComponents.Length; i++)
			{
				if (visualComponents[i].ModelUniqueId == defenseItemId)
				{
					return visualComponents[i];
				}
			}

			visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.RatingObject);

			for (int i = 0; i < visualComponents.Length; i++)
			{
				if (visualComponents[i].ModelUniqueId == defenseItemId)
				{
					return visualComponents[i];
				}
			}

			visualComponents = this.CurrentLayout.GetVisualComponents(VisualComponentType.Building);

			for (int i = 0; i < visualComponents.Length; i++)
			{
				if (visualComponents[i].ModelUniqueId == defenseItemId)
				{
					return visualComponents[i];
				}
			}

			if (this.CurrentLayout.GetDefenseGate().ModelUniqueId == defenseItemId)
			{
				return this.CurrentLayout.GetDefenseGate();
			}

			return null;
		}

		/// <summary>
		/// The gate matches only at its anchor position. Every other position returns the anchored
		/// item or null, so cells covered by a multi-tile item away from its anchor give null.
		/// </summary>
		public IVisualComponent GetItemFromCurrentLayout(GridIndex position)
		{
			if (this.CurrentLayout.GetDefenseGate().Position == position)
			{
				return this.CurrentLayout.GetDefenseGate();
			}

			return this.gridItemsCache[position.Row, position.Column];
		}

		/// <summary>
		/// Matches only the slot key's ElementId against the numeric id from the server mapping,
		/// and searches the saved layout rather than the current one.
		/// </summary>
		public ITileModel GetSlotFromActiveLayout(int slotId)
		{
			List<ITileModel> slots = this.activeLayout.GetSlotTiles();

			int length = slots.Count;
			for (int i = 0; i < length; i++)
			{
				ITileModel slot = slots[i];
				if (slot.ModelUniqueId.ElementId == slotId)
				{
					return slot;
				}
			}

			return null;
		}

		/// <summary>
		/// After placement, towers whose angle covers the new item's anchor are reshaded because it
		/// may now block their shots. The new item is shaded too, and statuses are updated for the
		/// new counts.
		/// </summary>
		public IVisualComponent PlaceItemOnSlot(IDefenseStorageItemModel storageItem, ITileModel slot)
		{
			IVisualComponent mapModel = this.PlaceItem(storageItem, slot, true);

			// check if any other towers can fire at this tile at the slot and now is suddenly in its shadow
			if (mapModel != null)
			{
				List<ITowerModel> towersAffectedByItem = this.GetTowersFromCurrentLayoutWhichCanFireAt(mapModel);
				for (int i = 0; i < towersAffectedByItem.Count; i++)
				{
					this.CalculateShadowingForTowerInCurrentLayout(towersAffectedByItem[i]);
				}

				this.CalculateShadowingForTowerInCurrentLayout(mapModel as ITowerModel);

				this.UpdateStorageStatuses();
			}

			return mapModel;
		}

		/// <summary>
		/// Collects the towers, excluding the item itself, plus the gate, whose angle test covers
		/// the item's anchor tile.
		/// </summary>
		private List<ITowerModel> GetTowersFromCurrentLayoutWhichCanFireAt(IVisualComponent item)
		{
			MapModel mapLayout = this.CurrentLayout as MapModel;
			List<ITowerModel> towers = new List<ITowerModel>();

			List<ITowerModel> mapLayoutTowers = mapLayout.Towers;
			for (int i = 0; i < mapLayoutTowers.Count; i++)
			{
				if (item.ModelUniqueId == mapLayoutTowers[i].ModelUniqueId)
				{
					continue;
				}

				if (this.IsTileInsideTowerRange(item.Position, mapLayoutTowers[i]))
				{
					towers.Add(mapLayoutTowers[i]);
				}
			}

			ITowerModel gateTower = mapLayout.DefenseGate as ITowerModel;
			if (this.IsTileInsideTowerRange(item.Position, gateTower))
			{
				towers.Add(gateTower);
			}

			return towers;
		}

		/// <summary>
		/// Decides only by MapUtils.IsInsideShootingAngle from the tower center with its rotation
		/// and shooting angle.
		/// </summary>
		private bool IsTileInsideTowerRange(GridIndex tile, ITowerModel tower)
		{
			Vector2 towerCenter = MapUtils.CalculateCenter(tower);
			Vector2 checkedPoint = new Vector2(tile.Row, tile.Column);
			return MapUtils.IsInsideShootingAngle(checkedPoint, towerCenter, tower.RotationAngle, tower.ShootingAngle);
		}

		/// <summary>
		/// Places one model from storage onto a slot. It defaults to the current layout, to the
		/// slot's rotation and to any available model. It positions the model, adds it to the
		/// layout lists and increments its type's requirement count. It returns the model, or null
		/// when the storage is not a DefenseStorageItemModel or its type is not handled.
		/// </summary>
		private IVisualComponent PlaceItem(IDefenseStorageItemModel storageItem, ITileModel slot, bool calculateTiles, IMapModel layout = null, IVisualComponent model = null, int rotation = -1)
		{
			bool placedSuccessfully = false;

			if (layout == null)
			{
				layout = this.CurrentLayout;
			}

			if (rotation < 0)
			{
				rotation = slot.DefaultRot;
			}

			DefenseStorageItemModel storage = storageItem as DefenseStorageItemModel;
			if (storage != null)
			{
				if (model == null)
				{
					model = storage.GetAvailableItem();
				}

				// A failed removal is only logged and placement continues, so the model can be
				// placed while still counted as available.
				if (!storage.RemoveAvailableItem(model.ModelUniqueId))
				{
					GGLog.LogWarning("Couldn't remove item that is placed from its storage.", LogMessageType.GameLogic);
				}

				if (storage.Type == DefenseStorageItemType.Tower)
				{
					this.SetPropertiesForTowerPlacement(model, slot, rotation);
					// The grid cache describes only the current layout, so placements on the saved
					// layout during mapping leave it alone.
					if (layout == this.CurrentLayout)
					{
						this.gridItemsCache[model.Position.Row, model.Position.Column] = model;
					}

					(layout as MapModel).Towers.Add(model as ITowerModel);

					// increase current
					DefenseRequirementItemModel requirement = this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Tower];
					requirement.CurrentAmount++;

					placedSuccessfully = true;
				}
				else if (storage.Type == DefenseStorageItemType.RatingObject)
				{
					this.SetPropertiesForRatingObjectPlacement(model, slot);
					if (layout == this.CurrentLayout)
					{
						this.gridItemsCache[model.Position.Row, model.Position.Column] = model;
					}

					(layout as MapModel).RatingObjects.Add(model as RatingObjectModel);

					// increase current
					DefenseRequirementItemModel requirement = this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.RatingObject];
					requirement.CurrentAmount++;

					placedSuccessfully = true;
				}
				else if (storage.Type == DefenseStorageItemType.Other)
				{
					// Other items use tower positioning with rotation and go into the Towers list,
					// which is why removal looks for Barrier and Mine there.
					this.SetPropertiesForTowerPlacement(model, slot, rotation);
					if (layout == this.CurrentLayout)
					{
						this.gridItemsCache[model.Position.Row, model.Position.Column] = model;
					}

					(layout as MapModel).Towers.Add(model as ITowerModel);

					// increase current
					DefenseRequirementItemModel requirement = this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Other];
					requirement.CurrentAmount++;

					placedSuccessfully = true;
				}
				else
				{
					GGLog.LogError("Storage type not recognized when trying to add item on map: " + storage.Type, LogMessageType.GameLogic);
				}

				if (placedSuccessfully)
				{
					if (layout == this.CurrentLayout)
					{
						this.isSaved = false;
					}

					// Rating objects get no used tiles or range because they do not shoot.
					if (calculateTiles && storage.Type != DefenseStorageItemType.RatingObject)
					{
						this.CalculateAffectedTilesFor(model as ITowerModel, layout as MapModel);
					}

					return model;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the item's model to storage and decrements its type's count. Items being
		/// upgraded return null with nothing changed. An item with no storage entry also returns
		/// null and leaves the layout unchanged.
		/// </summary>
		public IDefenseStorageItemModel RemoveItemFromCurrentLayout(IDefenseItemModel item)
		{
			// can't move item if is being upgraded
			if (item.ConstructionState == PlayerBaseConstructionState.Upgrading)
			{
				return null;
			}

			DefenseStorageItemModel storageItem = this.GetDefenseStorageItem(item.BalancingId) as DefenseStorageItemModel;
			MapModel mapLayout = this.CurrentLayout as MapModel;

			List<ITowerModel> towersAffectedByRemove = null;

			if (storageItem != null)
			{
				if (item.DefenseType == DefenseType.Tower)
				{
					// Towers covering the item are collected before it leaves the cache. They are
					// reshaded afterwards, once it no longer counts as a shot blocker.
					towersAffectedByRemove = this.GetTowersFromCurrentLayoutWhichCanFireAt(item);

					mapLayout.Towers.Remove((ITowerModel)item);
					this.gridItemsCache[item.Position.Row, item.Position.Column] = null;
					storageItem.AddAvailableItem(item);

					// decrease current
					this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Tower].CurrentAmount--;
				}
				else if (item.DefenseType == DefenseType.RatingObject)
				{
					towersAffectedByRemove = this.GetTowersFromCurrentLayoutWhichCanFireAt(item);

					mapLayout.RatingObjects.Remove((RatingObjectModel)item);
					this.gridItemsCache[item.Position.Row, item.Position.Column] = null;
					storageItem.AddAvailableItem(item);

					// decrease current
					this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.RatingObject].CurrentAmount--;
				}
				else if (item.DefenseType == DefenseType.Barrier || item.DefenseType == DefenseType.Mine)
				{
					towersAffectedByRemove = this.GetTowersFromCurrentLayoutWhichCanFireAt(item);

					mapLayout.Towers.Remove((ITowerModel)item);
					this.gridItemsCache[item.Position.Row, item.Position.Column] = null;
					storageItem.AddAvailableItem(item);

					// decrease current
					this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Other].CurrentAmount--;
				}
				else
				{
					GGLog.LogError("VisualComponent not recognized when trying to remove from map", LogMessageType.GameLogic);
				}

				if (towersAffectedByRemove != null)
				{
					for (int i = 0; i < towersAffectedByRemove.Count; i++)
					{
						this.CalculateShadowingForTowerInCurrentLayout(towersAffectedByRemove[i]);
					}
				}

				// Statuses may flip from AllUsed or LayoutLimitReached back to Available now that
				// a model and a slot in the limit are free again.
				this.UpdateStorageStatuses();
				this.isSaved = false;
			}

			return storageItem;
		}

		/// <summary>
		/// The first pass marks entries Available or AllUsed from their available count. The second
		/// marks still-Available entries of a type LayoutLimitReached when that type's count equals
		/// its limit: with a limit of 3 and 3 towers placed, every tower entry with models left
		/// becomes LayoutLimitReached.
		/// </summary>
		private void UpdateStorageStatuses()
		{
			int count = this.DefenseStorageModel.DefenseItems.Count;
			for (int i = 0; i < count; i++)
			{
				DefenseStorageItemModel storageItem = this.DefenseStorageModel.DefenseItems[i];
				storageItem.Status = storageItem.AvailableAmount > 0 ? DefenseStorageItemStatus.Available : DefenseStorageItemStatus.AllUsed;
			}

			foreach (KeyValuePair<DefenseStorageItemType, DefenseRequirementItemModel> pair in this.DefenseRequirementsModel.Requirements)
			{
				DefenseRequirementItemModel requirement = pair.Value;

				if (requirement.CurrentAmount == requirement.RequiredAmount)
				{
					count = this.DefenseStorageModel.DefenseItems.Count;
					for (int i = 0; i < count; i++)
					{
						DefenseStorageItemModel storageItem = this.DefenseStorageModel.DefenseItems[i];
						if (storageItem.Status == DefenseStorageItemStatus.Available && storageItem.Type == requirement.Type)
						{
							storageItem.Status = DefenseStorageItemStatus.LayoutLimitReached;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears towers and rating objects from the current layout and returns every entry that
		/// had models placed, after resetting it. Counts are zeroed and the item grid is emptied,
		/// while blockers and the gate stay. An item being upgraded is put back on its slot, which
		/// counts it again.
		/// </summary>
		public List<IDefenseStorageItemModel> RemoveAllItemsFromCurrentLayout()
		{
			// remember upgrading item
			IDefenseItemModel upgradingModel = this.GetUpgradingItem() as IDefenseItemModel;
			ITileModel upgradingModelParentSlot = null;
			IDefenseStorageItemModel upgradingStoreModel = null;
			if (upgradingModel != null)
			{
				upgradingModelParentSlot = this.GetSlotFromCurrentLayout(upgradingModel.Position);
				upgradingStoreModel = this.GetDefenseStorageItem(upgradingModel.BalancingId);
			}

			List<IDefenseStorageItemModel> itemsWithExtraAmount = new List<IDefenseStorageItemModel>();
			MapModel mapLayout = this.CurrentLayout as MapModel;
			mapLayout.Towers.Clear();
			mapLayout.RatingObjects.Clear();

			List<DefenseStorageItemModel> storageItems = this.DefenseStorageModel.DefenseItems;
			int storageItemsCount = storageItems.Count;
			for (int i = 0; i < storageItemsCount; i++)
			{
				if (storageItems[i].TotalAmount > storageItems[i].AvailableAmount)
				{
					storageItems[i].ResetAvailableModels();
					itemsWithExtraAmount.Add(storageItems[i]);
				}
			}

			// All three requirement types must exist here, since the indexer throws for a missing
			// entry.
			this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Tower].CurrentAmount = 0;
			this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.RatingObject].CurrentAmount = 0;
			this.DefenseRequirementsModel.Requirements[DefenseStorageItemType.Other].CurrentAmount = 0;

			this.gridItemsCache = new IVisualComponent[this.CurrentLayout.Size.Rows, this.CurrentLayout.Size.Columns];

			this.isSaved = false;

			if (upgradingModel != null && upgradingModelParentSlot != null && upgradingStoreModel != null)
			{
				// upgrading items are not moved
				this.PlaceItem(upgradingStoreModel, upgradingModelParentSlot, true, this.CurrentLayout, upgradingModel);
				this.CalculateShadowingForTowerInCurrentLayout(upgradingModel as ITowerModel);
			}

			this.CalculateShadowingForTowerInCurrentLayout(mapLayout.DefenseGate as ITowerModel);

			this.UpdateStorageStatuses();

			return itemsWithExtraAmount;
		}

		/// <summary>
		/// Turns a defense tower by 45 degrees, wrapping so that 315 becomes 0, then recomputes its
		/// tiles and its own shadowing. Rating objects cannot rotate and return false silently,
		/// while other types are logged.
		/// </summary>
		public bool RotateItemOnCurrentLayout(IVisualComponent item)
		{
			if (item is DefenseTowerModel)
			{
				DefenseTowerModel cachedItem = (DefenseTowerModel)item;

				int newRotationAngle = (int)(cachedItem.RotationAngle + 45f) % 360;
				cachedItem.RotationAngle = newRotationAngle;

				this.CalculateAffectedTilesFor(cachedItem, this.CurrentLayout as MapModel);
				this.CalculateShadowingForTowerInCurrentLayout(cachedItem);

				this.isSaved = false;
				return true;
			}

			if (item is RatingObjectModel)
			{
				return false;
			}

			GGLog.LogError("VisualComponent not recognized when trying to rotate", LogMessageType.GameLogic);
			return false;
		}

		/// <summary>
		/// Moves an upgraded tower from the previous level's storage entry to its new level's
		/// entry, placing a new entry at the old entry's list index (0 if none). An emptied old
		/// entry is removed. The model stays unavailable in the new entry because it is still on
		/// the map.
		/// </summary>
		public void FinishUpgradeItem(IVisualComponent item)
		{
			// is only tower items are available for upgrade
			ITowerModel upgradedTower = item as ITowerModel;
			if (upgradedTower == null)
			{
				return;
			}

			DefenseTowerModel upgradedDefenseTower = item as DefenseTowerModel;
			if (upgradedDefenseTower != null)
			{
				upgradedDefenseTower.PrefabName = this.AssetInfoService.GetAssetName(item.BalancingId);
			}

			this.CalculateAffectedTilesFor(item as ITowerModel, this.CurrentLayout as MapModel);

			int placeToInsertNew = 0;

			// remove previous from store
			int previousBalancingId = this.StaticDataService.GetPreviousBuildingLevel(item.BalancingId).Id;
			// Only a positive previous id is looked up in storage.
			if (previousBalancingId > 0)
			{
				DefenseStorageItemModel previousStoreItem = this.GetDefenseStorageItem(previousBalancingId) as DefenseStorageItemModel;

				if (previousStoreItem != null)
				{
					placeToInsertNew = this.DefenseStorageModel.DefenseItems.IndexOf(previousStoreItem);

					previousStoreItem.RemoveItem(item.ModelUniqueId);

					if (previousStoreItem.TotalAmount == 0)
					{
						this.DefenseStorageModel.DefenseItems.Remove(previousStoreItem);
					}
				}
			}

			DefenseStorageItemModel newStoreItem = this.GetDefenseStorageItem(item.BalancingId) as DefenseStorageItemModel;
			if (newStoreItem != null)
			{
				newStoreItem.AddItem(item);
			}
			else
			{
				newStoreItem = new DefenseStorageItemModel()
				{
					AssetName = item.PrefabName,
					BalancingId = item.BalancingId,
					Type = this.GetTypeForModel(item as IDefenseItemModel),
					Status = DefenseStorageItemStatus.Available,
					Level = this.StaticDataService.GetBuildingLevel(item.BalancingId).Level,
				};

				newStoreItem.AddItem(item);
				this.DefenseStorageModel.DefenseItems.Insert(placeToInsertNew, newStoreItem);
			}

			newStoreItem.RemoveAvailableItem(item.ModelUniqueId);

			// update requirements because new item will appear
			this.UpdateStorageStatuses();
		}

		/// <summary>
		/// Moves an item to a position. If another item is anchored there, the two swap positions
		/// and the other item's tiles are recomputed. Otherwise the old cell is cleared and towers
		/// covering the old spot are noted. Returns the swapped item or null.
		/// </summary>
		public IVisualComponent MoveItemOnCurrentLayout(IVisualComponent item, GridIndex position)
		{
			IVisualComponent itemSwapping = this.gridItemsCache[position.Row, position.Column];
			List<ITowerModel> towersAffectedByMove = null;

			if (itemSwapping != null)
			{
				(itemSwapping as IDefenseItemModel).Position = item.Position;
				this.gridItemsCache[item.Position.Row, item.Position.Column] = itemSwapping;

				this.CalculateAffectedTilesFor(itemSwapping as ITowerModel, this.CurrentLayout as MapModel);
			}
			else
			{
				this.gridItemsCache[item.Position.Row, item.Position.Column] = null;

				// Computed while the item still has its old position, so these are the towers that
				// may lose a blocker there.
				towersAffectedByMove = this.GetTowersFromCurrentLayoutWhichCanFireAt(item);
			}

			(item as IDefenseItemModel).Position = position;
			this.gridItemsCache[position.Row, position.Column] = item;

			this.CalculateAffectedTilesFor(item as ITowerModel, this.CurrentLayout as MapModel);

			this.CalculateShadowingForTowerInCurrentLayout(item as ITowerModel);
			if (itemSwapping != null)
			{
				this.CalculateShadowingForTowerInCurrentLayout(itemSwapping as ITowerModel);
			}
			else
			{
				// After the move, towers covering the new position may gain a blocker, so both
				// they and the towers noted at the old position are reshaded.
				List<ITowerModel> towersAffectedByMove2 = this.GetTowersFromCurrentLayoutWhichCanFireAt(item);

				for (int i = 0; i < towersAffectedByMove2.Count; i++)
				{
					this.CalculateShadowingForTowerInCurrentLayout(towersAffectedByMove2[i]);
				}

				for (int i = 0; i < towersAffectedByMove.Count; i++)
				{
					this.CalculateShadowingForTowerInCurrentLayout(towersAffectedByMove[i]);
				}
			}

			this.isSaved = false;

			return itemSwapping;
		}

		/// <summary>
		/// Returns null when the model, its dictionary or the entry for this type is missing, so
		/// callers must handle types without a limit.
		/// </summary>
		public IDefenseRequirementItemModel GetDefenseRequirementFor(DefenseStorageItemType itemType)
		{
			if (this.DefenseRequirementsModel == null || this.DefenseRequirementsModel.Requirements == null)
			{
				return null;
			}

			DefenseRequirementItemModel requirement;
			this.DefenseRequirementsModel.Requirements.TryGetValue(itemType, out requirement);

			return requirement;
		}

		/// <summary>
		/// Returns the first tower-type component whose construction state is Upgrading, or null,
		/// including when no layout is set yet.
		/// </summary>
		public IVisualComponent GetUpgradingItem()
		{
			if (this.CurrentLayout == null)
			{
				return null;
			}

			IVisualComponent[] items = this.CurrentLayout.GetVisualComponents(VisualComponentType.Tower);

			int length = items.Length;
			for (int i = 0; i < length; i++)
			{
				if (items[i] is IContextMenuItemModel)
				{
					IContextMenuItemModel item = items[i] as IContextMenuItemModel;
					if (item.ConstructionState == PlayerBaseConstructionState.Upgrading)
					{
						return items[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Both tower classes take the slot position and rotation through their own properties. Any
		/// other model type is only logged.
		/// </summary>
		private void SetPropertiesForTowerPlacement(IVisualComponent model, ITileModel slot, int rotation)
		{
			if (model is DefenseTowerModel)
			{
				DefenseTowerModel shield = model as DefenseTowerModel;
				shield.Position = slot.Position;
				shield.RotationAngle = rotation;
			}
			else if (model is TowerModel)
			{
				TowerModel shield = model as TowerModel;
				shield.Position = slot.Position;
				shield.RotationAngle = rotation;
			}
			else
			{
				GGLog.LogWarning("Object is not a DefenseTowerModel: " + model.ModelUniqueId, LogMessageType.GameLogic);
			}
		}

		/// <summary>
		/// Rating objects take only the slot position, with no rotation.
		/// </summary>
		private void SetPropertiesForRatingObjectPlacement(IVisualComponent model, ITileModel slot)
		{
			RatingObjectModel ratingObject = model as RatingObjectModel;
			ratingObject.Position = slot.Position;
		}

		/// <summary>
		/// Returns the building id of the level entry for this balancing id, so all levels of one
		/// building map to the same value. It falls back to the balancing id itself when static
		/// data has no level entry.
		/// </summary>
		private int ConvertToTileAllowedId(int balancingId)
		{
			IBuildinglevelItemNodeVO itemNodeVo = this.StaticDataService.GetBuildingLevel(balancingId);

			if (itemNodeVo != null)
			{
				return itemNodeVo.BuildingId;
			}

			return balancingId;
		}

		/// <summary>
		/// Makes storage and counts match the current layout. Every model becomes available and
		/// every count drops to zero. Then each tower, building and rating object on the map is
		/// taken out of its entry's available set and counted against its type's limit. The gate is
		/// not counted.
		/// </summary>
		private void ResetStorageAndRequirementsModel()
		{
			foreach (DefenseStorageItemModel storageItemModel in this.DefenseStorageModel.DefenseItems)
			{
				storageItemModel.ResetAvailableModels();
			}

			foreach (KeyValuePair<DefenseStorageItemType, DefenseRequirementItemModel> pair in this.DefenseRequirementsModel.Requirements)
			{
				DefenseRequirementItemModel requirement = pair.Value;
				requirement.CurrentAmount = 0;
			}

			if (this.CurrentLayout != null)
			{
				foreach (VisualComponentType visualComponentType in new VisualComponentType[] { VisualComponentType.Tower, VisualComponentType.Building, VisualComponentType.RatingObject })
				{
					for (int i = 0; i < this.CurrentLayout.GetVisualComponents(visualComponentType).Length; i++)
					{
						IVisualComponent itemFromMap = this.CurrentLayout.GetVisualComponents(visualComponentType)[i];

						// remove the model available in the storagemodel
						DefenseStorageItemModel storageItemModel = (DefenseStorageItemModel)this.GetDefenseStorageItem(itemFromMap.BalancingId);

						if (storageItemModel != null)
						{
							// The count rises even when the model was not in the available set,
							// since the return value of RemoveAvailableItem is not checked.
							storageItemModel.RemoveAvailableItem(itemFromMap.ModelUniqueId);

							DefenseRequirementItemModel requirement = (DefenseRequirementItemModel)this.GetDefenseRequirementFor(storageItemModel.Type);
							if (requirement != null)
							{
								requirement.CurrentAmount++;
							}
						}
					}
				}
			}

			this.UpdateStorageStatuses();
		}
	}
}
