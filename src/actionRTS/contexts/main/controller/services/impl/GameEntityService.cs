/*
 * Turns server network data into game entities kept in GameEntityModel. Each call builds a token
 * from the data, creates or fetches the entity for it, and links it to its parent: player to
 * storage and base, base to buildings and defense buildings, building to unit, and player to its
 * units list. Most create methods then reset the entity, apply inventory changes and buffs, and
 * set type-specific fields such as construction or repair state, converting server timestamps to
 * local time. The own player remembered by CreatePlayer is shared state. Defense building creation
 * needs it and its base to exist, and the unit queries read its unit list.
 */
using System.Collections.Generic;
using GameEntity;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Warlands.Protocol.Data.Buff;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Defense;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;
using com.elroria.gameEntity;
using com.elroria.gameEntity.helpers;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.model.vos;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{

	/// <summary>
	/// Service that manages the creation, retrieval and removal of GameEntity instances
	/// </summary>
	public class GameEntityService : IGameEntityService
	{
		[Inject]
		public GameEntityModel GameEntityModel { get; set; }

		[Inject]
		public BalancingModel BalancingModel { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }
		
		[Inject]
		public IServerTimeService ServerTimeService { get; set; }

		/// <summary>
		/// Set only by CreatePlayer when isOwnPlayer is true. While it is unset, defense building
		/// creation returns null, GetUnitsFromType returns an empty list, GetUnitsToRepairAmount
		/// returns 0 and GetUnitById returns null.
		/// </summary>
		private PlayerEntity ownPlayer;
		
		public bool HasEntity(IGameEntityToken token)
		{
			return GameEntityModel.HasEntity(token);
		}

		public AGameEntity GetGameEntity(IGameEntityToken token)
		{
			return GameEntityModel.GetGameEntity(token);
		}

		public void RemoveGameEntity(IGameEntityToken token)
		{
			GameEntityModel.RemoveGameEntity(token);
		}

		/// <summary>
		/// Generic update path for any entity type. A parent token is attached only when the update
		/// carries one.
		/// </summary>
		public AGameEntity UpdateEntity(DataEntityUpdateNetwork entityUpdate)
		{
			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(entityUpdate.EntityToken);

			if (entityUpdate.ParentEntityToken != null)
			{
				creationVO.ParentToken = new GameEntityToken(entityUpdate.ParentEntityToken);
			}

			bool isEntityNewlyCreated;
			AGameEntity gameEntity = GameEntityModel.CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated);
			// A full update clears the entity before the update's inventory and buffs are written,
			// so nothing from the old state survives.
			if (entityUpdate.IsFullEntityUpdate)
				gameEntity.Reset();

			// New entities get inventory first, then removed and added buffs, then the parent buff
			// lookup. Existing entities get buffs before inventory and no parent lookup.
			if (isEntityNewlyCreated)
				InititializeEntityContents(gameEntity, entityUpdate);
			else
				UpdateEntityContents(gameEntity, entityUpdate);

			return gameEntity;
		}

		private void UpdateEntityContents(AGameEntity gameEntity, DataEntityUpdateNetwork entityUpdate)
		{
			RemoveBuffs(gameEntity, entityUpdate.RemovedBuffs);
			AddBuffs(gameEntity, entityUpdate.AddedBuffs);
			UpdateInventory(gameEntity, entityUpdate);
		}

		/// <summary>
		/// Reset and full initialization run whether the player is new or already known. A later
		/// call with isOwnPlayer true replaces the remembered own player.
		/// </summary>
		public PlayerEntity CreatePlayer(DataIPlayerEntityViewNetwork playerData, DataEntityUpdateNetwork updateData, bool isOwnPlayer = false)
		{
			bool isEntityNewlyCreated;

			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(updateData.EntityToken);
			creationVO.IsOwnEntity = isOwnPlayer;

			// The token must resolve to a PlayerEntity; otherwise the as-cast yields null and the
			// Name assignment below throws.
			PlayerEntity playerEntity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as PlayerEntity;
			if (creationVO.IsOwnEntity)
				ownPlayer = playerEntity;

			playerEntity.Name = playerData.Name;

			playerEntity.Reset();
			InititializeEntityContents(playerEntity, updateData);

			return playerEntity;
		}

		/// <summary>
		/// Reset is not called here, so this update's inventory and buffs are applied on top of
		/// whatever the entity already holds.
		/// </summary>
		public PlayerStorageEntity CreatePlayerStorage(DataIItemStorageViewNetwork storageData, DataEntityUpdateNetwork updateData)
		{
			bool isEntityNewlyCreated;

			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(updateData.EntityToken);
			creationVO.ParentToken = new GameEntityToken(updateData.ParentEntityToken);

			PlayerStorageEntity entity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as PlayerStorageEntity;
			// Gives the parent player a direct reference to its storage; the parent must be a
			// PlayerEntity or the cast throws.
			if (entity.Parent != null)
			{
				((PlayerEntity)entity.Parent).PlayerStorage = entity;
			}

			InititializeEntityContents(entity, updateData);

			return entity;
		}

		public PlayerBaseEntity CreatePlayerBase(DataIPlayerBaseEntityViewNetwork playerBaseData, DataEntityUpdateNetwork updateData)
		{
			bool isEntityNewlyCreated;

			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(updateData.EntityToken);
			creationVO.ParentToken = new GameEntityToken(updateData.ParentEntityToken);

			PlayerBaseEntity playerBaseEntity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as PlayerBaseEntity;
			if (playerBaseEntity.Parent != null)
			{
				((PlayerEntity)playerBaseEntity.Parent).PlayerBase = playerBaseEntity;
			}

			playerBaseEntity.Reset();
			InititializeEntityContents(playerBaseEntity, updateData);
			// UnlockedSlotIds is set after Reset and initialization, so those steps do not
			// overwrite it.
			playerBaseEntity.UnlockedSlotIds = playerBaseData.UnlockedSlotIds;

			return playerBaseEntity;
		}

		public BuildingEntity CreatePlayerBaseBuilding(DataIBaseBuildingViewNetwork buildingData, DataEntityUpdateNetwork updateData)
		{
			bool isEntityNewlyCreated;

			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(updateData.EntityToken);
			creationVO.ParentToken = new GameEntityToken(updateData.ParentEntityToken);

			BuildingEntity buildingEntity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as BuildingEntity;
			// Buildings.Add runs only when the base does not list the building yet, so calling this
			// twice for the same token does not add it again, while a building that an entity
			// update created first is still added.
			if (buildingEntity.Parent != null && !((PlayerBaseEntity) buildingEntity.Parent).Buildings.Contains(buildingEntity))
			{
				((PlayerBaseEntity) buildingEntity.Parent).Buildings.Add(buildingEntity);
			}

			buildingEntity.Reset();
			// SlotId and BuildingLevelId are set after initialization, and SetupConstructionValues
			// comes last because its no-construction branch reads BuildingLevelId.
			InititializeEntityContents(buildingEntity, updateData);
			buildingEntity.SlotId = buildingData.PlayerBaseSlotXmlId;
			buildingEntity.BuildingLevelId = buildingData.BuildingLevelXmlId;

			SetupConstructionValues(buildingEntity, buildingData.ConstructionState);

			return buildingEntity;
		}

		public UnitEntity CreateUnit(DataIUnitEntityViewNetwork unitData, DataEntityUpdateNetwork updateData)
		{
			bool isEntityNewlyCreated;

			GameEntityCreationVO creationVO = new GameEntityCreationVO();
			creationVO.Token = new GameEntityToken(updateData.EntityToken);
			creationVO.ParentToken = new GameEntityToken(updateData.ParentEntityToken);

			UnitEntity unitEntity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as UnitEntity;
			// The unit's parent is taken to be a building. The building always gets the unit
			// reference, while the owning player is found two levels up through the base.
			if (unitEntity.Parent != null)
			{
				((BuildingEntity) unitEntity.Parent).Unit = unitEntity;
				PlayerBaseEntity parentPlayerBase = ((BuildingEntity)unitEntity.Parent).Parent as PlayerBaseEntity;

				if (parentPlayerBase != null)
				{
					PlayerEntity playerEntity = parentPlayerBase.Parent as PlayerEntity;

					if (playerEntity != null)
					{
						// The unit is added to the player's Units only on creation, so repeated
						// calls for the same token do not add it twice.
						if (isEntityNewlyCreated)
							playerEntity.Units.Add(unitEntity);
					}
					else
						GGLog.LogError("No player set yet, can't assign Unit.", LogMessageType.GameLogic);
				}
				else
				{
					GGLog.LogError("No player base set yet, can't assign Unit.", LogMessageType.GameLogic);
				}
			}

			unitEntity.Reset();
			InititializeEntityContents(unitEntity, updateData);

			// The level node is looked up from the unit's XmlId and the int value stored under
			// 101003002. That value has just been written by InititializeEntityContents, so this
			// step must follow it.
			IUnitlevelItemNodeVO levelNode = StaticDataService.GetUnitLevelByXp(unitData.UnitXmlId, unitEntity.GetIntValue(101003002));
			unitEntity.BalancingLevelID = levelNode.Id;

			if (unitData.RepairState != null)
			{
				// The server's finish timestamp is converted to local time. Without a repair
				// state, the finish time is set to 0 and IsRepairing is set to false.
				int localRepairFinishingTimeInFuture = ServerTimeService.ConvertToLocalTime(unitData.RepairState.FinishTstamp);
				unitEntity.RepairFinishingTimeInFuture = localRepairFinishingTimeInFuture;
				unitEntity.IsRepairing = true;
			}
			else
			{
				unitEntity.RepairFinishingTimeInFuture = 0;
				unitEntity.IsRepairing = false;
			}

			return unitEntity;
		}

		public BuildingEntity CreatePlayerDefenseBuilding(DataDefenseBuildingNetwork buildingData)
		{
			// Defense buildings are gameEntities owned by the player, but the data
			// representing them doesn't contain any information about the player
			// so we can only assume that the player owns them.

			if (ownPlayer == null)
			{
				GGLog.LogError("No own player set yet, can't create player defense building.", LogMessageType.GameLogic);
				return null;
			}

			if (ownPlayer.PlayerBase == null)
			{
				GGLog.LogError("No player base set yet, can't create player defense building.", LogMessageType.GameLogic);
				return null;
			}

			// The token comes from BuffSystemToken, and the parent is always the own player's
			// base.
			GameEntityCreationVO creationVO = new GameEntityCreationVO
			{
				Token = new GameEntityToken(buildingData.BuffSystemToken),
				ParentToken = new GameEntityToken(ownPlayer.PlayerBase.GameEntityToken)
			};

			bool isEntityNewlyCreated;
			BuildingEntity buildingEntity = CreateOrGetGameEntity(creationVO, out isEntityNewlyCreated) as BuildingEntity;

			if (buildingEntity == null)
			{
				GGLog.LogError("Expected entity to be of type BuildingEntity", LogMessageType.GameEntitySystem);
				return null;
			}

			// The building is added to the base's DefenseBuildings only on creation, so repeated
			// calls do not add it twice.
			if (isEntityNewlyCreated)
			{
				PlayerBaseEntity parentBase = buildingEntity.Parent as PlayerBaseEntity;
				if (parentBase != null)
					parentBase.DefenseBuildings.Add(buildingEntity);
				else
					GGLog.LogError("Got defense building which isn't a child of the player base entity", LogMessageType.GameEntitySystem);
			}

			// Reset runs without InititializeEntityContents, so no inventory changes or buffs are
			// applied to defense buildings here.
			buildingEntity.Reset();
			buildingEntity.BuildingLevelId = buildingData.BuildingLevelXmlId;

			SetupConstructionValues(buildingEntity, buildingData.ConstructionState);

			return buildingEntity;
		}

		/// <summary>
		/// Only updates an existing entity and never creates one; an unknown token, or one that is
		/// not a BuildingEntity, returns null.
		/// </summary>
		public BuildingEntity UpdateDefenseBuilding(DataDefenseBuildingNetwork buildingData)
		{
			GameEntityToken token = new GameEntityToken(buildingData.BuffSystemToken);
			BuildingEntity buildingEntity = GetGameEntity(token) as BuildingEntity;

			if (buildingEntity != null)
			{
				buildingEntity.SlotId = buildingData.BuildingLevelXmlId;
				buildingEntity.BuildingLevelId = buildingData.BuildingLevelXmlId;

				SetupConstructionValues(buildingEntity, buildingData.ConstructionState);
			}
			return buildingEntity;

		}

		public BuildingEntity UpdatePlayerBaseBuilding(DataIBaseBuildingViewNetwork buildingData)
		{
			GameEntityToken token = new GameEntityToken(buildingData.BuffSystemToken);
			BuildingEntity buildingEntity = GetGameEntity(token) as BuildingEntity;

			if (buildingEntity != null)
			{
				buildingEntity.SlotId = buildingData.PlayerBaseSlotXmlId;
				buildingEntity.BuildingLevelId = buildingData.BuildingLevelXmlId;

				SetupConstructionValues(buildingEntity, buildingData.ConstructionState);
			}
			return buildingEntity;
		}

		/// <summary>
		/// Repeats CreateUnit's level and repair derivation without reset, linking or inventory
		/// changes. The level uses the value the entity currently holds under 101003002.
		/// </summary>
		public UnitEntity UpdateUnit(DataIUnitEntityViewNetwork unitData)
		{
			GameEntityToken token = new GameEntityToken(unitData.BuffSystemToken);
			UnitEntity unitEntity = GetGameEntity(token) as UnitEntity;

			if (unitEntity != null)
			{
				IUnitlevelItemNodeVO levelNode = StaticDataService.GetUnitLevelByXp(unitData.UnitXmlId, unitEntity.GetIntValue(101003002));
				unitEntity.BalancingLevelID = levelNode.Id;

				if (unitData.RepairState != null)
				{
					int localRepairFinishingTimeInFuture = ServerTimeService.ConvertToLocalTime(unitData.RepairState.FinishTstamp);
					unitEntity.RepairFinishingTimeInFuture = localRepairFinishingTimeInFuture;
					unitEntity.IsRepairing = true;
				}
				else
				{
					unitEntity.RepairFinishingTimeInFuture = 0;
					unitEntity.IsRepairing = false;
				}

				return unitEntity;
			}
			return null;
		}

		/// <summary>
		/// NEW maps to NewBuilding and UPGRADE maps to Upgrading; every other type maps to None.
		/// </summary>
		private PlayerBaseConstructionState MapConstructionState(DataConstructionTypeNetwork.DataConstructionTypeType type)
		{
			if (type == DataConstructionTypeNetwork.DataConstructionTypeType.NEW)
				return PlayerBaseConstructionState.NewBuilding;
			if(type == DataConstructionTypeNetwork.DataConstructionTypeType.UPGRADE)
				return PlayerBaseConstructionState.Upgrading;
			return PlayerBaseConstructionState.None;
		}

		public PlayerEntity GetPlayer(int playerId)
		{
			// A player's token is its id with element -1 and the PLAYER entity type, as the server
			// creates player tokens.
			GameEntityToken token = new GameEntityToken(playerId, -1, (int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER);
			return GameEntityModel.GetGameEntity(token) as PlayerEntity;
		}

		public PlayerEntity GetOwnPlayer()
		{
			return ownPlayer;
		}

		/// <summary>
		/// Returns the model's entity of type Alliance, or null when there is none or it is not an
		/// AllianceEntity.
		/// </summary>
		public AllianceEntity GetAlliance()
		{
			AGameEntity allianceEntity = GameEntityModel.GetEntityByType(EntityType.Alliance);
			return allianceEntity as AllianceEntity;
		}

		/// <summary>
		/// Both returns every own unit. Any other type resolves each unit's level VO from
		/// BalancingLevelID, then the unit VO from the level's UnitId, and compares the converted
		/// type string to the request.
		/// </summary>
		public List<UnitEntity> GetUnitsFromType(UnitType type)
		{
			List<UnitEntity> unitOfTypeList = new List<UnitEntity>();

			if (ownPlayer != null)
			{
				for (int i = 0; i < ownPlayer.Units.Count; i++)
				{
					if (type == UnitType.Both)
					{
						unitOfTypeList.Add(ownPlayer.Units[i]);
					}
					else
					{
						var unitLevel = BalancingModel.GetItemVO<IUnitlevelItemNodeVO>(ownPlayer.Units[i].BalancingLevelID);
						var unit = BalancingModel.GetItemVO<IUnitItemNodeVO>(unitLevel.UnitId);
						if (BalancingNamesConverter.GetUnitTypeForString(unit.Type) == type)
						{
							unitOfTypeList.Add(ownPlayer.Units[i]);
						}
					}
				}
			}
			return unitOfTypeList;
		}

		/// <summary>
		/// Counts units that are damaged and not yet repairing; with 3 damaged units of which 1 is
		/// repairing, the result is 2.
		/// </summary>
		public int GetUnitsToRepairAmount()
		{
			int result = 0;

			if (ownPlayer != null)
			{
				for (int i = 0; i < ownPlayer.Units.Count; i++)
				{
					UnitEntity unitEntity = ownPlayer.Units[i];
					if (unitEntity.IsDamaged && !unitEntity.IsRepairing)
					{
						result++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Matches only the ElementId of each own unit's token and returns the first match, or
		/// null.
		/// </summary>
		public UnitEntity GetUnitById(int unitId)
		{
			UnitEntity result = null;

			PlayerEntity player = GetOwnPlayer();
			if (player != null)
			{
				for (int i = 0; i < player.Units.Count; i++)
				{
					if (player.Units[i].GameEntityToken.ElementId == unitId)
					{
						result = player.Units[i];
						break;
					}
				}
			}
			return result;
		}

		public AGameEntity CreateOrGetGameEntity(GameEntityCreationVO entityCreation, out bool IsEntityNewlyCreated)
		{
			AGameEntity entity = GameEntityModel.CreateOrGetGameEntity(entityCreation, out IsEntityNewlyCreated);
			return entity;
		}

		/// <summary>
		/// The parent buff lookup runs last, after the Create methods have linked the entity to its
		/// parent and this update's buffs are in place.
		/// </summary>
		private void InititializeEntityContents(AGameEntity gameEntity, DataEntityUpdateNetwork entityUpdate)
		{
			UpdateInventory(gameEntity,entityUpdate);
			RemoveBuffs(gameEntity, entityUpdate.RemovedBuffs);
			AddBuffs(gameEntity, entityUpdate.AddedBuffs);

			gameEntity.BuffSystem.LookupForBuffsInParentEntities();
		}

		/// <summary>
		/// BuildingLevelId must already be set, because the branch without construction data
		/// derives the next level from it.
		/// </summary>
		private void SetupConstructionValues(BuildingEntity building, DataConstructionDataNetwork constructionState)
		{
			if (constructionState != null)
			{
				building.ConstructionState = MapConstructionState(constructionState.Type.Value);
				building.NextBuildingLevelId = constructionState.NextBuildingLevelXmlId;
				int localFinishTstamp = ServerTimeService.ConvertToLocalTime(constructionState.FinishTstamp);
				building.FinishingTimeInFuture = localFinishTstamp;
			}
			else
			{
				building.ConstructionState = PlayerBaseConstructionState.None;
				var nextBuildingLevel = StaticDataService.GetNextBuildingLevel(building.BuildingLevelId);
				// A building with no next level in static data gets a NextBuildingLevelId of 0.
				building.NextBuildingLevelId = nextBuildingLevel != null ? nextBuildingLevel.Id : 0;
			}
		}

		private void UpdateInventory(AGameEntity gameEntity, DataEntityUpdateNetwork entityUpdate)
		{
			// Only property ids the entity already has are written; unknown ids are logged as a
			// warning and skipped.
			foreach (DataDoubleInventoryEntryNetwork inventoryEntry in entityUpdate.InventoryChanges)
			{
				if (gameEntity.HasItem(inventoryEntry.XmlId))
				{
					double previousValue = gameEntity.GetValue(inventoryEntry.XmlId);
					gameEntity.SetValue(inventoryEntry.XmlId, inventoryEntry.Value, true);
					VerifyChangesInInventory(gameEntity, inventoryEntry.XmlId, previousValue);
				}
				else
				{
					GGLog.Log(UnityEngine.LogType.Warning, "Game server sent an unknown inventory property: " + inventoryEntry.XmlId, LogMessageType.ServerSync);
				}
			}
		}

		private void VerifyChangesInInventory(AGameEntity gameEntity, int xmlId, double previousValue)
		{
		}

		/// <summary>
		/// Every buff is converted, but only entities flagged as own receive it; for other entities
		/// the converted buff is discarded.
		/// </summary>
		private void AddBuffs(AGameEntity gameEntity, List<DataBuffSynchronisationDataNetwork> AddedBuffs)
		{
			foreach (DataBuffSynchronisationDataNetwork remoteBuff in AddedBuffs)
			{
				Buff buff = BuffHelper.ConvertRemoteBuff(remoteBuff, BalancingModel);
				if (gameEntity.IsOwnEntity)
					gameEntity.AddServerBuff(buff);
			}
		}

		/// <summary>
		/// Mirrors AddBuffs: buffs are removed only from entities flagged as own.
		/// </summary>
		private void RemoveBuffs(AGameEntity gameEntity, List<DataBuffSynchronisationDataNetwork> removedBuffs)
		{
			foreach (DataBuffSynchronisationDataNetwork remoteBuff in removedBuffs)
			{
				Buff buff = BuffHelper.ConvertRemoteBuff(remoteBuff, BalancingModel);
				if (gameEntity.IsOwnEntity)
					gameEntity.RemoveServerBuff(buff);
			}
		}
	}
}
