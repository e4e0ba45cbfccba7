/*
 * Turns gameplay outcomes (a unit attacking, a unit moving under fire, a support tool being used)
 * into ordered lists of LogicActionModel entries, each with an ActionType and a string-keyed
 * Params dictionary that later consumers read by key. The composite builders call the
 * single-action factories and decide from hit points and summed damage whether destroyed actions
 * are appended. Some actions nest others in SubActions, such as reactions and pickups under a move
 * or destructions under an air strike. Factories read current model state (health, slots,
 * positions) when they run.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.supportTools;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.utils
{
	public static class LogicActionUtil
	{

		/// <summary>
		/// Builds actions in a fixed order: the unit's attack, the target's destruction if the shot
		/// is lethal, one attack per qualifying enemy weapon, then the unit's destruction if the
		/// enemies' summed damage is lethal.
		/// </summary>
		public static List<LogicActionModel> CreateAttackEnemyActions(IUnitModel unit, IDestructible target,
		                                                              List<WeaponShadowingVO>
			                                                              enemiesWhichCanShoot,
		                                                              IRewardService rewardService)
		{
			int totalDamageByEnemies = 0;
			var actions = new List<LogicActionModel>();

			LogicActionModel unitAttack = CreateUnitAttackAction(unit, target);
			actions.Add(unitAttack);
			// Reads back the single ShotInfoVO list stored by CreateUnitAttackAction, so the
			// lethal check below uses the damage after any combat-ammo bonus.
			List<ShotInfoVO> shotInfoList = unitAttack.Params["ShotInfo"] as List<ShotInfoVO>;

			// Lethal when health does not exceed damage, e.g. 50 HP against a 60 damage shot adds
			// the destroyed action.
			if (target.HealthPoints <= shotInfoList[0].DamageAmount)
			{
				actions.Add(CreateEnemyDestroyedAction(target, unit, rewardService));
			}

			// One shot left before this attack means this shot uses it up, so it is flagged on the
			// shot info.
			if (unit.RemainingShots == 1)
			{
				shotInfoList[0].OutOfShots = true;
			}

			if (enemiesWhichCanShoot != null)
			{
				for (int i = 0; i < enemiesWhichCanShoot.Count; i++)
				{
					var weaponShadowingVo = enemiesWhichCanShoot[i];
					// A weapon fires back unless it belongs to the target and that target is
					// killed by this shot; weapons of other entities always fire.
					if (target.ModelUniqueId != weaponShadowingVo.Weapon.ModelUniqueId ||
					    (target.HealthPoints > shotInfoList[0].DamageAmount &&
					     target.ModelUniqueId == weaponShadowingVo.Weapon.ModelUniqueId))
					{
						// Damage is summed from the weapons' DamagePower only, with no bonus
						// applied, and only for weapons that fire.
						totalDamageByEnemies += enemiesWhichCanShoot[i].Weapon.DamagePower;
						actions.Add(CreateEnemyAttackAction(unit, enemiesWhichCanShoot[i].Weapon));
					}
				}
			}

			// Destruction is placed at the unit's current position, as the attack does not move
			// it.
			if (unit.HealthPoints <= totalDamageByEnemies)
			{
				actions.Add(CreateUnitDestroyedAction(unit, unit.Position));
			}

			return actions;
		}

		/// <summary>
		/// Returns the move action, and, if the accumulated weapon damage is lethal, a
		/// unit-destroyed action after it; enemy reactions and pickups go into the move action's
		/// SubActions, reactions first, then collects.
		/// </summary>
		public static List<LogicActionModel> CreateMoveUnitActions(IUnitModel unit, MoveUnitVO moveUnitVo)
		{
			int totalDamageByWeapons = moveUnitVo.TotalDamageByWeapons;
			List<GridIndex> actualPath = moveUnitVo.ActualPath;
			List<ICollectible> collectibles = moveUnitVo.Collectibles;
			Dictionary<ServerEntityKey, List<EnemyReaction>> enemyReactionDict = moveUnitVo.EnemyReactionDict;
			var actions = new List<LogicActionModel>();

			LogicActionModel unitMoveAction = CreateUnitMoveAction(unit, actualPath);
			actions.Add(unitMoveAction);

			if (enemyReactionDict.Keys.Count > 0)
			{
				// Keys are copied into an array and reactions are added in that key order, each
				// key's list in its own order.
				var enemyReactionKeys = new ServerEntityKey[enemyReactionDict.Keys.Count];
				enemyReactionDict.Keys.CopyTo(enemyReactionKeys, 0);
				for (int i = 0; i < enemyReactionKeys.Length; i++)
				{
					ServerEntityKey key = enemyReactionKeys[i];
					List<EnemyReaction> reactionList = enemyReactionDict[key];
					for (int j = 0; j < reactionList.Count; j++)
					{
						EnemyReaction info = reactionList[j];
						unitMoveAction.SubActions.Add(CreateEnemyReactionAction(unit, key, info.Start, info.Finish,
							info.ShotInfoList));
					}
				}
			}

			unitMoveAction.SubActions.AddRange(CreateCollectActions(unit, collectibles));

			// Uses the precomputed TotalDamageByWeapons from the VO rather than summing the
			// reaction shots.
			if (unit.HealthPoints <= totalDamageByWeapons)
			{
				// The unit dies where its path ends, so a lethal move needs a non-empty ActualPath
				// or the index throws.
				GridIndex lastPathPosition = moveUnitVo.ActualPath[moveUnitVo.ActualPath.Count - 1];
				actions.Add(CreateUnitDestroyedAction(unit, lastPathPosition));
			}

			return actions;
		}


		/// <summary>
		/// Dispatches on the support tool id; an id that matches no case yields an empty list.
		/// Entities the tool hits are appended to involvedEntities for the caller.
		/// </summary>
		public static List<LogicActionModel> CreateSupportToolActions(
			ISupportToolModel supportToolModel, GridIndex position,
			ref List<IBattleEntity> involvedEntities,
			IMapService mapService, BalancingModel balancingModel, IRewardService rewardService)
		{
			var actions = new List<LogicActionModel>();

			switch (supportToolModel.Id)
			{
				case 108000001:
				{
					ExecuteAirStrikeAction(supportToolModel, position, ref involvedEntities, mapService, ref actions,
						balancingModel, rewardService);
					break;
				}
			}

			return actions;
		}

		/// <summary>
		/// Adds one AirStrikeAttack action whose SubActions hold a destroyed action per lethally
		/// hit entity, and whose Params get the damage list and strike position after all tiles are
		/// scanned.
		/// </summary>
		private static void ExecuteAirStrikeAction(ISupportToolModel supportToolModel, GridIndex position,
		                                           ref List<IBattleEntity> involvedEntities, IMapService mapService,
		                                           ref List<LogicActionModel> actions, BalancingModel balancingModel,
		                                           IRewardService rewardService)
		{
			var air = new LogicActionModel {Type = ActionType.AirStrikeAttack};
			air.Params.Add("SupportToolId", supportToolModel.Id);
			actions.Add(air);

			var allTargetInfo = new List<SupportToolDamageInfoVO>();

			// Starts as a copy of the requested position and is replaced by the tile whose offset
			// is (0,0), if the pattern contains one.
			var supportToolPosition = new GridIndex(position.Row, position.Column);

			for (int i = 0; i < supportToolModel.AffectedTiles.Count; i++)
			{
				// Affected tiles are offsets added to the target position.
				GridIndex tilePos = position + supportToolModel.AffectedTiles[i];

				if (supportToolModel.AffectedTiles[i].Row == 0 && supportToolModel.AffectedTiles[i].Column == 0)
				{
					supportToolPosition = tilePos;
				}

				IDestructible entity = mapService.GetDestructibleOnTile(tilePos);

				if (entity == null) continue;

				// Units on affected tiles are never damaged or recorded by the strike.
				if (entity is IUnitModel) continue;

				var buildingLevelItemNodeVo = balancingModel.GetItemVO<IBuildinglevelItemNodeVO>(entity.BalancingId);

				// Entities without a building level VO are still hit; only buildings whose
				// BuildingId is in the unaffected list are skipped.
				if (buildingLevelItemNodeVo != null
				    && supportToolModel.UnaffectedBuildingId.Contains(buildingLevelItemNodeVo.BuildingId))
					continue;

				involvedEntities.Add(entity);

				// Every hit entity gets the full tool damage; the flag records whether it was
				// already at zero health before this strike.
				allTargetInfo.Add(new SupportToolDamageInfoVO(entity.ModelUniqueId, tilePos, supportToolModel.Damage,
					(entity.HealthPoints <= 0)));

				if (entity.HealthPoints <= supportToolModel.Damage)
				{
					// The attacker passed is the tool model, not a unit, so the destroyed action
					// carries no unit XP reward.
					LogicActionModel enemyDestroyed = CreateEnemyDestroyedAction(entity, supportToolModel,
						rewardService);
					air.SubActions.Add(enemyDestroyed);
				}
			}

			air.Params.Add("SupportToolDamageListInfo", allTargetInfo);
			air.Params.Add("SupportToolPosition", supportToolPosition);
		}

		/// <summary>
		/// Adds a Reveal action holding the tool id and the position resolved from the (0,0)
		/// offset, as in the air strike, but touches no entities.
		/// </summary>
		private static void ExecuteStealthRevealAction(ISupportToolModel supportToolModel, GridIndex position,
		                                               ref List<IBattleEntity> involvedEntities, IMapService mapService,
		                                               ref List<LogicActionModel> actions)
		{
			var reveal = new LogicActionModel {Type = ActionType.Reveal};
			reveal.Params.Add("SupportToolId", supportToolModel.Id);
			actions.Add(reveal);

			var supportToolPosition = new GridIndex(position.Row, position.Column);

			for (int i = 0; i < supportToolModel.AffectedTiles.Count; i++)
			{
				GridIndex tilePos = position + supportToolModel.AffectedTiles[i];

				if (supportToolModel.AffectedTiles[i].Row == 0 && supportToolModel.AffectedTiles[i].Column == 0)
				{
					supportToolPosition = tilePos;
				}
			}

			reveal.Params.Add("SupportToolPosition", supportToolPosition);
		}


		/// <summary>
		/// A null list gives an empty result rather than throwing; one Collect action per
		/// collectible, in list order.
		/// </summary>
		public static List<LogicActionModel> CreateCollectActions(IUnitModel unit, List<ICollectible> collectables)
		{
			var ret = new List<LogicActionModel>();
			if (collectables != null)
			{
				for (int i = 0; i < collectables.Count; i++)
				{
					ret.Add(CreateCollectAction(unit, collectables[i]));
				}
			}

			return ret;
		}

		/// <summary>
		/// Produces one shot whose damage includes the combat-ammo bonus when such a slot has
		/// charges left.
		/// </summary>
		public static LogicActionModel CreateUnitAttackAction(IUnitModel unit, IDestructible enemy)
		{
			var ret = new LogicActionModel() {Type = ActionType.UnitAttack};

			int damageAmount = unit.DamagePower;

			IConsumableModel combatSlot = unit.CombatSlot;
			if (combatSlot != null && combatSlot.Type == BattleConsumableType.UNIT_COMBAT_AMMO && combatSlot.Amount > 0)
			{
				// The float result is truncated, e.g. 40 power with Percent 0.25 gives 50, and the
				// bonus stored below is 50 - 40 = 10.
				damageAmount = (int) (unit.DamagePower * (1.0f + combatSlot.Percent));
			}

			// The third argument flags whether the enemy was already at zero health when the
			// action was built.
			var shotInfo = new List<ShotInfoVO>()
			{
				new ShotInfoVO(enemy.Position, damageAmount, (enemy.HealthPoints <= 0),
					damageAmount - unit.DamagePower)
			};

			ret.Params.Add("EnemyId", enemy.ModelUniqueId);
			ret.Params.Add("UnitId", unit.ModelUniqueId);
			ret.Params.Add("ShotInfo", shotInfo);

			return ret;
		}
		
		public static LogicActionModel CreateUnitMoveAction(IUnitModel unit, List<GridIndex> path)
		{
			var ret = new LogicActionModel() {Type = ActionType.UnitMove};

			ret.Params.Add("Path", path);
			ret.Params.Add("UnitId", unit.ModelUniqueId);
			ret.Params.Add("UnitType", unit.Type);

			return ret;
		}

		public static LogicActionModel CreateUnitDestroyedAction(IUnitModel unit, GridIndex position)
		{
			var ret = new LogicActionModel() {Type = ActionType.UnitDestroyed};
			ret.Params.Add("UnitId", unit.ModelUniqueId);
			ret.Params.Add("UnitType", unit.Type);
			ret.Params.Add("UnitPosition", position);

			return ret;
		}

		/// <summary>
		/// The enemy's shot uses its raw DamagePower with a bonus of zero, aimed at the unit's
		/// current position.
		/// </summary>
		public static LogicActionModel CreateEnemyAttackAction(IUnitModel unit, IWeapon enemy)
		{
			var ret = new LogicActionModel {Type = ActionType.EnemyAttack};

			var shotInfo = new List<ShotInfoVO>
			{
				new ShotInfoVO(unit.Position, enemy.DamagePower, (unit.HealthPoints <= 0), 0)
			};

			ret.Params.Add("UnitType", unit.Type);
			ret.Params.Add("EnemyId", enemy.ModelUniqueId);
			ret.Params.Add("UnitId", unit.ModelUniqueId);
			ret.Params.Add("ShotInfo", shotInfo);

			return ret;
		}

		/// <summary>
		/// Always grants a destruction reward sized by the enemy's SupportToolPoints; when the
		/// attacker is a unit it also grants unit XP, raised by an XP booster slot with charges
		/// left.
		/// </summary>
		public static LogicActionModel CreateEnemyDestroyedAction(IDestructible enemy, object attackingObjectModel,
		                                                          IRewardService rewardService)
		{
			var action = new LogicActionModel
				{
					Type = ActionType.EnemyDestroyed
				};
			var rewards = new List<RewardVO> {rewardService.CreateReward(101000004, enemy.SupportToolPoints, RewardType.Destruction)};
			if (attackingObjectModel is IUnitModel)
			{
				long unitXp = enemy.RewardUnitXP;
				var unit = attackingObjectModel as IUnitModel;
				IConsumableModel boosterSlot = unit.BoosterSlot;
				if (boosterSlot != null
				    && boosterSlot.Type == BattleConsumableType.UNIT_BOOSTER_UNIT_XP
				    && boosterSlot.Amount > 0)
				{
					// The increase is truncated to an int, e.g. 100 XP with Percent 0.5 becomes
					// 150.
					unitXp += (int) (unitXp * boosterSlot.Percent);
				}

				RewardVO rewardVo = rewardService.CreateReward(101003002, unitXp,
					RewardType.Destruction);
				// BonusAmount isolates the booster's share, 150 - 100 = 50 in that example, and is
				// zero without a booster.
				rewardVo.BonusAmount = (unitXp - enemy.RewardUnitXP);
				rewards.Add(rewardVo);
			}
			action.Params.Add("EnemyId", enemy.ModelUniqueId);
			action.Params.Add("EnemyIsHq", enemy.IsHeadQuarter);
			action.Params.Add("EnemyPosition", enemy.Position);
			// Rewards are stored as an array, not the list.
			action.Params.Add("RewardsInfoList", rewards.ToArray());
			action.Params.Add("SupportToolPointsEarned", enemy.SupportToolPoints);

			return action;
		}

		/// <summary>
		/// Only packages the given data; shots and path points come from the caller, such as the
		/// EnemyReaction entries used in CreateMoveUnitActions.
		/// </summary>
		public static LogicActionModel CreateEnemyReactionAction(IUnitModel unit, ServerEntityKey enemyModelId,
		                                                         GridIndex start, GridIndex finish,
		                                                         List<ShotInfoVO> shotInfoList)
		{
			var enemyReactionAction = new LogicActionModel
				{
					Type = ActionType.EnemyReaction
				};
			enemyReactionAction.Params.Add("UnitId", unit.ModelUniqueId);
			enemyReactionAction.Params.Add("EnemyId", enemyModelId);
			enemyReactionAction.Params.Add("StartPoint", start);
			enemyReactionAction.Params.Add("EndPoint", finish);
			enemyReactionAction.Params.Add("ShotInfo", shotInfoList);
			return enemyReactionAction;
		}

		public static LogicActionModel CreateCollectAction(IUnitModel unit, ICollectible collectible)
		{
			var action = new LogicActionModel {Type = ActionType.Collect};
			action.Params.Add("UnitId", unit.ModelUniqueId);
			action.Params.Add("CollectableId", collectible.ModelUniqueId);
			action.Params.Add("CollectOnTile", collectible.Position);
			return action;
		}

		/// <summary>
		/// Holds one enemy's reaction during a move: where it started and finished, how far it
		/// moved and the shots it fired.
		/// </summary>
		public class EnemyReaction
		{
			public GridIndex Start;
			public GridIndex Finish;
			public float DistanceMoved;

			/// <summary>
			/// Initialised so ToString and callers can iterate without a null check.
			/// </summary>
			public List<ShotInfoVO> ShotInfoList = new List<ShotInfoVO>();

			public EnemyReaction()
			{
			}

			/// <summary>
			/// Joins the shots with ", " after the start, finish and distance, putting the shot
			/// list on its own line.
			/// </summary>
			public override string ToString()
			{
				string s = string.Empty;
				for (int i = 0; i < ShotInfoList.Count; i++)
				{
					if (i > 0)
					{
						s += ", ";
					}
					s += ShotInfoList[i];
				}

				return "Start: " + Start.ToString() + " | Finish: " + Finish.ToString() + " | Distance Moved: " +
				       DistanceMoved +
				       "\nShot Info: " + s;
			}
		}
	}
}
