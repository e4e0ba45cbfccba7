/*
 * Builds a fresh UnitModel from a unit-level balancing id by resolving the level record and its
 * parent unit record. If either is missing it logs a balancing error and returns null. Buffs from
 * both records are written into a local inventory, and combat stats and health are read from it.
 * The level's cost list supplies SpawnCostFuel and RepairCostSteel. The unit starts alive,
 * unspawned, at full health and allowed to spawn for fuel.
 */
using System.Reflection;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.utils
{
	public static class UnitModelBuilder
	{
		public static UnitModel CreateModel(int id, BalancingModel balancingModel)
		{

			IUnitlevelItemNodeVO unitlevelVO = balancingModel.GetItemVO<IUnitlevelItemNodeVO>(id);

			if (unitlevelVO == null)
			{
				GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + id + " not found", LogMessageType.Balancing);
				return null;
			}
			IUnitItemNodeVO unitVO = balancingModel.GetItemVO<IUnitItemNodeVO>(unitlevelVO.UnitId);

			if (unitVO == null)
			{
				GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + unitlevelVO.UnitId + " not found", LogMessageType.Balancing);
				return null;
			}

			
			Inventory inventory = new Inventory(balancingModel);
			// Both loops add each buff's property as an inventory item and set its value. The
			// unit's buffs are written first, then the level's.
			for (int i = unitVO.Buffs.Count - 1; i > -1; i--)
			{
				IBuffNodeVO buffVO = unitVO.Buffs[i];
				IPropertyItemNodeVO propertyVO = balancingModel.GetPropertyItemVOById(buffVO.PropertyID);
				inventory.AddItem(new InventoryItem(propertyVO));
				inventory.SetValue(propertyVO.Id, buffVO.Value, false);
			}
			for (int j = unitlevelVO.Buffs.Count - 1; j > -1; j--)
			{
				IBuffNodeVO levelBuffVO = unitlevelVO.Buffs[j];
				IPropertyItemNodeVO levelPropertyVO = balancingModel.GetPropertyItemVOById(levelBuffVO.PropertyID);
				inventory.AddItem(new InventoryItem(levelPropertyVO));
				inventory.SetValue(levelPropertyVO.Id, levelBuffVO.Value, false);
			}
			UnitModel unit = new UnitModel(new ServerEntityKey(0,0,0));
			unit.BalancingId = id;
			unit.Type = BalancingNamesConverter.GetUnitTypeForString(unitVO.Type);
			unit.Level = unitlevelVO.Level;
			unit.ShootingAngle = inventory.GetIntValue(InventoryItemEnum.Id._101003005);
			unit.MinShootingRange = inventory.GetIntValue(InventoryItemEnum.Id._101003003);
			unit.MaxShootingRange = inventory.GetIntValue(InventoryItemEnum.Id._101003004);
			unit.IsIgnoringShadowing = unitVO.IgnoresShadowing;
			unit.DamagePower = inventory.GetIntValue(InventoryItemEnum.Id._101003007);
			unit.MaxHealthPoints = inventory.GetLongValue(InventoryItemEnum.Id._101003006);
			unit.HealthPoints = unit.MaxHealthPoints;
			unit.IsDead = false;
			unit.CanSpawnForFuel = true;
			unit.IsSpawned = false;
			// Shot limits are set only when the inventory holds that item; otherwise MaxShots and
			// RemainingShots keep their defaults.
			if (inventory.HasItem(InventoryItemEnum.Id._101003028))
			{
				unit.MaxShots = inventory.GetIntValue(InventoryItemEnum.Id._101003028);
				unit.RemainingShots = unit.MaxShots;
			}

			// Only a spawn cost in resource 101000002 and a repair cost in resource 101000003 are
			// read. Other costs are ignored, and a later matching entry overwrites an earlier one.
			for (int k = 0; k < unitlevelVO.Costs.Count; k++)
			{
				ICostNodeVO costVO = unitlevelVO.Costs[k];
				if (costVO.Type == "spawn" && costVO.ResourceId == 101000002)
				{
					unit.SpawnCostFuel = costVO.Amount;
				}
				else if (costVO.Type == "repair" && costVO.ResourceId == 101000003)
				{
					unit.RepairCostSteel = costVO.Amount;
				}
			}
			return unit;
		}
	}
}
