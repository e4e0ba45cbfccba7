/*
 * Builds a TowerModel from a building-level balancing id by resolving the level record and then
 * its parent building record. If either lookup fails it logs a balancing error and returns null.
 * Combat stats come from an inventory built from both records. Type, level, stealth, shadowing and
 * grid footprint come directly from the records.
 */
using System.Reflection;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.controller.services.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.utils
{
	public static class TowerModelBuilder
	{
		public static TowerModel CreateModel(int balancingId, BalancingModel balancingModel)
		{
			
			IBuildinglevelItemNodeVO buildinglevelVO = balancingModel.GetItemVO<IBuildinglevelItemNodeVO>(balancingId);

			if (buildinglevelVO == null)
			{
				GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + balancingId + " not found", LogMessageType.Balancing);
				return null;
			}
			// The level record only points at its building, and the building record supplies the
			// target type, stealth flags and grid size.
			IBuildingItemNodeVO buildingVO = balancingModel.GetItemVO<IBuildingItemNodeVO>(buildinglevelVO.BuildingId);
			if (buildingVO == null)
			{
				GGLog.LogError(MethodInfo.GetCurrentMethod().DeclaringType.Name + " : BalancingID " + buildinglevelVO.BuildingId + " not found", LogMessageType.Balancing);
				return null;
			}
			// Angle, ranges and damage are read from this inventory by item id, and
			// InitDestructibleModel receives the same inventory.
			Inventory inventory = BuildingModelBuilder.CreateBuildingInventory(balancingModel, buildingVO, buildinglevelVO);
			TowerModel towerModel = new TowerModel(new ServerEntityKey(0, 0, 0), balancingId);
			towerModel.TargetType = BalancingNamesConverter.GetUnitTypeForString(buildingVO.TargetType);
			towerModel.Level = buildinglevelVO.Level;
			// IsHidden and IsStealth both take the building's Stealth flag.
			towerModel.IsHidden = buildingVO.Stealth;
			towerModel.IsStealth = buildingVO.Stealth;
			towerModel.IsIgnoringShadowing = buildingVO.IgnoresShadowing;
			towerModel.ShootingAngle = inventory.GetIntValue(InventoryItemEnum.Id._101003005);
			towerModel.MinShootingRange = inventory.GetIntValue(InventoryItemEnum.Id._101003003);
			towerModel.MaxShootingRange = inventory.GetIntValue(InventoryItemEnum.Id._101003004);
			towerModel.DamagePower = inventory.GetIntValue(InventoryItemEnum.Id._101003007);
			BuildingModelBuilder.InitDestructibleModel(towerModel, inventory);
			towerModel.Size = new GridSize
			{
				Rows = buildingVO.Rows,
				Columns = buildingVO.Columns
			};

			return towerModel;
		}
	}
}
