/*
 * Keeps the currently loaded map model and derives lookup lists from it for combat and pathing
 * queries. Each load method stores a completion callback and hands building to MapBuilder, passing
 * LoadMap(MapModel) as the callback that receives the built map. That method rebuilds the enemy
 * weapon, destructible, shot blocker and collectible lists, then notifies the caller. Queries read
 * those lists and the selected unit, while RemoveDestructible and AddSpawnedUnit change them
 * together with the map's own lists. Init must run before either LoadPvpMap overload, since it
 * fills the layout ids they check against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using strange.extensions.context.api;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
	public class MapService : IMapService
	{
		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public IAssetInfoService AssetInfoService { get; set; }

		[Inject]
		public BalancingModel BalancingModel { get; set; }

		/// <summary>
		/// Set by SelectUnit and cleared when that unit is removed or a new map is built;
		/// GetAllShotBlockersInTileRange reads its type to decide which objects block shots.
		/// </summary>
		private IUnitModel currentlySelectedUnit;

		/// <summary>
		/// Only one callback is held, so a second load started before the first finishes replaces
		/// it and only the later caller is notified.
		/// </summary>
		private Action OnModelLoadedCallback;

		public MapModel Map { get; private set; }

		/// <summary>
		/// Towers plus buildings with a positive MinShootingRange, rebuilt on each map load.
		/// </summary>
		private List<IEnemyWeapon> enemyWeapons;

		private List<IDestructible> destructibles;

		/// <summary>
		/// Every building, blocker, tower and unit, whether destructible or not;
		/// GetAllShotBlockersInTileRange does the filtering per query.
		/// </summary>
		private List<IDestructible> shotBlockers;
		
		/// <summary>
		/// Collected items stay in this list; queries skip them through IsCollected.
		/// </summary>
		private List<ICollectible> collectables;
		
		/// <summary>
		/// Map ids of all defense map balancing items; LoadPvpMap rejects any layout id not found
		/// here.
		/// </summary>
		private List<int> LayoutIds;

		public void Init()
		{
			LayoutIds = new List<int>();
			// The id mask selects the defense map items; only their MapId is kept.
			List<IDefensemapItemNodeVO> allDefenseMaps = BalancingModel.GetItemsByIdMask<IDefensemapItemNodeVO>(100000028);
			for (int i = 0; i < allDefenseMaps.Count; i++)
			{
				LayoutIds.Add(allDefenseMaps[i].MapId);
			}
		}

		/// <summary>
		/// Scans LayoutIds linearly. On a match it stores the callback, builds from the building
		/// mappings and clears the selection. An unknown id only logs an error, so the callback is
		/// neither stored nor called.
		/// </summary>
		public void LoadPvpMap(int mapLayoutId, List<PvpBuildingMappingVO> bildingMappings, int allowedUnitCount, Action callback)
		{
			for (int i = 0; i < LayoutIds.Count; i++)
			{
				if (LayoutIds[i] == mapLayoutId)
				{
					OnModelLoadedCallback = callback;
					MapBuilder.BuildMapForPvP(mapLayoutId, bildingMappings, allowedUnitCount, StaticDataService, AssetInfoService, LoadMap);
					currentlySelectedUnit = null;
					return;
				}
			}
			GGLog.LogError("The map layout id " + mapLayoutId + " is not part of the ItemsXML", LogMessageType.GameLogic);
		}

		/// <summary>
		/// Same id check as the other overload, but the map is rebuilt from battle log entities and
		/// the current selection is left as it is.
		/// </summary>
		public void LoadPvpMap(int mapLayoutId, int allowedUnitCount, List<IBattleEntity> battleModels, Action callback)
		{
			for (int i = 0; i < LayoutIds.Count; i++)
			{
				if (LayoutIds[i] == mapLayoutId)
				{
					OnModelLoadedCallback = callback;
					MapBuilder.BuildMapForPvPFromBattleLog(mapLayoutId, allowedUnitCount, StaticDataService, AssetInfoService, battleModels, LoadMap);
					return;
				}
			}
			GGLog.LogError("The map layout id " + mapLayoutId + " is not part of the ItemsXML", LogMessageType.GameLogic);
		}

		/// <summary>
		/// Builds a map by number, limited to the given unit type and amount, and clears the
		/// selection.
		/// </summary>
		public void LoadMap(int mapNumber, UnitType allowedUnitType, int allowedUnitAmount, Action callback)
		{
			OnModelLoadedCallback = callback;
			MapBuilder.BuildMapFromSO(StaticDataService, AssetInfoService, mapNumber, allowedUnitType, allowedUnitAmount, LoadMap);
			currentlySelectedUnit = null;
		}

		/// <summary>
		/// Rebuilds a map from a stored battle log and its entities; the selection is not touched.
		/// </summary>
		public void LoadMap(int mapNumber, BattleLogLocalData battleLog, List<IBattleEntity> battleModels, Action callback)
		{
			OnModelLoadedCallback = callback;
			MapBuilder.BuildMapFromBattleLog(mapNumber, StaticDataService, AssetInfoService, battleLog, battleModels, LoadMap);
		}

		/// <summary>
		/// Completion target for every MapBuilder call above. The caches are rebuilt before the
		/// callback so listeners that query the service see the new map. On a null map, Map becomes
		/// null but the old lists remain and the callback is not called.
		/// </summary>
		public void LoadMap(MapModel map)
		{
			Map = map;

			if (Map == null)
			{
				return;
			}

			CacheEnemyWeapons();
			CacheDestructibles();
			CacheShotBlockers();
			CacheCollectables();

			if (OnModelLoadedCallback != null)
			{
				OnModelLoadedCallback();
			}
		}

		/// <summary>
		/// Towers and units always count; blockers and buildings only when IsDestructible. With 2
		/// towers, 3 units and 4 blockers of which 1 is destructible, the list holds 6 entries.
		/// </summary>
		private void CacheDestructibles()
		{
			destructibles = new List<IDestructible>();
			destructibles.AddRange(Map.Towers.ToArray());
			destructibles.AddRange(Map.Units.ToArray());

			for (int i = 0; i < Map.Blockers.Count; i++)
			{
				if (Map.Blockers[i].IsDestructible)
				{
					destructibles.Add(Map.Blockers[i]);
				}
			}

			for (int i = 0; i < Map.Buildings.Count; i++)
			{
				if (Map.Buildings[i].IsDestructible)
				{
					destructibles.Add(Map.Buildings[i]);
				}
			}
		}

		/// <summary>
		/// A building with MinShootingRange 0 is not treated as a weapon.
		/// </summary>
		private void CacheEnemyWeapons()
		{
			enemyWeapons = new List<IEnemyWeapon>();
			enemyWeapons.AddRange(Map.Towers.ToArray());

			for (int i = 0; i < Map.Buildings.Count; i++)
			{
				if (Map.Buildings[i].MinShootingRange > 0)
				{
					enemyWeapons.Add(Map.Buildings[i]);
				}
			}
		}

		private void CacheShotBlockers()
		{
			shotBlockers = new List<IDestructible>();
			shotBlockers.AddRange(Map.Buildings.ToArray());
			shotBlockers.AddRange(Map.Blockers.ToArray());
			shotBlockers.AddRange(Map.Towers.ToArray());
			shotBlockers.AddRange(Map.Units.ToArray());
		}
		
		private void CacheCollectables()
		{
			collectables = new List<ICollectible>();
			collectables.AddRange(Map.RatingObjects.ToArray());
		}

		public MapModel GetMap()
		{
			return Map;
		}

		/// <summary>
		/// Returns a new list so callers can remove entries without changing Map.Units, as
		/// CanEnemyAttackUnit does.
		/// </summary>
		public List<IUnitModel> GetAllUnits()
		{
			List<IUnitModel> result = new List<IUnitModel>();
			for (int i = 0; i < Map.Units.Count; i++)
			{
				result.Add(Map.Units[i]);
			}
			return result;
		}

		/// <summary>
		/// Destructibles are searched first, so an id present in both lists returns the
		/// destructible.
		/// </summary>
		public IBattleEntity GetBattleEntityById(ServerEntityKey entityId)
		{
			IBattleEntity result = GetDestructibleById(entityId);
			if (result == null)
				result = GetCollectibleById(entityId);
			return result;
		}

		/// <summary>
		/// Searches Map.Units directly; List.Find returns null when no unit matches.
		/// </summary>
		public UnitModel GetUnitById(ServerEntityKey unitId)
		{
			return Map.Units.Find(unit => unit.ModelUniqueId == unitId);
		}

		public ITowerModel GetTowerById(ServerEntityKey towerId)
		{
			return Map.Towers.Find(tower => tower.ModelUniqueId == towerId);
		}

		/// <summary>
		/// Checks the weapon's full range tiles with no shadowing and no IsHidden check; only the
		/// target type has to fit the unit.
		/// </summary>
		public List<IEnemyWeapon> GetEnemiesOnPathNoRangeShadowing(UnitModel unit, List<GridIndex> path)
		{
			List<IEnemyWeapon> result = new List<IEnemyWeapon>();
			if (unit == null || path == null || path.Count == 0)
			{
				return result;
			}

			for (int i = 0; i < enemyWeapons.Count; i++)
			{
				IEnemyWeapon current = enemyWeapons[i];
				if (current.TargetType == UnitType.Both || current.TargetType == unit.Type)
				{
					if (current.GetTilesInRange() != null && path.Intersects<GridIndex>(current.GetTilesInRange()))
					{
						result.Add(current);
					}
				}
			}
			return result;
		}

		public IDestructible GetDestructibleById(ServerEntityKey enemyUniqueId)
		{
			if (destructibles == null || destructibles.Count == 0)
			{
				return null;
			}

			for (int i = 0; i < destructibles.Count; i++)
			{
				if (destructibles[i].ModelUniqueId == enemyUniqueId)
				{
					return destructibles[i];
				}
			}
			return null;
		}

		public IEnemyWeapon GetEnemyWeaponById(ServerEntityKey enemyWeaponId)
		{
			if (enemyWeapons == null || enemyWeapons.Count == 0)
			{
				return null;
			}

			for (int i = 0; i < enemyWeapons.Count; i++)
			{
				if (enemyWeapons[i].ModelUniqueId == enemyWeaponId)
				{
					return enemyWeapons[i];
				}
			}
			return null;
		}
		
		public ICollectible GetCollectibleById(ServerEntityKey collectableId)
		{
			if (collectables == null || collectables.Count == 0)
			{
				return null;
			}

			for (int i = 0; i < collectables.Count; i++)
			{
				if (collectables[i].ModelUniqueId == collectableId)
				{
					return collectables[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The return value reflects only the destructibles list. The weapon and shot blocker
		/// removals and the selection clearing run either way, so an object that was never
		/// destructible still leaves shotBlockers. Map lists change only when the result is true.
		/// </summary>
		public bool RemoveDestructible(IDestructible destructible)
		{
			if (destructibles == null || destructibles.Count == 0)
			{
				return false;
			}

			bool result = destructibles.Remove(destructible);

			if (result)
			{
				RemoveDestructibleFromMap(destructible);
			}

			IEnemyWeapon casted = destructible as IEnemyWeapon;
			if (casted != null)
			{
				enemyWeapons.Remove(casted);
			}

			shotBlockers.Remove(destructible);

			if (currentlySelectedUnit != null && destructible.ModelUniqueId == currentlySelectedUnit.ModelUniqueId)
			{
				currentlySelectedUnit = null;
			}

			return result;
		}

		/// <summary>
		/// Dispatches on the concrete model type and stops at the first match; a unit is also
		/// flagged dead before leaving Map.Units.
		/// </summary>
		private void RemoveDestructibleFromMap(IDestructible destructible)
		{
			TowerModel tower = destructible as TowerModel;
			if (tower != null)
			{
				Map.Towers.Remove(tower);
				return;
			}

			BuildingModel building = destructible as BuildingModel;
			if (building != null)
			{
				Map.Buildings.Remove(building);
				return;
			}

			BlockerModel blocker = destructible as BlockerModel;
			if (blocker != null)
			{
				Map.Blockers.Remove(blocker);
				return;
			}

			UnitModel unit = destructible as UnitModel;
			if (unit != null)
			{
				unit.IsDead = true;
				Map.Units.Remove(unit);
			}
		}

		/// <summary>
		/// Uses the unit's range from its current position as computed by MapUtils.
		/// </summary>
		public bool IsDestructibleOnRange(IDestructible destructible, IUnitModel unit)
		{
			if (unit != null && destructible != null)
			{
				List<GridIndex> tilesInRange = MapUtils.CalculateTilesInRange(unit, Map);
				if (tilesInRange != null && tilesInRange.Count > 0)
				{
					return tilesInRange.Intersects<GridIndex>(destructible.GetUsedTileIndexes());
				}
			}
			return false;
		}

		/// <summary>
		/// Range is computed from a given position with the unit's min and max shooting range, so a
		/// position the unit has not reached yet can be tested.
		/// </summary>
		public bool IsDestructibleOnRangeWithParams(IDestructible destructible, IUnitModel unit, GridIndex unitPosition)
		{
			if (unit != null && destructible != null)
			{
				List<GridIndex> tilesInRange = MapUtils.CalculateTilesInRangeForParameters(unitPosition, unit.MinShootingRange, unit.MaxShootingRange, Map);
				if (tilesInRange != null && tilesInRange.Count > 0)
				{
					return tilesInRange.Intersects<GridIndex>(destructible.GetUsedTileIndexes());
				}
			}
			return false;
		}

		public void SelectUnit(ServerEntityKey unitId)
		{
			currentlySelectedUnit = GetUnitById(unitId);
		}

		public IUnitModel GetCurrentlySelectedUnit()
		{
			return currentlySelectedUnit;
		}

		/// <summary>
		/// A selected air unit yields an empty list unless ignoreSelectedAirUnit is set. Work
		/// happens only for Air target types, or Both with a selected land unit; Land target types
		/// always give nothing. The shooter's own id is skipped.
		/// </summary>
		public List<IDestructible> GetAllShotBlockersInTileRange(ServerEntityKey weaponId, UnitType targetType, IEnumerable<GridIndex> tilesInRange, bool ignoreSelectedAirUnit = false)
		{
			bool canShootLandObjects = currentlySelectedUnit != null && currentlySelectedUnit.Type == UnitType.Land;
			bool isFlyingUnit = currentlySelectedUnit != null && currentlySelectedUnit.Type == UnitType.Air;
			List<IDestructible> result = new List<IDestructible>();
			if (!isFlyingUnit || ignoreSelectedAirUnit)
			{
				if (shotBlockers != null && tilesInRange != null && tilesInRange.Any())
				{
					if (targetType == UnitType.Air || (targetType == UnitType.Both && canShootLandObjects))
					{
						for (int i = 0; i < shotBlockers.Count; i++)
						{
							IDestructible target = shotBlockers[i];
							if (weaponId != target.ModelUniqueId)
							{
								if (target.GetUsedTileIndexes().Intersects<GridIndex>(tilesInRange))
								{
									IUnitModel targetUnit = target as IUnitModel;
									if (targetUnit != null)
									{
										// Land units never block. Air units block only while some
										// unit is selected, and never the selected unit itself.
										// With no selection, both flags are false, so the
										// dereference below is not reached.
										if (targetUnit.Type == UnitType.Air)
										{
											if (canShootLandObjects || isFlyingUnit)
											{
												if (currentlySelectedUnit.ModelUniqueId != target.ModelUniqueId)
												{
													result.Add(target);
												}
											}
										}
									}
									else
									{
										BlockerModel blocker = target as BlockerModel;
										IWeapon weapon = target as IWeapon;
										// Non-unit objects block when they are shot-blocking
										// blockers or visible weapons. With a land unit selected
										// and target type Both, a visible tower in range is
										// returned.
										if ((blocker != null && blocker.BlocksShots) || (weapon != null && !weapon.IsHidden))
										{
											result.Add(target);
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns true on the first visible weapon whose shadowed range overlaps the tiles.
		/// Blockers are gathered for every such weapon without checking IsIgnoringShadowing.
		/// </summary>
		public bool WillBeShot(UnitModel unit, IList<GridIndex> tilesToCheck)
		{
			if (unit == null || tilesToCheck == null || tilesToCheck.Count == 0)
			{
				return false;
			}

			for (int i = 0; i < enemyWeapons.Count; i++)
			{
				IEnemyWeapon current = enemyWeapons[i];
				if (!current.IsHidden)
				{
					if (current.TargetType == UnitType.Both || current.TargetType == unit.Type)
					{
						// This local list hides the field of the same name.
						List<IDestructible> shotBlockers = GetAllShotBlockersInTileRange(current.ModelUniqueId, current.TargetType, current.GetTilesInRange());
						List<GridIndex> rangeTiles = MapUtils.CalculateTilesInRangeWithShadowing(current, current.GetTilesInRange(), shotBlockers, unit);
						if (rangeTiles != null && tilesToCheck.Intersects(rangeTiles))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Eligibility comes from CanEnemyAttackUnit, so hidden weapons can be included here. A
		/// weapon that ignores shadowing gets an empty blocker list, and its range is then shadowed
		/// by nothing.
		/// </summary>
		public List<WeaponShadowingVO> GetEnemiesOnPathWithRangeShadowing(UnitModel unit, List<GridIndex> path)
		{
			List<WeaponShadowingVO> result = new List<WeaponShadowingVO>();
			if (unit != null && path != null && path.Count > 0)
			{
				for (int i = 0; i < enemyWeapons.Count; i++)
				{
					IEnemyWeapon weapon = enemyWeapons[i];
					if (CanEnemyAttackUnit(weapon, unit))
					{
						List<GridIndex> inRange = weapon.GetTilesInRange().ToList<GridIndex>();
						List<IDestructible> shotBlockers = new List<IDestructible>();
						if (!weapon.IsIgnoringShadowing)
						{
							shotBlockers = GetAllShotBlockersInTileRange(weapon.ModelUniqueId, weapon.TargetType, inRange);
						}

						List<GridIndex> rangeTiles = MapUtils.CalculateTilesInRangeWithShadowing(weapon, inRange, shotBlockers, unit);
						if (rangeTiles != null && path.Intersects<GridIndex>(rangeTiles))
						{
							result.Add(new WeaponShadowingVO(weapon, rangeTiles));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Every visible weapon that can target the unit type is added, even when its shadowed
		/// range is null or empty.
		/// </summary>
		public List<WeaponShadowingVO> GetAllEnemiesOnMapWithRangeShadowing(UnitModel unit)
		{
			List<WeaponShadowingVO> result = new List<WeaponShadowingVO>();

			if (unit == null)
			{
				return result;
			}

			for (int i = 0; i < enemyWeapons.Count; i++)
			{
				IEnemyWeapon current = enemyWeapons[i];
				if (!current.IsHidden)
				{
					if (current.TargetType == UnitType.Both || current.TargetType == unit.Type)
					{
						List<IDestructible> shotBlockers = new List<IDestructible>();
						if (!current.IsIgnoringShadowing)
						{
							shotBlockers = GetAllShotBlockersInTileRange(current.ModelUniqueId, current.TargetType, current.GetTilesInRange());
						}

						List<GridIndex> rangeTiles = MapUtils.CalculateTilesInRangeWithShadowing(current, current.GetTilesInRange(), shotBlockers, unit);
						result.Add(new WeaponShadowingVO(current, rangeTiles));
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The blockers come from GetAllShotBlockersInTileRange with the unit's own id and type,
		/// but that method still uses the selected unit's type. The target is removed from the
		/// blockers so it does not shadow itself, and a null unit is passed to the shadowing step.
		/// </summary>
		public bool CanUnitShootDestructible(IUnitModel unit, IDestructible destructible)
		{
			bool result = false;
			if (unit != null && destructible != null)
			{
				if (unit.Position == destructible.Position)
				{
					return false;
				}

				IWeapon casted = destructible as IWeapon;
				if (casted != null && casted.IsHidden)
				{
					return false;
				}

				List<GridIndex> tilesInRange = MapUtils.CalculateTilesInRange(unit, Map);
				List<IDestructible> targets = GetAllShotBlockersInTileRange(unit.ModelUniqueId, unit.Type, tilesInRange);
				targets.Remove(destructible);

				List<GridIndex> tiles = MapUtils.CalculateTilesInRangeWithShadowing(unit, tilesInRange, targets, null);
				if (tiles != null && tiles.Count > 0)
				{
					result = tiles.Intersects<GridIndex>(destructible.GetUsedTileIndexes());
				}
			}
			return result;
		}

		/// <summary>
		/// Matches through the static building level's BuildingId. GetAllDestructiblesOfType
		/// compares BalancingId directly.
		/// </summary>
		public List<IDestructible> GetAllDestructiblesFromType(int balancingBaseId)
		{
			List<IDestructible> result = new List<IDestructible>();
			for (int i = 0; i < destructibles.Count; i++)
			{
				var buildingLevel = StaticDataService.GetBuildingLevel(destructibles[i].BalancingId);
				if (buildingLevel != null && buildingLevel.BuildingId == balancingBaseId)
					result.Add(destructibles[i]);
			}
			return result;
		}

		/// <summary>
		/// Only visibility and target type are checked; range is ignored.
		/// </summary>
		public List<IWeapon> GetWeaponsThatCanShootUnit(IUnitModel unit)
		{
			List<IWeapon> result = new List<IWeapon>();
			for (int i = 0; i < enemyWeapons.Count; i++)
			{
				IEnemyWeapon current = enemyWeapons[i];
				if (!current.IsHidden)
				{
					if (current.TargetType == UnitType.Both || current.TargetType == unit.Type)
					{
						result.Add(current);
					}
				}
			}
			return result;
		}

		public List<IDestructible> GetAllDestructiblesOfType(int balancingId)
		{
			List<IDestructible> result = new List<IDestructible>();
			for (int i = 0; i < destructibles.Count; i++)
			{
				if (destructibles[i].BalancingId == balancingId)
				{
					result.Add(destructibles[i]);
				}
			}
			return result;
		}
		
		public List<ICollectible> GetAllCollectiblesOfType(int balancingId)
		{
			List<ICollectible> result = new List<ICollectible>();
			for (int i = 0; i < collectables.Count; i++)
			{
				if (!collectables[i].IsCollected && collectables[i].BalancingId == balancingId)
				{
					result.Add(collectables[i]);
				}
			}
			return result;
		}
		
		/// <summary>
		/// The height window is inclusive: a collectible at HeightLevel 1 with Height 2 is
		/// collected by units at levels 1 to 3.
		/// </summary>
		public List<ICollectible> GetAllCollectiblesOnPath(UnitModel unit, List<GridIndex> actualPath)
		{
			List<ICollectible> result = new List<ICollectible>();
			for (int i = 0; i < collectables.Count; i++)
			{
				ICollectible current = collectables[i];
				if (!current.IsCollected && actualPath.Intersects<GridIndex>(current.GetUsedTileIndexes()) && unit.HeightLevel >= current.HeightLevel &&
					unit.HeightLevel <= current.HeightLevel + current.Height)
				{
					result.Add(current);
				}
			}
			return result;
		}

		/// <summary>
		/// A hidden weapon can attack unless another unit at its height stands on its tiles. The
		/// unit under test is removed from the copy so it never blocks itself.
		/// </summary>
		public bool CanEnemyAttackUnit(IEnemyWeapon enemyWeapon, IUnitModel unit)
		{
			bool result = false;
			if (unit != null && enemyWeapon != null)
			{
				if (enemyWeapon.TargetType == UnitType.Both || enemyWeapon.TargetType == unit.Type)
				{
					result = true;
					if (enemyWeapon.IsHidden)
					{
						List<IUnitModel> tempUnits = GetAllUnits();
						tempUnits.Remove(unit);				
						for (int i = 0; i < tempUnits.Count; i++)
						{
							if (enemyWeapon.HeightLevel == tempUnits[i].HeightLevel)
							{
								if (((ITowerModel)enemyWeapon).UsedTileIndexes.Intersects(tempUnits[i].GetUsedTileIndexes()))
								{
									result = false;
									break;
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first match in cache order: towers, units, blockers, then buildings.
		/// </summary>
		public IDestructible GetDestructibleOnTile(GridIndex tile)
		{
			for (int i = 0; i < destructibles.Count; i++)
			{
				List<GridIndex> tilesUsed = destructibles[i].GetUsedTileIndexes();
				for (int j = 0; j < tilesUsed.Count; j++)
				{
					if (tilesUsed[j] == tile)
					{
						return destructibles[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Compares unit positions only, not the tiles a unit covers.
		/// </summary>
		public bool IsAnyUnitOnSpawnPoint(GridIndex spawnPoint)
		{
			bool result = false;
			for (int i = 0; i < Map.Units.Count; i++)
			{
				if (Map.Units[i].Position == spawnPoint)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// The unit enters Map.Units, destructibles and shotBlockers but not enemyWeapons; the cast
		/// requires a UnitModel instance.
		/// </summary>
		public void AddSpawnedUnit(IUnitModel unit)
		{
			if (unit != null)
			{
				Map.Units.Add((UnitModel)unit);
				destructibles.Add(unit);
				shotBlockers.Add(unit);
			}
		}
	}
}
