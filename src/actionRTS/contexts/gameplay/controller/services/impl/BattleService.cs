using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.battle.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.actionRTS.entities.utils;
using com.elroria.assetbundle.assetprovider;
using com.elroria.condition;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
	public class BattleService : IBattleService
	{
		/// <summary>
		/// Total preview damage, built up over the whole path and across all towers.
		/// </summary>
		private int totalDamageByWeapons;
		/// <summary>
		/// Actions saved by LogBattleAction and applied on Commit. It is null when nothing is
		/// waiting.
		/// </summary>
		List<LogicActionModel> lastActions;
		List<IBattleEntity> lastInvolvedEntities;
        private bool playerRetreated;
        private int playerUnitsSpawnedCount;

		#region Services

		[Inject]
		public IMapService MapService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public IAssetInfoService AssetInfoService { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IResourcesService ResourcesService { get; set; }

		#endregion

		public BattleModel BattleModel { get; set; }

		/// <summary>
		/// Start battle with specified parameters
		/// </summary>
		/// <param name="mapNumber"></param>
		/// <param name="sagaMapLevelId"></param>
		/// <param name="difficulty"></param>
		/// <param name="type"></param>
		/// <param name="allowedUnitAmount"></param>
		public void StartBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, int allowedUnitAmount, long supportToolPoints)
		{
			CreateBattleModel(mapNumber, sagaMapLevelId, difficulty, type, GameEntityService.GetOwnPlayer().GetFuel(), allowedUnitAmount, GameEntityService.GetOwnPlayer().GetHardCurrency(), supportToolPoints);
			BattleModel.UnitsFromPlayer = LoadUnitsFromPlayer(MapService.GetMap().AllowedUnitType);
			playerUnitsSpawnedCount = 0;
		}

		/// <summary>
		/// Start battle replay with specified parameters
		/// </summary>
		/// <param name="mapNumber"></param>
		/// <param name="sagaMapLevelId"></param>
		/// <param name="difficulty"></param>
		/// <param name="type"></param>
		/// <param name="allowedUnitAmount"></param>
		/// <param name="supportToolPoint"></param>
		/// <param name="units"></param>
		public void StartReplayBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, int allowedUnitAmount, int supportToolPoint, List<IUnitModel> units)
		{
			CreateBattleModel(mapNumber, sagaMapLevelId, difficulty, type, GameEntityService.GetOwnPlayer().GetFuel(), allowedUnitAmount, GameEntityService.GetOwnPlayer().GetHardCurrency(), supportToolPoint);
			BattleModel.UnitsFromPlayer = units;
			playerUnitsSpawnedCount = 0;
		}


		/// <summary>
		/// Starts a battle using the values saved in the passed battleState
		/// </summary>
		/// <param name="mapNumber"></param>
		/// <param name="sagaMapLevelId"></param>
		/// <param name="difficulty"></param>
		/// <param name="type"></param>
		/// <param name="savedUnits"></param>
		/// <param name="savedEntities"></param>
		/// <param name="fuelAmount"></param>
		/// <param name="allowedUnitAmount"></param>
		/// <param name="hardCurrencyAmount"></param>
		public void ContinueBattle(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, List<IUnitModel> savedUnits, List<IBattleEntity> savedEntities, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints)
		{
			// CreateBattleModel sets the spawn counter to zero. It is then rebuilt from the saved
			// units that were already spawned, so a resumed battle keeps counting toward the spawn
			// limit.
			CreateBattleModel(mapNumber, sagaMapLevelId, difficulty, type, fuelAmount, allowedUnitAmount, hardCurrencyAmount, supportToolPoints, savedEntities);
			BattleModel.UnitsFromPlayer = savedUnits;
			for (int i = 0; i < savedUnits.Count; i++)
			{
				if (savedUnits[i].IsSpawned)
				{
					playerUnitsSpawnedCount++;
				}
			}
		}

		/// <summary>
		/// Create Battle Model 
		/// </summary>
		/// <param name="mapNumber"></param>
		/// <param name="sagaMapLevelId"></param>
		/// <param name="difficulty"></param>
		/// <param name="type"></param>
		/// <param name="savedEntities"></param>
		/// <param name="fuelAmount"></param>
		/// <param name="allowedUnitAmount"></param>
		/// <param name="hardCurrencyAmount"></param>
		private void CreateBattleModel(int mapNumber, int sagaMapLevelId, BattleDifficulty difficulty, BattleType type, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints, List<IBattleEntity> savedEntities = null)
		{

			BattleModel = new BattleModel()
			{
				Type = type,
				MapId = mapNumber,
				Difficulty = difficulty,
				SagaMapLevelId = sagaMapLevelId,
				PlayerFuelAmount = fuelAmount,
				AllowedUnitAmount = allowedUnitAmount,
				PlayerHardCurrencyAmount = hardCurrencyAmount,
                SupportToolPoints = supportToolPoints
			};

			// Load Map 
			if (type == BattleType.Pvp || type == BattleType.PvpReplay)
			{
				LoadConditionsForMap<DefenseMapVO>("actdefense" + mapNumber, savedEntities);
			}
			else
			{
				LoadConditionsForMap<MapVO>("actmap" + mapNumber, savedEntities);
			}

			// Reset spawn count
			playerUnitsSpawnedCount = 0;
			playerRetreated = false;

			// Set context flags
			IsPvpBattle = type == BattleType.Pvp;
			// Only PvpReplay counts as a replay here. The PvE replay started by StartReplayBattle
			// leaves this false unless its type says otherwise.
			IsReplayBattle = type == BattleType.PvpReplay;
		}

		/// <summary>
		/// Loads units of the given type from the players inventory and converts them into UnitModels
		/// </summary>
		/// <param name="unitType">if null, all units will be loaded</param>
		/// <returns></returns>
		private List<IUnitModel> LoadUnitsFromPlayer(UnitType unitType)
		{
			List<UnitEntity> unitsOfPlayer = GameEntityService.GetUnitsFromType(unitType);
			List<IUnitModel> units = new List<IUnitModel>();
			// Units being repaired and units at 0 health are left out of the battle deck.
			for (int i = 0; i < unitsOfPlayer.Count; i++)
			{
				//do not add repairing units
				if (!unitsOfPlayer[i].IsRepairing)
				{
					// Add only alive units
					if (unitsOfPlayer[i].GetCurrentHealthPoints() > 0)
					{
					    units.Add((IUnitModel) EntityModelConverter.CreateModelFromEntity(unitsOfPlayer[i], StaticDataService, AssetInfoService));
					}
				}
			}

			return units;
		}


		/// <summary>
		/// Retruns the BattleState based on the fulfilled conditions of the BattleModel
		/// </summary>
		/// <returns></returns>
		public BattleState GetBattleState()
		{	
			BattleState battleStateToReturn = BattleState.InProgress;

			// Win is checked before lose, so if both sets are satisfied the player wins.
			if (AreAllConditionsSatisfied(BattleModel.WinConditions))
			{
				battleStateToReturn = BattleState.PlayerWon;
			}
			else if (AreAllConditionsSatisfied(BattleModel.LoseConditions))
			{
				battleStateToReturn = BattleState.PlayerLost;
			}

			// Retreating only turns a battle that is still in progress into a loss. A battle that
			// has already been won or lost keeps its result.
			if (playerRetreated && battleStateToReturn == BattleState.InProgress)
			{
				battleStateToReturn = BattleState.PlayerLost;
			}

			return battleStateToReturn;
		}

        public void PlayerRetreated()
		{
			playerRetreated = true;
		}

		public bool IsPvpBattle
		{
			get;
			set;
		}

		public bool IsReplayBattle
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the number of stars collected based on the StarConditions
		/// </summary>
		/// <returns></returns>
		public int GetNumberOfStarsCollected()
		{
			int starsCollected = 0;
			// With no star conditions the result is 0.
			if (BattleModel.StarConditions != null)
			{
				for (int i = 0; i < BattleModel.StarConditions.Count; i++)
				{
					if (BattleModel.StarConditions[i].IsSatisfied())
					{
						starsCollected++;
					}
				} 
			}
			
			return starsCollected;
		}

		/// <summary>
		/// Checks if all specified conditions are satisfied
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		bool AreAllConditionsSatisfied(List<ICondition> conditions)
		{
			// An empty list never counts as satisfied. Without this, a map with no lose conditions
			// would end every battle at once.
			bool satisfied = conditions.Count > 0;
			for (int i = 0; i < conditions.Count; i++)
			{
				satisfied &= conditions[i].IsSatisfied();
			}
			return satisfied;
		}

		/// <summary>
		/// Loads a single map from an asset bundle, used for the conditions
		/// </summary>
		/// <param name="mapName"></param>
		/// <param name="savedEntities"></param>
		/// <typeparam name="T"></typeparam>
		private void LoadConditionsForMap<T>(string mapName, List<IBattleEntity> savedEntities) where T : MapBaseVO
		{
			AssetProvider.Instance.GetAsset<T>(mapName, (T map) =>
			{
				var mapToLoad = map;
				if (mapToLoad != null)
				{
					// The conditions are added inside the asset callback. They exist only once the
					// map asset has been delivered, and nothing is added if it comes back null.
					BattleModel.WinConditions.Add(ConditionBuilder.CreateWinConditions(mapToLoad.Conditions.Wins, MapService, StaticDataService, this, savedEntities));
					BattleModel.LoseConditions.Add(ConditionBuilder.CreateLoseConditions(mapToLoad.Conditions.Loses, MapService, StaticDataService, this, savedEntities));
					BattleModel.StarConditions.AddRange(
					ConditionBuilder.CreateStarConditions(mapToLoad.Conditions.Stars, MapService,
						StaticDataService, this, savedEntities));
				}
			});
		}


		/// <summary>
		/// Moves the unit down the given path, while calculating enemy reactions(if any), used for the map preview
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="path"></param>
		/// <returns>Information about the movement</returns>
		public MoveUnitVO MoveUnit(UnitModel unit, List<GridIndex> path)
		{
			// The damage total is a field that CreateEnemyReactionDictionary only adds to. It is
			// reset here, so every preview starts from zero. A direct call to
			// CreateEnemyReactionDictionary keeps adding to the previous total.
			totalDamageByWeapons = 0;
			GridIndex currentTileOfUnit;
			Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReaction = CreateEnemyReactionDictionary(unit, path, out currentTileOfUnit);
			// MoveUnit keeps only the part of the path up to the tile where the preview stopped. A
			// path of 6 tiles that stops at index 3 yields the first 4 tiles, so collectibles
			// beyond the stop are not offered.
			List<GridIndex> tilesToMoveUnitOn = path.GetRange(0, path.IndexOf(currentTileOfUnit) + 1);
			List<ICollectible> collectiblesOnPath = MapService.GetAllCollectiblesOnPath(unit, tilesToMoveUnitOn);
			return new MoveUnitVO(totalDamageByWeapons, currentTileOfUnit, tilesToMoveUnitOn, collectiblesOnPath, GetListOfEnemiesInvolved(enemyReaction), enemyReaction);
		}


		/// <summary>
		/// Returns all of the player deck units
		/// </summary>
		/// <returns>Player Deck Units</returns>
		public List<IUnitModel> GetPlayerUnits()
		{
			if (BattleModel == null)
			{
				return null;
			}

		    for (var i = 0; i < BattleModel.UnitsFromPlayer.Count; i++)
		    {
		        var unit = BattleModel.UnitsFromPlayer[i];
		        // CanSpawnForFuel is recalculated from the current fuel each time the list is
		        // read, because fuel changes during battle.
		        unit.CanSpawnForFuel = unit.SpawnCostFuel <= ResourcesService.GetPlayerFuelAmount();
		    }
		    return BattleModel.UnitsFromPlayer;
		}

		/// <summary>
		/// Returns unit with the given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public IUnitModel GetUnitById(ServerEntityKey id)
		{
			if (BattleModel == null)
			{
				return null;
			}
			else
			{
				for (int i = 0; i < BattleModel.UnitsFromPlayer.Count; i++)
				{
					IUnitModel playerUnit = BattleModel.UnitsFromPlayer[i];
					if (playerUnit.ModelUniqueId == id)
					{
						return playerUnit;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Check if Unit can spawn
		/// </summary>
		/// <param name="unitId"></param>
		/// <returns></returns>
		public bool CanSpawnUnit(ServerEntityKey unitId)
		{
			bool canSpawn = false;
			// A unit already on the map cannot be spawned again. Otherwise it must be in the deck,
			// alive, not yet spawned and above 0 health.
			if (MapService.GetUnitById(unitId) == null)
			{
				if (BattleModel != null)
				{
					canSpawn = BattleModel.UnitsFromPlayer.Find(unit=> unit.IsDead == false && unit.IsSpawned == false && unit.HealthPoints > 0 && unit.ModelUniqueId == unitId) != null;
				}
			}
			return canSpawn;
		}

		/// <summary>
		/// Spawns Unit with the given ID on the given spawn point 
		/// </summary>
		/// <param name="unitId"></param>
		/// <param name="spawnPoint"></param>
		/// <returns></returns>
		public IUnitModel SpawnUnit(ServerEntityKey unitId, GridIndex spawnPoint)
		{
			IUnitModel unit = BattleModel.UnitsFromPlayer.Find(unit1 => unit1.ModelUniqueId == unitId);
			if (unit != null)
			{
				UnitModel unitModel = unit as UnitModel;
				if (unitModel != null)
				{
					unitModel.IsSpawned = true;
					unitModel.Position = spawnPoint;
					MapService.AddSpawnedUnit(unitModel);
					// This counts toward the map's spawn limit, which IsSpawnLimitReached and
					// GetRemainingPlayerUnitSpawnCount check.
					playerUnitsSpawnedCount++;
				}

				// An item that is not a UnitModel returns null and is not counted.
				return unitModel;
			}

			return null;
		}

		/// <summary>
		/// Create Enemy Reaction Dictionary
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="path"></param>
		/// <param name="currentTileOfUnit"></param>
		/// <param name="enemiesOnPath"></param>
		/// <param name="ignoreHealth"></param>
		/// <param name="ignoreHiddenTowers"></param>
		/// <returns></returns>
		public Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> CreateEnemyReactionDictionary(UnitModel unit, List<GridIndex> path, out GridIndex currentTileOfUnit, List<WeaponShadowingVO> enemiesOnPath = null, bool ignoreHealth = false, bool ignoreHiddenTowers = false)
		{
			Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReaction =
				new Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>>();

			Dictionary<ServerEntityKey, LogicActionUtil.EnemyReaction> lastEnemyReaction = new Dictionary<ServerEntityKey, LogicActionUtil.EnemyReaction>();
			// Tiles before this index keep the current movement factor; the turn check only runs
			// again once i reaches it.
			int slowDownInTilesTriggerCounter = 0;
			bool shouldUpdateToRevealedTowerData = false;
			// Fraction of a tile that each step counts toward a tower's damage. It is 1 on
			// straight stretches and 0.7 around turns.
			float movementReductionInPath = 1;

			if (enemiesOnPath == null)
			{
				//Check if unit is in range and create list of shadowing
				enemiesOnPath = MapService.GetEnemiesOnPathWithRangeShadowing(unit, path);
			}

			// Index 0 is the tile the unit already stands on, so it never takes damage. If the
			// loop breaks early, gridIndex holds the tile where the unit stops.
			GridIndex gridIndex = path[0];
			for (int i = 0; i < path.Count; i++)
			{
				gridIndex = path[i];
				if (i > 0)
				{
					// Get all enemies by tile
					List<WeaponShadowingVO> enemiesInRangeOfEnemy = GetEnemiesWhichCanAffectTile(enemiesOnPath, gridIndex, unit);

					for (int enemyCounter = 0; enemyCounter < enemiesInRangeOfEnemy.Count; enemyCounter++)
					{
						WeaponShadowingVO enemy = enemiesInRangeOfEnemy[enemyCounter];
						if (ignoreHiddenTowers && enemy.Weapon.IsHidden)
						{
							continue;
						}

						if (enemy.Weapon.IsHidden)
						{
							shouldUpdateToRevealedTowerData = true;
						}


						// Initialize the reactions list for this enemy
						if (!enemyReaction.ContainsKey(enemy.Weapon.ModelUniqueId))
						{
							enemyReaction[enemy.Weapon.ModelUniqueId] = new List<LogicActionUtil.EnemyReaction>();
						}

						List<LogicActionUtil.EnemyReaction> enemyReactionForThisEnemy = enemyReaction[enemy.Weapon.ModelUniqueId];

						// Since the game has a "first come first search" status (meaning that tower that has registered first deals damage and gives the player bonus actions - other towers that register later do not deal damage and start in optimal down
						// Handle the case if the weapon range covers the prev tile

						if (!enemy.TilesInRangeWithShadowing.Contains(path[i - 1]))			//<-- Start tile is in range, so we dont reduce damage counter, because the entire distance we have counted
						{
							enemyReactionForThisEnemy.Add(CreateEnemyReaction(gridIndex, enemy.Weapon.DamagePower));
							totalDamageByWeapons += enemy.Weapon.DamagePower;
						}
						else
						{
							// A tower that covered the previous tile builds up fractional
							// distance. Its reaction is kept in lastEnemyReaction until a whole
							// tile is reached. Only then is it added to the tower's list.
							bool firstTimeThisTowerEntersRange = enemyReactionForThisEnemy.Count == 0;
							LogicActionUtil.EnemyReaction enemyReactionToUpdate;
							if (firstTimeThisTowerEntersRange)
							{
								//The tower first eneters the range of the player, though is in the optimal shooting position
								if (!lastEnemyReaction.ContainsKey(enemy.Weapon.ModelUniqueId))
								{
									lastEnemyReaction.Add(enemy.Weapon.ModelUniqueId, new LogicActionUtil.EnemyReaction
									{
										Start = gridIndex,
										Finish = gridIndex
									});


								}

								enemyReactionToUpdate = lastEnemyReaction[enemy.Weapon.ModelUniqueId];

							}
							else
							{
								enemyReactionToUpdate = enemyReactionForThisEnemy[enemyReactionForThisEnemy.Count - 1];
							}

							enemyReactionToUpdate.Finish = gridIndex;
							enemyReactionToUpdate.DistanceMoved += movementReductionInPath;

							// Calculate the total tiles the enemy is moved in the range of the player

							int numberOfTilesTheEnemyIsInRange = (int)enemyReactionToUpdate.DistanceMoved;
							enemyReactionToUpdate.DistanceMoved -= numberOfTilesTheEnemyIsInRange;

							totalDamageByWeapons += enemy.Weapon.DamagePower * numberOfTilesTheEnemyIsInRange;
							if (numberOfTilesTheEnemyIsInRange > 0)
							{
								// Put the reaction to the list of the other action for this enemy
								if (firstTimeThisTowerEntersRange)
								{
									enemyReactionForThisEnemy.Add(enemyReactionToUpdate);
								}

								enemyReactionToUpdate.ShotInfoList.Add(CreateShotInfo(gridIndex, unit.HealthPoints, enemy.Weapon.DamagePower * numberOfTilesTheEnemyIsInRange, totalDamageByWeapons));
							}
						}

						// Handle if the enemy has not depleted the Unit fully, so the unit will count the damage that it will take when rejoying the stat

						if (unit.HealthPoints > totalDamageByWeapons && (i == path.Count - 1))
						{
							List<ShotInfoVO> shotInfos = enemyReactionForThisEnemy[enemyReactionForThisEnemy.Count - 1].ShotInfoList;
							LogicActionUtil.EnemyReaction reactionInCurrentTile = enemyReactionForThisEnemy[enemyReactionForThisEnemy.Count - 1];
							if (reactionInCurrentTile.DistanceMoved > 0)
							{
								totalDamageByWeapons += enemy.Weapon.DamagePower;
								shotInfos.Add(CreateShotInfo(gridIndex, unit.HealthPoints, enemy.Weapon.DamagePower, totalDamageByWeapons));
							}						
						}

						// Handle the case if tank is already dead
						if (!ignoreHealth && unit.HealthPoints <= totalDamageByWeapons)
						{
							List<ShotInfoVO> shotInfos = enemyReactionForThisEnemy[enemyReactionForThisEnemy.Count - 1].ShotInfoList;
							shotInfos[shotInfos.Count - 1].TargetDestroyed = true;
							break;
						}
					}
				}

				// if a hidden tower is revealed, we need to update the total shadowing of all tiles, so the path/preview KIs are correct
				if (!ignoreHiddenTowers && shouldUpdateToRevealedTowerData)
				{
					break;
				}


				// handle case if tank is already dead
				if (!ignoreHealth && unit.HealthPoints <= totalDamageByWeapons)
				{
					break;
				}

				//reduce Path slot
				if (i >= slowDownInTilesTriggerCounter)
				{
					if (WillPathTurn(path, i))
					{
						slowDownInTilesTriggerCounter = i + 2;
						// Damage counted per tile drops to 0.7 while the unit turns. Three turning
						// steps add up to 2.1 tiles, so the tower fires twice instead of three
						// times.
						movementReductionInPath = 0.7f;
					}
					else
					{
						slowDownInTilesTriggerCounter = 0;
						movementReductionInPath = 1;
					}
				}
			}

			currentTileOfUnit = gridIndex;

			return enemyReaction;
		}


		/// <summary>
		/// Returns all enemies in range of a tile and reduces the dictionaries of other enemies accordingly
		/// </summary>
		/// <param name="enemies"></param>
		/// <param name="gridIndex"></param>
		/// <param name="unit"></param>
		/// <returns></returns>
		List<WeaponShadowingVO> GetEnemiesWhichCanAffectTile(List<WeaponShadowingVO> enemies, GridIndex gridIndex, UnitModel unit)
		{
			List<WeaponShadowingVO> enemiesInRange = new List<WeaponShadowingVO>();
			List<WeaponShadowingVO> revealingEnemies = new List<WeaponShadowingVO>(); //List of enemies, which where previously hidden (if revealed)
			bool revealedATower = false;

			//create a list of all enemies in range of the current tile
			for (int i = 0; i < enemies.Count; i++)
			{
				WeaponShadowingVO enemy = enemies[i];
				if (enemy.TilesInRangeWithShadowing.Contains(gridIndex))
				{
					enemiesInRange.Add(enemy);
				}
			}

			//order the list by distance
			if (enemiesInRange.Count > 1)
			{
				// Nearest towers come first. This makes the first hidden tower in the list the one
				// that reveals itself, which matters for the next loop.
				enemiesInRange.Sort((enemy1, enemy2) => GridIndex.Distance(enemy1.Weapon.Position, gridIndex).CompareTo(GridIndex.Distance(enemy2.Weapon.Position, gridIndex)));
			}

			// Reveal / recalculate shadowing for the first enemy that is revealed, all other get old reveal damage via LogicActionUtil.
			// Remove enemies that, due to revealing (recalculated shadowing), don't have a line of sight
			for (int i = 0; i < enemiesInRange.Count; i++)
			{
				WeaponShadowingVO enemy = enemiesInRange[i];
				// After a tower has been revealed, every later tower has its shadowing calculated
				// again against the current shot blockers. This overwrites
				// TilesInRangeWithShadowing on the shared object, and the change stays after this
				// call.
				if (revealedATower)
				{
					// recalculate shadowing, so that only the first revealed turret can reveal shadowed towers/turrets.
					List<GridIndex> tilesInRangeWithoutShadowing = enemy.TilesInRangeWithShadowing;
                    List<IDestructible> shotBlockers = new List<IDestructible>();
                    if (!enemy.Weapon.IsIgnoringShadowing && enemy.Weapon is IEnemyWeapon)
				    {				       
				        shotBlockers = MapService.GetAllShotBlockersInTileRange(enemy.Weapon.ModelUniqueId, ((IEnemyWeapon)enemy.Weapon).TargetType, tilesInRangeWithoutShadowing);
				    }
					enemy.TilesInRangeWithShadowing = MapUtils.CalculateTilesInRangeWithShadowing(enemy.Weapon, tilesInRangeWithoutShadowing, shotBlockers, unit);
					if (!enemy.TilesInRangeWithShadowing.Contains(gridIndex))
					{
						// remove weapon from the unit's sight, because it got revealed by a weapon in front of it
						enemiesInRange.Remove(enemy);
						// The item was removed, so step the index back one. Otherwise the next
						// tower would move into this slot and be skipped.
						i--;
					}
				}
				// While the loop runs, a hidden tower is marked visible. This lets the shadowing
				// recalculation for the towers behind it treat it as revealed.
				if (enemy.Weapon.IsHidden)
				{
					enemy.Weapon.IsHidden = false;
					revealingEnemies.Add(enemy);
					revealedATower = true;
				}
			}

			//revert back the revealed towers, so they still have their old data for the reveal generation
			if (revealingEnemies.Count > 0)
			{
				for (int i = 0; i < revealingEnemies.Count; i++)
				{
					revealingEnemies[i].Weapon.IsHidden = true;
				}
			}

			return enemiesInRange;
		}


		/// <summary>
		/// Return true if a path will turn
		/// </summary>
		/// <param name="path"></param>
		/// <param name="currentTileIndex"></param>
		/// <returns></returns>
		bool WillPathTurn(List<GridIndex> path, int currentTileIndex)
		{
			bool willTurn = false;
			// if the path is not shorten then this code will check of the path will turn
			if (currentTileIndex + 2 < path.Count)
			{
				willTurn = path[currentTileIndex].Row != path[currentTileIndex + 2].Row && path[currentTileIndex].Column != path[currentTileIndex + 2].Column;
			}

			return willTurn;
		}

		/// <summary>
		/// Check if tiles are neighbours
		/// </summary>
		/// <param name="tile1"></param>
		/// <param name="tile2"></param>
		/// <returns></returns>
		bool AreTilesNeighbours(GridIndex tile1, GridIndex tile2)
		{
			bool tilesAreNeighbours = false;
			// Horizontally neighbours
			if (tile1.Row == tile2.Row && Math.Abs(tile1.Column - tile2.Column) == 1)
			{
				tilesAreNeighbours = true;
			}
			//Vertically neighbours
			else if (tile1.Column == tile2.Column && Math.Abs(tile1.Row - tile2.Row) == 1)
			{
				tilesAreNeighbours = true;
			}

			return tilesAreNeighbours;
		}



		/// <summary>
		/// Creates an enemy reaction
		/// </summary>
		/// <param name="tile"></param>
		/// <param name="damageByEnemy"></param>
		/// <returns></returns>
		LogicActionUtil.EnemyReaction CreateEnemyReaction(GridIndex tile, float damageByEnemy)
		{
			LogicActionUtil.EnemyReaction enemyReaction = new LogicActionUtil.EnemyReaction
			{
				Start = tile,
				Finish = tile
			};
			enemyReaction.ShotInfoList.Add(new ShotInfoVO(tile, damageByEnemy, false, 0f, false));

			return enemyReaction;
		}

		/// <summary>
		/// Creates a ShotInfo object
		/// </summary>
		/// <param name="tile"></param>
		/// <param name="unitHealth"></param>
		/// <param name="damageByEnemyWeapon"></param>
		/// <param name="totalWeaponDamage"></param>
		/// <returns></returns>
		ShotInfoVO CreateShotInfo(GridIndex tile, float unitHealth, float damageByEnemyWeapon, float totalWeaponDamage)
		{
			// When the shot kills the unit, only the health that was left counts as damage. For
			// example, with health 10, total damage 12 and a weapon of 5, the shot deals 3 and is
			// marked destroyed.
			float damage = unitHealth > totalWeaponDamage ? damageByEnemyWeapon : damageByEnemyWeapon - Math.Abs(unitHealth - totalWeaponDamage);
			bool destroyed = unitHealth <= totalWeaponDamage;
			return new ShotInfoVO(tile, damage, destroyed, 0f, false);
		}

		/// <summary>
		/// Gets list of weapons for all enemies involved
		/// </summary>
		/// <param name="enemyReaction"></param>
		/// <returns></returns>
		private List<IEnemyWeapon> GetListOfEnemiesInvolved(Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReaction)
		{
			List<IEnemyWeapon> enemiesInvolved = new List<IEnemyWeapon>();

			if (enemyReaction != null)
			{
				ServerEntityKey[] enemyKeys = new ServerEntityKey[enemyReaction.Keys.Count];
				enemyReaction.Keys.CopyTo(enemyKeys, 0);

				for (int i = 0; i < enemyKeys.Length; i++)
				{
					enemiesInvolved.Add(MapService.GetEnemyWeaponById(enemyKeys[i]));
				}
			}

			return enemiesInvolved;
		}


		/// <summary>
		/// Saves the arguments and waits until Commit gets called
		/// </summary>
		/// <param name="involvedEntities"></param>
		/// <param name="actions"></param>
		public void LogBattleAction(List<IBattleEntity> involvedEntities, List<LogicActionModel> actions)
		{
			// A second log before Commit replaces the earlier actions, so those are never applied.
			if (lastActions != null)
			{
				GGLog.LogWarning("BattleService: last actions not commited", LogMessageType.GameLogic);
			}
			lastActions = actions;
			lastInvolvedEntities = involvedEntities;
		}

		/// <summary>
		/// Clears the last battle action
		/// </summary>
		public void ClearLastCachedBattleAction()
		{
			lastActions = null;
			lastInvolvedEntities = null;
		}

		/// <summary>
		/// returns those actions that were previously logged
		/// </summary>
		/// <returns></returns>
		public List<LogicActionModel> GetLastBattleActions()
		{
			return lastActions;
		}


		/// <summary>
		/// Commit all effects, logged to BattleService beforehand via LogBattleAction
		/// </summary>
		/// <returns>List with all entities which were influenced by these actions.</returns>
		public List<IBattleEntity> Commit()
		{
			if (lastActions == null)
			{
				GGLog.LogWarning("Trying to commit state without previous action", LogMessageType.GameLogic);
				return null;
			}

			// Effects are applied before the cache is cleared. The involved entities are copied
			// out first because clearing sets the field to null.
			UpdateEntities(lastActions);

			List<IBattleEntity> involvedEntities = lastInvolvedEntities;
			ClearLastCachedBattleAction();

			return involvedEntities;
		}

		/// <summary>
		/// Updates the model with the new values from the actions
		/// </summary>
		/// <param name="actions"></param>
		public void UpdateEntities(List<LogicActionModel> actions)
		{
			for (int i = 0; i < actions.Count; i++)
			{
				LogicActionModel action = actions[i];

				switch (action.Type)
				{
					case ActionType.EnemyAttack:
						List<ShotInfoVO> shotInfo = action.Params["ShotInfo"] as List<ShotInfoVO>;
						ServerEntityKey unitMId_EnemyAttack = (ServerEntityKey)action.Params["UnitId"];
						UnitModel targetUnit = MapService.GetUnitById(unitMId_EnemyAttack);
						if (targetUnit != null && shotInfo != null)
						{
							// Only the first shot entry is applied for a direct enemy attack.
							// Health never goes below 0.
							targetUnit.HealthPoints = Math.Max(0, targetUnit.HealthPoints - (int)shotInfo[0].DamageAmount);
						}

						ServerEntityKey enemyId = (ServerEntityKey)action.Params["EnemyId"];
						ITowerModel targetTower = MapService.GetTowerById(enemyId);
						if (targetTower != null)
						{
							// A tower that attacks is revealed for good on the model.
							targetTower.IsHidden = false;
						}
						break;
					case ActionType.EnemyDestroyed:
						UpdateEnemyDestroyedAction(action);
						break;
					case ActionType.AirStrikeAttack:
						List<SupportToolDamageInfoVO> supportToolDamageList = (List<SupportToolDamageInfoVO>)action.Params["SupportToolDamageListInfo"];
						for (int supportToolCounter = 0; supportToolCounter < supportToolDamageList.Count; supportToolCounter++)
						{
							SupportToolDamageInfoVO supportToolDamage = supportToolDamageList[supportToolCounter];
							IDestructible tileDestructible = MapService.GetDestructibleById(supportToolDamage.TargetId);
							if (tileDestructible != null)
							{
							    ((DestructibleModelBase) tileDestructible).HealthPoints = Math.Max(0, tileDestructible.HealthPoints - (int)supportToolDamage.DamageAmount);
                            }
						}

						//check for enemy destroyed sub actions (cause the weapon was destroyed)
						if (action.SubActions != null && action.SubActions.Count > 0)
						{
							for (int subActionCounter = 0; subActionCounter < action.SubActions.Count; subActionCounter++)
							{
								switch (action.SubActions[subActionCounter].Type)
								{
									case ActionType.EnemyDestroyed:
										UpdateEnemyDestroyedAction(action.SubActions[subActionCounter]);
										break;
								}
							}
						}
						break;
					case ActionType.Reveal:
						break;
					case ActionType.UnitAttack:
						shotInfo = action.Params["ShotInfo"] as List<ShotInfoVO>;
						enemyId = (ServerEntityKey)action.Params["EnemyId"];
						if (shotInfo != null)
						{

							IDestructible destructibleEnemy = MapService.GetDestructibleById(enemyId);
							if (destructibleEnemy != null)
							{
							    ((DestructibleModelBase) destructibleEnemy).HealthPoints = Math.Max(0, destructibleEnemy.HealthPoints - (int)shotInfo[0].DamageAmount);
							    ServerEntityKey unitMId_UnitAttack = (ServerEntityKey)action.Params["UnitId"];
								UnitModel actionUnit = MapService.GetUnitById(unitMId_UnitAttack);
								if (actionUnit != null)
								{
									IConsumableModel combatSlot = actionUnit.CombatSlot;
									// Ammo and remaining shots are used up only when the target
									// destructible was found.
									if (combatSlot != null && combatSlot.Type == BattleConsumableType.UNIT_COMBAT_AMMO && combatSlot.Amount > 0)
									{
										combatSlot.Amount = combatSlot.Amount - 1;
									}
									
									if (actionUnit.HasShotsLeft)
									{
										actionUnit.RemainingShots = actionUnit.RemainingShots - 1;
									}
								}
							}
						}
						break;
					case ActionType.UnitDestroyed:
						MapService.RemoveDestructible(MapService.GetDestructibleById((ServerEntityKey)action.Params["UnitId"]));
						break;
					case ActionType.UnitMove:
						ServerEntityKey unitMId_UnitMove = (ServerEntityKey)action.Params["UnitId"];
						UnitModel unit = MapService.GetUnitById(unitMId_UnitMove);
						List<GridIndex> tilesToMoveOn = action.Params["Path"] as List<GridIndex>;
						if (tilesToMoveOn != null && tilesToMoveOn.Count > 0 && unit != null)
						{
							// The unit moves to the last tile of the logged path, whatever the
							// tiles in between are.
							unit.Position = tilesToMoveOn[tilesToMoveOn.Count - 1];
						}

						//check for subactions
						if (action.SubActions != null && action.SubActions.Count > 0)
						{
							// Update results for child actions looking for Collectibles and EnemyReaction
							for (int subActionCounter = 0; subActionCounter < action.SubActions.Count; subActionCounter++)
							{
								switch (action.SubActions[subActionCounter].Type)
								{
									case ActionType.Collect:
										MapService.GetCollectibleById((ServerEntityKey)action.SubActions[subActionCounter].Params["CollectableId"]).IsCollected = true;
										break;
									case ActionType.EnemyReaction:
										// Apply enemy reaction damage
										shotInfo = action.SubActions[subActionCounter].Params["ShotInfo"] as List<ShotInfoVO>;
										if (shotInfo != null && shotInfo.Count > 0)
										{
											if (unit != null)
											{
												// Unlike EnemyAttack, every shot of a reaction is
												// applied, one after another, and health stops at 0.
												for (int shotInfoCounter = 0; shotInfoCounter < shotInfo.Count; shotInfoCounter++)
												{
													unit.HealthPoints = Math.Max(0, unit.HealthPoints - (int)shotInfo[shotInfoCounter].DamageAmount);
												}
											}

											enemyId = (ServerEntityKey)action.SubActions[subActionCounter].Params["EnemyId"];
											ITowerModel t = MapService.GetTowerById(enemyId);
											if (t != null)
											{
												t.IsHidden = false;
											}
										}
										break;
								}
							}
						}
						break;
				}
			}
		}

		private void UpdateEnemyDestroyedAction(LogicActionModel action)
		{
			ServerEntityKey enemyId_EnemyDestroyed = (ServerEntityKey)action.Params["EnemyId"];
			IDestructible destructibleEnemy = MapService.GetDestructibleById(enemyId_EnemyDestroyed);
			if (destructibleEnemy != null)
			{
				MapService.RemoveDestructible(destructibleEnemy);
			}
		}

        public int GetPlayerUnitsSpawnedCount()
		{
		    return playerUnitsSpawnedCount;
		}

		public int GetRemainingPlayerUnitSpawnCount()
		{
			// An AllowedUnitAmount of -1 means no limit. The remaining count is then -1 too. For
			// example, a limit of 5 with 3 units spawned leaves 2.
			int targetAmount = MapService.GetMap().AllowedUnitAmount;
			return targetAmount == -1 ? -1 : MapService.GetMap().AllowedUnitAmount - playerUnitsSpawnedCount;
		}

		public void ResetForTesting()
		{
			playerUnitsSpawnedCount = 0;
		}

		public bool IsSpawnLimitReached()
		{
			int targetAmount = MapService.GetMap().AllowedUnitAmount;
			// With a limit of -1 the limit is never reached. Otherwise it is reached as soon as
			// the spawned count equals or passes the limit.
			return targetAmount != -1 && !(playerUnitsSpawnedCount < MapService.GetMap().AllowedUnitAmount);
		}

	    public bool GetBattleShouldResetForTeaching()
	    {
	        return false;
	    }

	    public void SetBattleShouldResetForTeaching(bool shouldReset)
	    {
	    }

		#region Path Preview

		/// <summary>
		/// Checks if the given enemy is contained in the list of enemies the unit starts in range of
		/// </summary>
		/// <param name="unitInRangeOfEnemyList"></param>
		/// <param name="enemy"></param>
		/// <returns></returns>
		private bool IsUnitStartingInRangeOfThisTower(List<WeaponShadowingVO> unitInRangeOfEnemyList, WeaponShadowingVO enemy)
		{
			bool found = false;
			for (int i = 0; i < unitInRangeOfEnemyList.Count; i++)
			{
				if (enemy.Weapon.ModelUniqueId == unitInRangeOfEnemyList[i].Weapon.ModelUniqueId)
				{
					found = true;
					break;
				}
			}

			return found;
		}
		#endregion
	}
}
