/*
 * Fills a player base model with prebuilt buildings described by balancing slot records. The first
 * pass handles each slot with a positive default building level: it looks up that level and its
 * building record, builds a PlayerBaseBuildingModel with a key, prefab, type and slot type, and
 * assigns it to the matching base slot. If any lookup fails, the slot is skipped silently. The
 * second pass looks at slots with no default level and no required player level.
 */
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.gameEntity.model;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.utils
{
	public static class MockHelper
	{
		public static void PopulatePlayerBaseModel(PlayerBaseModel playerBase, List<IPlayerbaseslotItemNodeVO> slotVOs, BalancingModel balancingModel)
		{
			for (int i = 0; i < slotVOs.Count; i++)
			{
				IPlayerbaseslotItemNodeVO slotVo = slotVOs[i];

				//Prepare the configuration for buildings that are already built
				if(slotVo.DefaultBuildingLevelId > 0)
				{
					IBuildinglevelItemNodeVO levelVO = balancingModel.GetItemVO<IBuildinglevelItemNodeVO>(slotVo.DefaultBuildingLevelId);
					if (levelVO != null) { 
						IBuildingItemNodeVO buildingVO = balancingModel.GetItemVO<IBuildingItemNodeVO>(levelVO.BuildingId);
						if(buildingVO != null)
						{ 
							PlayerBaseBuildingModel building = new PlayerBaseBuildingModel();

							building.ModelUniqueId = CreateFakeIdForBuilding(buildingVO.Id, levelVO.Id, slotVo.Id);
							building.PrefabName = levelVO.AssetName;
							building.Type = BalancingNamesConverter.GetBuildingTypeForString(buildingVO.Type);
							building.SlotType = BalancingNamesConverter.GetSlotTypeForString(buildingVO.SlotType);

							PlayerBaseSlotModel slotModel = playerBase.GetSlot(slotVo.Id) as PlayerBaseSlotModel;
							if (slotModel != null)
							{
								slotModel.building = building;
							}
						}
					}
				}
			}

			//prepare the configuration for buildings that are just starting to be built
			//only at the first slot
			for (int i = 0; i < slotVOs.Count; i++)
			{
				IPlayerbaseslotItemNodeVO slotVo = slotVOs[i];

				// Only the first such slot that already holds a building gets a new construction
				// model, and the break stops the search there.
				if (slotVo.DefaultBuildingLevelId == 0 && slotVo.RequiredPlayerLevelId == 0)
				{
					PlayerBaseSlotModel slotModel = playerBase.GetSlot(slotVo.Id) as PlayerBaseSlotModel;

					if (slotModel != null && slotModel.Building != null)
					{
						slotModel.building.construction = new PlayerBaseConstructionModel();
						break;
					}
				}
			}
		}

		/// <summary>
		/// The key takes the building, slot and level ids in that order, which differs from this
		/// method's parameter order.
		/// </summary>
		private static ServerEntityKey CreateFakeIdForBuilding(int buildingId, int buildingLevelId, int slotId)
		{
			return new ServerEntityKey(buildingId, slotId, buildingLevelId);
		}
	}
}
