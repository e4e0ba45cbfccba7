/*
 * Precondition that estimates the damage a unit deals against a tower in a given number of shots.
 * It passes when that damage stays below the tower's static health points. The unit is found among
 * the unfinished battle's entities by mapping each unit's balancing id to a unit id through static
 * data.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
	public class PreConditionUnitWontKillTowerAfterShooting : IPreConditionValidator
	{

		private int targetId;
		private int unitId;
		private int shots;
		private IBattleLogService battleLogService;
		private IStaticDataService staticDataService;

		public PreConditionUnitWontKillTowerAfterShooting(int unitId, int targetId, int shots,
		IStaticDataService staticDataService, IBattleLogService battleLogService)
		{
			this.unitId = unitId;
			this.targetId = targetId;
			this.shots = shots;
			this.staticDataService = staticDataService;
			this.battleLogService = battleLogService;
		}


		public object Target { get; private set; }

		public bool Validate()
		{
			// Without an unfinished battle there is nothing to measure, so the check fails.
			BattleLogLocalData battleLog = battleLogService.GetUnfinishedBattleID();
			if (battleLog == null)
			{
				return false;
			}

			List<IBattleEntity> battleEntitys = battleLogService.GetBattleEntities(battleLog.BattleId);
			if (battleEntitys != null && battleEntitys.Count > 0)
			{
                for(int i = 0; i < battleEntitys.Count; ++i)
                {
                    IBattleEntity ent = battleEntitys[i];
                    // Entities that are not unit models are skipped.
                    IUnitModel unit = ent as IUnitModel;
					if(unit != null)
					{
						int balancingId = unit.BalancingId;
						int actualUnitId = staticDataService.GetUnitIdByUnitLevelId(balancingId);
						// Only the first unit whose mapped id matches decides the result.
						if(actualUnitId == unitId)
						{
							// Base damage is the number of shots times the unit's damage power.
							int damagePower = shots * unit.DamagePower;
							IConsumableModel consumable = unit.CombatSlot;
							if (consumable != null && consumable.Type == BattleConsumableType.UNIT_COMBAT_AMMO)
							{
								// Ammo in the combat slot adds a bonus for at most as many shots
								// as there are rounds. With damage power 10, 3 shots, 2 ammo and
								// percent 0.5, the total is 30 + 2 * 5 = 40.
								damagePower += UnityEngine.Mathf.Min(shots, consumable.Amount) * (int)(unit.DamagePower * consumable.Percent);
							}
							// The tower's health comes from static data with a zero entity key, so
							// damage it already took in battle is not considered.
							TowerModel tower = staticDataService.GetTowerById(targetId, new ServerEntityKey(0, 0, 0));
							// Strictly below: damage equal to the health counts as a kill and
							// fails.
							return damagePower < tower.HealthPoints;
						}
					}
                }
			}
			
			// Also reached when the unit is not in the battle or the entity list is null or empty.
			return false;
		}
	}
}
