/*
 * Turns a unit entity into a UnitModel. Static unit data is fetched by the entity's balancing
 * level id, then health, death state and the two consumable slots are filled from the entity.
 * CreateConsumableFromEntity scans the consumable level items in an entity's inventory and maps
 * the first buff of a matching item to a battle consumable type.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity;
using com.elroria.ggLog;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.entities.utils
{
	/// <summary>
	/// Helper function to initialize a unit model from a unit entity
	/// </summary>
	public static class EntityModelConverter
	{	
		public static UnitModel CreateModelFromEntity(UnitEntity unitEntity, IStaticDataService staticDataService, IAssetInfoService assetInfoService)
		{
			ServerEntityKey serverEntityKey = new ServerEntityKey(unitEntity.GameEntityToken,unitEntity.ParentEntityToken);
			UnitModel unitModel = staticDataService.GetUnitById(unitEntity.BalancingLevelID, serverEntityKey);
			unitModel.PrefabName = assetInfoService.GetAssetName(unitModel.BalancingId);

			// This is the id UnitEntity.GetCurrentHealthPoints reads; a value of zero or below
			// marks the model dead.
			unitModel.HealthPoints = (int)unitEntity.GetIntValue(101003016);
			unitModel.IsDead = unitModel.HealthPoints <= 0;
			// Every converted model starts unspawned.
			unitModel.IsSpawned = false;

			unitModel.CombatSlot = CreateConsumableFromEntity(unitEntity, ConsumableSlotType.UnitCombat, staticDataService);
			unitModel.BoosterSlot = CreateConsumableFromEntity(unitEntity, ConsumableSlotType.UnitBooster, staticDataService);

			return unitModel;
		}

		public static ConsumableModel CreateConsumableFromEntity(AGameEntity entity, ConsumableSlotType type, IStaticDataService staticDataService)
		{
			// The same id mask that PlayerStorageEntity uses for consumable level items.
			List<int> itemIDs = entity.GetFilteredItemIDsFromInventory(100000019);
			
			// Returns on the first item that has a positive amount and whose consumable's slot
			// type equals type, so later matches are ignored; null means no item matched.
			for(int i = 0; i < itemIDs.Count; i++)
			{
				int itemValue = entity.GetIntValue(itemIDs[i]);

				if(itemValue > 0)
				{
					IConsumablelevelItemNodeVO consumableItem = staticDataService.GetConsumableLevelItem(itemIDs[i]);

					if(consumableItem != null)
					{
						IConsumableItemNodeVO itemNode = staticDataService.GetConsumableItem(consumableItem.ConsumableId);
						
						if(BalancingNamesConverter.GetConsumableSlotTypeForString(itemNode.SlotType) == type)
						{
							// Both Percent and Type come from the first buff only.
							ConsumableModel consumableModel = new ConsumableModel()
							{
								Amount = itemValue,
								ConsumableId = consumableItem.ConsumableId,
								ConsumableLevelId = itemIDs[i],
								Percent = consumableItem.Buffs[0].Value
							};
							
							consumableModel.Type = GetBattleConsumableTypeFromBuffedProperty(type, consumableItem.Buffs[0].PropertyID);
							
							return consumableModel;
						}
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Property ids are checked only within the given slot. UnitCombat with 101003007 gives
		/// UNIT_COMBAT_AMMO. UnitCombat with 101004005 logs a warning and returns UNKNOWN, because
		/// that id is matched only for UnitBooster.
		/// </summary>
		private static BattleConsumableType GetBattleConsumableTypeFromBuffedProperty(ConsumableSlotType type, int propertyID)
		{
			if(type == ConsumableSlotType.UnitCombat)
			{
				if(propertyID == 101003007)
					return BattleConsumableType.UNIT_COMBAT_AMMO;
			}
			else if(type == ConsumableSlotType.UnitBooster)
			{
				if(propertyID == 101004005)
					return BattleConsumableType.UNIT_BOOSTER_PVP_POINTS;
				
				if(propertyID == 101004006)
					return BattleConsumableType.UNIT_BOOSTER_FUEL;

				if(propertyID == 101004007)
					return BattleConsumableType.UNIT_BOOSTER_STEEL;

				if(propertyID == 101004001)
					return BattleConsumableType.UNIT_BOOSTER_PLAYER_XP;

				if(propertyID == 101004002)
					return BattleConsumableType.UNIT_BOOSTER_UNIT_XP;
			}

			GGLog.LogWarning("Consumable not recognized for type " + type + " and propertyID " + propertyID, LogMessageType.ServerSync);
			return BattleConsumableType.UNKNOWN;
		}
	}
}
