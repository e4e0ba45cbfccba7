/*
 * Answers game-data queries against the injected BalancingModel, covering item classification,
 * buildings, units, player levels, prime days, saga-map levels, packages and property constants.
 * Init must run before the getters that read the lookup tables. It fills five tables: slots by id,
 * building levels and unit levels grouped by parent id, building levels grouped by required
 * player-level id, and player levels by level number. Battle-object getters build one default
 * model per balancing id on first use and hand out clones stamped with the caller's
 * ServerEntityKey. Missing data mostly yields null, an empty list, -1, 0 or UnitType.None, often
 * after logging a Balancing error.
 */
using System;
using System.Collections.Generic;
using com.elroria.ggLog;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.balancing.gen.vos.serializable;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.contexts.main.model;
using System.Reflection;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
	/// <summary>
	/// Stateless apart from the injected properties and the tables below, which Init fills. The
	/// battle-object getters also add to defaultModels lazily.
	/// </summary>
	public class BalancingStaticDataService : IStaticDataService
	{
		
		[Inject]
		public BalancingModel BalancingModel { get; set; }

		[Inject]
		public IRewardService RewardService { get; set; }

		/// <summary>
		/// Default battle-object models keyed by balancing id and shared by all five model getters.
		/// An id cached as one model type is rebuilt and overwritten if a different getter asks for
		/// it, because the `as` cast then yields null.
		/// </summary>
		private readonly Dictionary<int, BattleObjectModelBase> defaultModels = new Dictionary<int, BattleObjectModelBase> ();

		/// <summary>
		/// Slot items keyed by their Id. GetSlotCosts reads this table.
		/// </summary>
		private readonly Dictionary<int, IPlayerbaseslotItemNodeVO> cachedSlotVOs = new Dictionary<int, IPlayerbaseslotItemNodeVO> ();

		/// <summary>
		/// Building levels grouped by parent building Id, kept in the order the item list returned
		/// them. Every building gets an entry, possibly an empty list.
		/// </summary>
		private readonly Dictionary<int, List<IBuildinglevelItemNodeVO>> cachedBuildingLevelVOs = new Dictionary<int, List<IBuildinglevelItemNodeVO>> ();

		/// <summary>
		/// Unit levels grouped by parent unit Id, in item-list order. GetUnitLevelByXp relies on
		/// that order when it stops at the first level it cannot afford.
		/// </summary>
		private readonly Dictionary<int, List<IUnitlevelItemNodeVO>> cachedUnitLevelVOs = new Dictionary<int, List<IUnitlevelItemNodeVO>>();

		/// <summary>
		/// Building levels keyed by the Id of the player-level item they require, not by the level
		/// number.
		/// </summary>
		private readonly Dictionary<int, List<IBuildinglevelItemNodeVO>> cachedBuildingUnlocks = new Dictionary<int, List<IBuildinglevelItemNodeVO>>();

		/// <summary>
		/// Player-level items keyed by their Level number, not by Id. This differs from
		/// cachedBuildingUnlocks.
		/// </summary>
		private readonly Dictionary<int, IPlayerlevelItemNodeVO> cachedPlayerLevelVOs = new Dictionary<int, IPlayerlevelItemNodeVO> ();

		public BalancingStaticDataService ()
		{

		}

		/// <summary>
		/// Rebuilds every table from the current BalancingModel. Each Cache method clears its table
		/// first, so calling Init again after new balancing data loads replaces the old entries
		/// rather than mixing them.
		/// </summary>
		public void Init()
		{
			CacheSlots();
			CacheBuildingLevels();
            CacheUnitLevels();
			CacheBuildingUnlocks();
			CachePlayerLevels();
		}

        /// <summary>
        /// Returns only the first objective of the quest, or null when the quest has none. The
        /// quest item is dereferenced without a null check.
        /// </summary>
        public IObjectiveItemNodeVO GetObjectiveFromQuestID (int questID)
		{
			IQuestItemNodeVO result = BalancingModel.GetItemVO<IQuestItemNodeVO> (questID);
			if (result.Objectives.Count > 0) {
				return result.Objectives [0];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Starts from an empty list so an unknown id or a non-quest item yields no rewards rather
		/// than null. A found quest returns its own Rewards list instance.
		/// </summary>
		public List<IRewardItemNodeVO> GetQuestRewards(int questId) {
			List<IRewardItemNodeVO> rewards = new List<IRewardItemNodeVO>();

			IQuestItemNodeVO questVO = GetItemVo(questId) as IQuestItemNodeVO;
			if (questVO != null) {
				rewards = questVO.Rewards;
			}

			return rewards;
		}

		public IDefenseslotItemNodeVO GetDefenseSlotById (int slotTypeId)
		{
			IDefenseslotItemNodeVO result = BalancingModel.GetItemVO<IDefenseslotItemNodeVO> (slotTypeId);
			return result;
		}

		public bool IsDecoration (int itemId)
		{
			IDecorationItemNodeVO result = BalancingModel.GetItemVO<IDecorationItemNodeVO> (itemId);
			return result != null;
		}

		public bool IsBlocker (int itemId)
		{
			IBlockerItemNodeVO result = BalancingModel.GetItemVO<IBlockerItemNodeVO> (itemId);
			return result != null;
		}

		/// <summary>
		/// Accepts either a building id or a building-level id. A level id is resolved through its
		/// BuildingId, and ids that match neither count as not a gate. The Tower, Barrier and Mine
		/// checks below repeat this resolution and differ only in the DefenseType they compare.
		/// </summary>
		public bool IsDefenseGate (int itemId)
		{
			IBuildingItemNodeVO result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (result == null) {//Try to get building data based on building level vo
				IBuildinglevelItemNodeVO levelVO = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (itemId);
				if (levelVO != null) {
					result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (levelVO.BuildingId);
				}
			}

			if (result == null) {
				return false;	
			}

			return BalancingNamesConverter.GetDefenseTypeForString (result.DefenseType) == DefenseType.Gate;
		}

		public bool IsStoragePackage (int itemId)
		{
			IPackageItemNodeVO result = BalancingModel.GetItemVO<IPackageItemNodeVO> (itemId);
			return result != null;
		}

		public bool IsDefenseTower(int itemId) 
		{
			IBuildingItemNodeVO result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (result == null) {//Try to get building data based on building level vo
				IBuildinglevelItemNodeVO levelVO = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (itemId);
				if (levelVO != null) {
					result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (levelVO.BuildingId);
				}
			}

			if (result == null) {
				return false;	
			}

			return BalancingNamesConverter.GetDefenseTypeForString (result.DefenseType) == DefenseType.Tower;
		}

		public bool IsDefenseBarrier(int itemId) 
		{
			IBuildingItemNodeVO result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (result == null) {//Try to get building data based on building level vo
				IBuildinglevelItemNodeVO levelVO = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (itemId);
				if (levelVO != null) {
					result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (levelVO.BuildingId);
				}
			}

			if (result == null) {
				return false;	
			}

			return BalancingNamesConverter.GetDefenseTypeForString (result.DefenseType) == DefenseType.Barrier;
		}

		public bool IsDefenseMine(int itemId) 
		{
			IBuildingItemNodeVO result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (result == null) {//Try to get building data based on building level vo
				IBuildinglevelItemNodeVO levelVO = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (itemId);
				if (levelVO != null) {
					result = BalancingModel.GetItemVO<IBuildingItemNodeVO> (levelVO.BuildingId);
				}
			}

			if (result == null) {
				return false;	
			}
			return BalancingNamesConverter.GetDefenseTypeForString (result.DefenseType) == DefenseType.Mine;
		}


		/// <summary>
		/// Level ids are checked first, then building ids; either kind of match counts as a
		/// building.
		/// </summary>
		public bool IsBuilding (int itemId)
		{
			IBuildinglevelItemNodeVO buildingLvl = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (itemId);
			if (buildingLvl != null)
				return true;

			IBuildingItemNodeVO buildingItem = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (buildingItem != null)
				return true;

			return false;
		}

		public bool IsRatingObject(int itemId)
		{
			IRatingobjectItemNodeVO result = BalancingModel.GetItemVO<IRatingobjectItemNodeVO> (itemId);
			return result != null;
		}

		/// <summary>
		/// Only direct building ids are looked up here, so a building-level id returns false even
		/// if its building ignores shadowing.
		/// </summary>
		public bool IsIgnoringShadowing(int itemId)
		{
			IBuildingItemNodeVO buildingVo = BalancingModel.GetItemVO<IBuildingItemNodeVO> (itemId);
			if (buildingVo != null) {
				return buildingVo.IgnoresShadowing;
			}

			return false;
		}

		/// <summary>
		/// Builds one RewardVO per saga-map reward through RewardService, preserving list order. An
		/// empty input gives an empty list.
		/// </summary>
		public List<RewardVO> ConvertToListOfRewardVOs(List<SagaMapRewardModel> rewards)
		{
			List<RewardVO> rewardList = new List<RewardVO>();

			for (int i = 0; i < rewards.Count; i++) {
				SagaMapRewardModel rewardModel = rewards[i];
				RewardVO reward = RewardService.CreateReward(rewardModel.PropertyId, rewardModel.Amount, rewardModel.Type);
				rewardList.Add(reward);
			}
			return rewardList;
		}

		/// <summary>
		/// Returns the Level of the first player-level item, in list order, that unlocks PvP. If
		/// none is flagged, it falls back to 4.
		/// </summary>
		public int GetRequiredPlayerLevelToUnlockPvp ()
		{
			List<IPlayerlevelItemNodeVO> items = BalancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO> (100000013);
			for (int i = 0; i < items.Count; i++) {
				IPlayerlevelItemNodeVO item = items [i];
				if (item.UnlocksPvp) {
					return item.Level;
				}
			}
			return 4;
		}

		/// <summary>
		/// Two and three stars read a multiplier from a property's DefaultValue, narrowed to float.
		/// Any other count, including 0 and 1, returns the neutral multiplier 1f.
		/// </summary>
		public float GetRewardBuff(int starCount) {
			switch(starCount){
			case 2:
				return (float)BalancingModel.GetPropertyItemVOById(101006004).DefaultValue;
			case 3:
				return (float)BalancingModel.GetPropertyItemVOById(101006005).DefaultValue;
			default :
				return 1f;
			}
		}

		public UnitType GetAllowedUnitTypeForSagaMapLevel(int levelId)
		{
			ISagamaplevelItemNodeVO levelVo = BalancingModel.GetItemVO<ISagamaplevelItemNodeVO>(levelId);
			if(levelVo != null)
			{
				return BalancingNamesConverter.GetUnitTypeForString(levelVo.AllowedUnitType);
			}
			else
			{
				GGLog.LogError("Sagamap level missing: " + levelId, LogMessageType.Balancing);
				return UnitType.None;
			}
		}

		/// <summary>
		/// Returns -1 and logs when the saga-map level is missing, so callers must treat negative
		/// amounts as unknown.
		/// </summary>
		public int GetAllowedUnitAmountForSagaMapLevel(int levelId)
		{
			ISagamaplevelItemNodeVO levelVo = BalancingModel.GetItemVO<ISagamaplevelItemNodeVO>(levelId);
			if(levelVo != null)
			{
				return levelVo.AllowedUnitAmount;
			}
			else
			{
				GGLog.LogError("Sagamap level missing: " + levelId, LogMessageType.Balancing);
				return -1;
			}
		}

		/// <summary>
		/// Looks up by level number in cachedPlayerLevelVOs, so Init must have run. For example,
		/// playerLevel 5 finds the item whose Level is 5, whatever its Id.
		/// </summary>
		public int GetAllowedUnitAmountForPlayerLevel(int playerLevel)
		{
			IPlayerlevelItemNodeVO levelVo;
			if(cachedPlayerLevelVOs.TryGetValue(playerLevel, out levelVo))
			{
				return levelVo.AllowedUnitAmount;
			}
			else
			{
				GGLog.LogError("Playerlevel missing: " + playerLevel, LogMessageType.Balancing);
				return -1;
			}
		}

		/// <summary>
		/// Builds the default model only on first request, or when the cached entry is not a
		/// UnitModel. The caller receives the result of Clone, and only that instance gets modelId,
		/// so the cached default keeps no caller's key. The tower, building, blocker and
		/// rating-object getters below follow the same steps with their own builder.
		/// </summary>
		public UnitModel GetUnitById (int balancingId, ServerEntityKey modelId)
		{
			BattleObjectModelBase defaultModel = null;
			defaultModels.TryGetValue(balancingId, out defaultModel);
			UnitModel result = defaultModel as UnitModel;
			if (result == null)
			{
				result = UnitModelBuilder.CreateModel (balancingId, BalancingModel);
				defaultModels[balancingId] = result;
			}

			UnitModel instance = result.Clone() as UnitModel;
			if (instance != null) {
				instance.ModelUniqueId = modelId;
			}
			return instance;
		}

		public TowerModel GetTowerById (int balancingId, ServerEntityKey modelId)
		{
			BattleObjectModelBase defaultModel = null;
			defaultModels.TryGetValue(balancingId, out defaultModel);
			TowerModel result = defaultModel as TowerModel;
			if (result == null)
			{
				result = TowerModelBuilder.CreateModel (balancingId, BalancingModel);
				defaultModels[balancingId] = result;
			}

			TowerModel instance = result.Clone() as TowerModel;
			if (instance != null) {
				instance.ModelUniqueId = modelId;
			}
			return instance;
		}

		public BuildingModel GetBuildingById (int balancingId, ServerEntityKey modelId)
		{
			BattleObjectModelBase defaultModel;
			defaultModels.TryGetValue(balancingId, out defaultModel);
			BuildingModel result = defaultModel as BuildingModel;
			if (result == null)
			{
				result = BuildingModelBuilder.CreateModel (balancingId, BalancingModel);
				defaultModels[balancingId] = result;
			}

			BuildingModel instance = result.Clone() as BuildingModel;
			if (instance != null) {
				instance.ModelUniqueId = modelId;
			}

			return instance;
		}

		public BlockerModel GetBlockerById (int balancingId, ServerEntityKey modelId)
		{
			BattleObjectModelBase defaultModel;
			defaultModels.TryGetValue(balancingId, out defaultModel);
			BlockerModel result = defaultModel as BlockerModel;
			if (result == null)
			{
				result = BlockerModelBuilder.CreateModel(balancingId, BalancingModel);
				defaultModels[balancingId] = result;
			}

			BlockerModel instance = result.Clone() as BlockerModel;
			if (instance != null)
			{
				instance.ModelUniqueId = modelId;
			}

			return instance;
		}

		public RatingObjectModel GetRatingObjectById (int balancingId, ServerEntityKey modelId)
		{
			BattleObjectModelBase defaultModel;
			defaultModels.TryGetValue(balancingId, out defaultModel);
			RatingObjectModel result = defaultModel as RatingObjectModel;
			if (result == null)
			{
				result = RatingObjectModelBuilder.CreateModel(balancingId, BalancingModel);
				defaultModels[balancingId] = result;
			}

			RatingObjectModel instance = result.Clone() as RatingObjectModel;
			if (instance != null)
			{
				instance.ModelUniqueId = modelId;
			}

			return instance;
		}

		public string GetBalancingVersion ()
		{
			return BalancingModel.VersionInfoVO.Version;
		}

		/// <summary>
		/// Takes a building-level id, resolves its building, and converts that building's
		/// TargetType string. A missing level or building logs the failing id and returns
		/// UnitType.None.
		/// </summary>
		public UnitType GetTargetForBuilding (int balancingId)
		{
			IBuildinglevelItemNodeVO levelVo = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (balancingId);
			if (levelVo == null) {
				GGLog.LogError (MethodBase.GetCurrentMethod ().DeclaringType.Name + " : BalancingID " + balancingId + " not found", LogMessageType.Balancing);
				return UnitType.None;
			}

			IBuildingItemNodeVO buildingVo = BalancingModel.GetItemVO<IBuildingItemNodeVO> (levelVo.BuildingId);
			if (buildingVo == null) {
				GGLog.LogError (MethodBase.GetCurrentMethod ().DeclaringType.Name + " : BalancingID " + levelVo.BuildingId + " not found", LogMessageType.Balancing);
				return UnitType.None;
			}

			return BalancingNamesConverter.GetUnitTypeForString(buildingVo.TargetType);
		}

		public IPropertyItemNodeVO GetPropertyVo(int propertyId) {
			return BalancingModel.GetPropertyItemVOById (propertyId);
		}

		public IItemNodeVO GetItemVo(int id) {
			return BalancingModel.GetItemVO (id);
		}

		/// <summary>
		/// Indexer assignment means a duplicate Id keeps the last slot seen rather than throwing.
		/// </summary>
		private void CacheSlots ()
		{
			cachedSlotVOs.Clear ();

			List<IPlayerbaseslotItemNodeVO> slots = BalancingModel.GetItemsByIdMask<IPlayerbaseslotItemNodeVO> (100000020);
			for (int i = 0; i < slots.Count; i++) {
				IPlayerbaseslotItemNodeVO slotVo = slots[i];
				cachedSlotVOs[slotVo.Id] = slotVo;
			}
		}

		/// <summary>
		/// Runs a nested scan over all buildings and all levels: each building gets a fresh list,
		/// and matching levels are appended in level-list order. Levels whose BuildingId matches no
		/// building are dropped.
		/// </summary>
		private void CacheBuildingLevels ()
		{
			cachedBuildingLevelVOs.Clear ();

			List<IBuildingItemNodeVO> buildings = BalancingModel.GetItemsByIdMask<IBuildingItemNodeVO> (100000004);
			List<IBuildinglevelItemNodeVO> buildingLevels = BalancingModel.GetItemsByIdMask<IBuildinglevelItemNodeVO> (100000005);
			for (int i = 0; i < buildings.Count; i++) {
				IBuildingItemNodeVO buildingVo = buildings[i];
				cachedBuildingLevelVOs[buildingVo.Id] = new List<IBuildinglevelItemNodeVO>();
				for (int j = 0; j < buildingLevels.Count; j++) {
					IBuildinglevelItemNodeVO bLvlVo = buildingLevels[j];
					if (bLvlVo.BuildingId == buildingVo.Id) {
						cachedBuildingLevelVOs[buildingVo.Id].Add(bLvlVo);	
					}
				}
			}
		}

		/// <summary>
		/// First creates an empty list for every player-level Id, then files each building level
		/// under its RequiredPlayerLevelId. Add throws on a duplicate player-level Id. The indexer
		/// throws if a level requires an Id that was not pre-created. A RequiredPlayerLevelId of 0
		/// or below means no requirement, and such levels are skipped.
		/// </summary>
		private void CacheBuildingUnlocks ()
		{
			cachedBuildingUnlocks.Clear ();

			List<IPlayerlevelItemNodeVO> playerLevels = BalancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO>(100000013);
			for (int i = 0; i < playerLevels.Count; i++) {
				List<IBuildinglevelItemNodeVO> buildingList = new List<IBuildinglevelItemNodeVO>();
				cachedBuildingUnlocks.Add(playerLevels[i].Id, buildingList);
			}

			List<IBuildinglevelItemNodeVO> buildingLevels = BalancingModel.GetItemsByIdMask<IBuildinglevelItemNodeVO> (100000005);
			for (int j = 0; j < buildingLevels.Count; j++) {
				IBuildinglevelItemNodeVO bLvlVo = buildingLevels[j];
				if (bLvlVo.RequiredPlayerLevelId > 0) {
					cachedBuildingUnlocks[bLvlVo.RequiredPlayerLevelId].Add(bLvlVo);
				}
			}
		}

        /// <summary>
        /// Same grouping as CacheBuildingLevels, but for units: unit levels are matched to units by
        /// UnitId, and orphans are dropped.
        /// </summary>
        private void CacheUnitLevels()
        {
            cachedUnitLevelVOs.Clear();

            List<IUnitItemNodeVO> units = BalancingModel.GetItemsByIdMask<IUnitItemNodeVO>(100000002);
            List<IUnitlevelItemNodeVO> unitLevels = BalancingModel.GetItemsByIdMask<IUnitlevelItemNodeVO>(100000003);

            for (int i = 0; i < units.Count; i++)
            {
                IUnitItemNodeVO unitVo = units[i];

                cachedUnitLevelVOs[unitVo.Id] = new List<IUnitlevelItemNodeVO>();

                for (int j = 0; j < unitLevels.Count; j++)
                {
                    IUnitlevelItemNodeVO uLvlVo = unitLevels[j];

                    if (uLvlVo.UnitId == unitVo.Id)
                    {
						cachedUnitLevelVOs[unitVo.Id].Add(uLvlVo);
                    }
                }
            }
        }

		/// <summary>
		/// Keyed by Level, so two items sharing a Level number leave only the later one in the
		/// table.
		/// </summary>
		private void CachePlayerLevels ()
		{
			cachedPlayerLevelVOs.Clear ();

			List<IPlayerlevelItemNodeVO> players = BalancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO> (100000013);
			for (int i = 0; i < players.Count; i++) {
				IPlayerlevelItemNodeVO playerVo = players[i];
				cachedPlayerLevelVOs[playerVo.Level] = playerVo;
			}
		}

		/// <summary>
		/// An unknown slot gives a new empty list, while a known slot returns its own Costs list
		/// instance.
		/// </summary>
		public List<ICostNodeVO> GetSlotCosts (int slotId)
		{
			IPlayerbaseslotItemNodeVO slotTypeVo;
			if (cachedSlotVOs.TryGetValue(slotId, out slotTypeVo)) {
				return slotTypeVo.Costs;
			} else {
				return new List<ICostNodeVO>();
			}
		}

		public IBuildinglevelItemNodeVO GetBuildingLevel (int buildingLevelId)
		{
			return BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (buildingLevelId);
		}

		/// <summary>
		/// Finds the level numbered one above within the same building. When there is none, as at
		/// the top level, it returns the current level itself, so a result equal to the input means
		/// no upgrade exists. An unknown id returns null. The building must be in
		/// cachedBuildingLevelVOs, or the indexer throws.
		/// </summary>
		public IBuildinglevelItemNodeVO GetNextBuildingLevel(int buildingLevelId)
		{
			IBuildinglevelItemNodeVO currLevel = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (buildingLevelId);
			if (currLevel != null) {
				List<IBuildinglevelItemNodeVO> buildingLevels = cachedBuildingLevelVOs[currLevel.BuildingId];
				for (int i = 0; i < buildingLevels.Count; i++) {
					IBuildinglevelItemNodeVO buildingLevel = buildingLevels[i];
					if (buildingLevel.Level == currLevel.Level + 1) {
						return buildingLevel;
					}
				}
			}

			return currLevel;
		}

		/// <summary>
		/// Mirror of GetNextBuildingLevel: at the lowest level it returns the input level unchanged
		/// rather than null.
		/// </summary>
		public IBuildinglevelItemNodeVO GetPreviousBuildingLevel(int buildingLevelId)
		{
			IBuildinglevelItemNodeVO currLevel = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (buildingLevelId);
			if (currLevel != null) {
				List<IBuildinglevelItemNodeVO> buildingLevels = cachedBuildingLevelVOs[currLevel.BuildingId];
				for (int i = 0; i < buildingLevels.Count; i++) {
					IBuildinglevelItemNodeVO buildingLevel = buildingLevels[i];
					if (buildingLevel.Level == currLevel.Level - 1) {
						return buildingLevel;
					}
				}
			}

			return currLevel;
		}

		/// <summary>
		/// For each building whose SlotType string equals the slot's Type string, adds that
		/// building's first cached level. Buildings with no levels are skipped. The slot item is
		/// dereferenced without a null check.
		/// </summary>
		public List<IBuildinglevelItemNodeVO> GetSlotBuildings (int slotId)
		{
			List<IBuildinglevelItemNodeVO> tiles = new List<IBuildinglevelItemNodeVO>();

			IPlayerbaseslotItemNodeVO playerSlotItemNodeVo = BalancingModel.GetItemVO<IPlayerbaseslotItemNodeVO> (slotId);
			List<IBuildingItemNodeVO> buildings = BalancingModel.GetItemsByIdMask<IBuildingItemNodeVO>(100000004);
			for (int i = 0; i < buildings.Count; i++) {
				IBuildingItemNodeVO buildingVO = buildings[i];
				List<IBuildinglevelItemNodeVO> buildingLevels;
				if (buildingVO.SlotType == playerSlotItemNodeVo.Type) {
					if (cachedBuildingLevelVOs.TryGetValue(buildingVO.Id, out buildingLevels) && buildingLevels.Count > 0)
						tiles.Add (buildingLevels[0]);
				}
			}

			return tiles;
		}

		/// <summary>
		/// Converts the building level's required player-level Id into a level number. A
		/// requirement of 0 or below returns 0.
		/// </summary>
		public int GetRequiredPlayerLevel (int buildingLevelId)
		{
			IBuildinglevelItemNodeVO levelVo = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO> (buildingLevelId);
			if (levelVo.RequiredPlayerLevelId > 0) {
				IPlayerlevelItemNodeVO playerLevelVo = BalancingModel.GetItemVO<IPlayerlevelItemNodeVO> (levelVo.RequiredPlayerLevelId);
				return playerLevelVo.Level;
			}

			return 0;
		}

		public IDecorationItemNodeVO GetDecoration(int balancingId) {
			IDecorationItemNodeVO result = BalancingModel.GetItemVO<IDecorationItemNodeVO> (balancingId);
			return result;
		}

		/// <summary>
		/// Scans the player-level list on every call rather than using cachedPlayerLevelVOs. It
		/// matches by Level number and returns null when no item has that level.
		/// </summary>
		public IPlayerlevelItemNodeVO GetPlayerLevel (int level)
		{
			List<IPlayerlevelItemNodeVO> itemVOs = BalancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO> (100000013);
			for (int i = 0; i < itemVOs.Count; i++) {
				if (itemVOs [i].Level == level) {
					return itemVOs [i];
				}
			}
			return null;
		}

		/// <summary>
		/// Searches only inside the set whose Id is primeDaySetId. Once that set is found, a
		/// missing prime day returns null without checking other sets.
		/// </summary>
		public IPrimedayItemNodeVO GetPrimeDay (int primeDaySetId, int primeDayId)
		{
			List<IPrimedaysetItemNodeVO> itemVOs = BalancingModel.GetItemsByIdMask<IPrimedaysetItemNodeVO> (100000024);
			for (int i = 0; i < itemVOs.Count; i++) {
				if (itemVOs [i].Id == primeDaySetId) {
					List<IPrimedayItemNodeVO> primedays = itemVOs [i].Primedays;
					for (int j = 0; j < primedays.Count; j++) {
						if (primedays [j].PrimeDayId == primeDayId) {
							return primedays [j];
						}
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches every set in list order and returns the first prime day with a matching
		/// PrimeDayId.
		/// </summary>
		public IPrimedayItemNodeVO GetPrimeDay (int primeDayId)
		{
			List<IPrimedaysetItemNodeVO> primeDaySets = BalancingModel.GetItemsByIdMask<IPrimedaysetItemNodeVO> (100000024);
			for (int i = 0; i < primeDaySets.Count; i++) {
				List<IPrimedayItemNodeVO> primedays = primeDaySets [i].Primedays;
				for (int j = 0; j < primedays.Count; j++) {
					if (primedays [j].PrimeDayId == primeDayId) {
						return primedays [j];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// An unknown prime day yields a new empty list. A found one returns its own Rewards list
		/// instance.
		/// </summary>
		public List<IRewardItemNodeVO> GetPrimeDayRewards (int primeDayId)
		{
			List<IRewardItemNodeVO> primeDayRewards = new List<IRewardItemNodeVO> ();

			IPrimedayItemNodeVO itemPrimeDayVo = GetPrimeDay (primeDayId);
			if (itemPrimeDayVo != null) {
				primeDayRewards = itemPrimeDayVo.Rewards;
			}

			return primeDayRewards;
		}

		/// <summary>
		/// Keeps only the buffs whose PropertyID is one of the three listed ids. An unknown player
		/// level returns null, while a known level without such buffs returns an empty list.
		/// </summary>
		public List<IBuffNodeVO> GetDefenseRequirementsForLevel (int playerLevel)
		{
			IPlayerlevelItemNodeVO levelVo = GetPlayerLevel (playerLevel);
			if (levelVo != null) {

				List<IBuffNodeVO> reqs = new List<IBuffNodeVO>();
				List<IBuffNodeVO> buffs = levelVo.Buffs;
				for (int i = 0; i < buffs.Count; i++) {
					IBuffNodeVO buff = buffs[i];
					if (buff.PropertyID == 101003020 || buff.PropertyID == 101003021 || buff.PropertyID == 101003022) {
						reqs.Add(buff);
					}
				}

				return reqs;
			}

			return null;
		}

		/// <summary>
		/// Uses exact, case-sensitive string equality on the country code and returns 0 when no
		/// rate matches.
		/// </summary>
		public float GetMoneyConversionRate (string countryCode)
		{
			List<IPrimedayexchangerateItemNodeVO> rates = BalancingModel.GetItemsByIdMask<IPrimedayexchangerateItemNodeVO> (100000033);
			for (int i = 0; i < rates.Count; i++) {
				IPrimedayexchangerateItemNodeVO rate = rates [i];
				if (rate.CountryCode == countryCode) {
					return rate.ExchangeRate;
				}
			}
			return 0;
		}

		public int GetBuildingMaxCount (int buildingId)
		{
			IBuildingItemNodeVO buildingTypeVo = BalancingModel.GetItemVO<IBuildingItemNodeVO> (buildingId);
			return buildingTypeVo.MaxCount;
		}

		/// <summary>
		/// Returns DefaultValue only for properties flagged Constant. A missing or non-constant
		/// property gives the supplied defaultValue.
		/// </summary>
		public double GetConstant (int propertyId, double defaultValue = 0)
		{
			IPropertyItemNodeVO itemVO = BalancingModel.GetPropertyItemVOById (propertyId);
			if (itemVO != null && itemVO.Constant) {
				return itemVO.DefaultValue;
			} else {
				return defaultValue;
			}
		}

		/// <summary>
		/// Same rule as GetConstant, but the cast to int truncates toward zero: a DefaultValue of
		/// 2.7 returns 2, and -2.7 returns -2.
		/// </summary>
		public int GetIntConstant (int propertyId, int defaultValue = 0)
		{
			IPropertyItemNodeVO itemVO = BalancingModel.GetPropertyItemVOById (propertyId);
			if (itemVO != null && itemVO.Constant) {
				return (int)itemVO.DefaultValue;
			} else {
				return defaultValue;
			}
		}

		public IBuildingItemNodeVO GetBuildingItemVOById (int buildingId)
		{
			return BalancingModel.GetItemVO<IBuildingItemNodeVO> (buildingId);
		}

		public IUnitItemNodeVO GetUnit (int unitId)
		{
			IUnitItemNodeVO result = BalancingModel.GetItemVO<IUnitItemNodeVO> (unitId);
			return result;
		}

		public IUnitlevelItemNodeVO GetUnitLevel (int unitLevelId)
		{
			return BalancingModel.GetItemVO<IUnitlevelItemNodeVO> (unitLevelId);
		}

		/// <summary>
		/// Returns null for an unknown id or for level 1. Otherwise it returns the level numbered
		/// one below in the same unit, falling back to the input level if none exists. This differs
		/// from GetPreviousBuildingLevel, which never returns null for a found level.
		/// </summary>
		public IUnitlevelItemNodeVO GetPrevUnitLevel (int unitLevelId)
		{
			IUnitlevelItemNodeVO currLevel = BalancingModel.GetItemVO<IUnitlevelItemNodeVO>(unitLevelId);
			if (currLevel == null || currLevel.Level == 1)
			{
				return null;
			}

			List<IUnitlevelItemNodeVO> unitLevels = cachedUnitLevelVOs[currLevel.UnitId];
			for (int i = 0; i < unitLevels.Count; i++)
			{
				IUnitlevelItemNodeVO unitLevel = unitLevels[i];
				if (unitLevel.Level == currLevel.Level - 1)
				{
					return unitLevel;
				}
			}

			return currLevel;
		}

		/// <summary>
		/// Returns the level numbered one above for the same unit, or the input level itself at the
		/// top. The unit must have an entry in cachedUnitLevelVOs, or the indexer throws.
		/// </summary>
		public IUnitlevelItemNodeVO GetNextUnitLevel (int unitLevelId)
		{
			IUnitlevelItemNodeVO currLevel = BalancingModel.GetItemVO<IUnitlevelItemNodeVO> (unitLevelId);
			if (currLevel != null) {
				List<IUnitlevelItemNodeVO> unitLevels = cachedUnitLevelVOs[currLevel.UnitId];
				for (int i = 0; i < unitLevels.Count; i++) {
					IUnitlevelItemNodeVO unitLevel = unitLevels[i];
					if (unitLevel.Level == currLevel.Level + 1) {
						return unitLevel;
					}
				}
			}

			return currLevel;
		}

		/// <summary>
		/// Walks the unit's levels in cached order and keeps the last one whose RequiredXp fits,
		/// stopping at the first that does not. For example, with levels needing 0, 100 and 250 xp,
		/// an xp of 120 returns the 100-xp level. Returns null if the unit is unknown or its first
		/// level needs more xp than given.
		/// </summary>
		public IUnitlevelItemNodeVO GetUnitLevelByXp(int unitId, int unitXp) {

			IUnitlevelItemNodeVO unitLevel = null;

			List<IUnitlevelItemNodeVO> unitLevels;

			if (cachedUnitLevelVOs.TryGetValue(unitId, out unitLevels)) {
				for (int i = 0; i < unitLevels.Count; i++) {
					IUnitlevelItemNodeVO unitLvl = unitLevels[i];
					if (unitLvl.RequiredXp <= unitXp) {
						unitLevel = unitLvl;
					} else {
						break;
					}
				}
			}

			return unitLevel;
		}

		public List<ILanguageItemNodeVO> GetSupportedLanguages ()
		{
			return BalancingModel.GetItemsByIdMask<ILanguageItemNodeVO> (100000038);
		}

		/// <summary>
		/// Returns the cached list instance itself, so changes made by a caller show up in later
		/// calls. An unknown unit gets a fresh empty list.
		/// </summary>
		public List<IUnitlevelItemNodeVO> GetAllUnitLevels (int unitId)
		{
            if (cachedUnitLevelVOs.ContainsKey(unitId))
            {
                return cachedUnitLevelVOs[unitId];
            }
            else
            {
                return new List<IUnitlevelItemNodeVO>();
            }
		}

		public List<IBuildinglevelItemNodeVO> GetAllBuildingLevels (int buildingId)
		{
			if (cachedBuildingLevelVOs.ContainsKey(buildingId)) {
				return cachedBuildingLevelVOs[buildingId];
			} else {
				return new List<IBuildinglevelItemNodeVO>();
			}
		}

		/// <summary>
		/// Returns -1 when the id is missing or is not a unit-level item.
		/// </summary>
		public int GetUnitIdByUnitLevelId (int unitLevelId)
		{
			int unitId = -1;
			IUnitlevelItemNodeVO obj = GetItemVo (unitLevelId) as IUnitlevelItemNodeVO;
			if (obj != null) {
				unitId = obj.UnitId;
			}
			return unitId;
		}

		/// <summary>
		/// Keeps only buildings whose SlotType string converts to SlotType.Unit, in item-list
		/// order.
		/// </summary>
		public List<IBuildingItemNodeVO> GetUnitBuildings ()
		{
			List<IBuildingItemNodeVO> unitBuildings = new List<IBuildingItemNodeVO>();
			List<IBuildingItemNodeVO> buildings = BalancingModel.GetItemsByIdMask<IBuildingItemNodeVO>(100000004);
			for (int i = 0; i < buildings.Count; i++) {
				IBuildingItemNodeVO buildingVO = buildings[i];
				if (BalancingNamesConverter.GetSlotTypeForString(buildingVO.SlotType) == SlotType.Unit) {
					unitBuildings.Add(buildingVO);
				}
			}
			return unitBuildings;
		}

		public IBuildinglevelItemNodeVO GetFirstBuildingLevel (int buildingId)
		{
			List<IBuildinglevelItemNodeVO> buildingLevels = null;
			if (cachedBuildingLevelVOs.TryGetValue(buildingId, out buildingLevels) && buildingLevels.Count > 0)
			{
				return buildingLevels[0];
			}

			return null;
		}

		/// <summary>
		/// Passing 0 xp selects the first cached level only if that level's RequiredXp is 0 or
		/// below. Otherwise the result is null.
		/// </summary>
		public IUnitlevelItemNodeVO GetFirstUnitLevel (int unitId)
		{
			return GetUnitLevelByXp (unitId, 0);
		}

		/// <summary>
		/// The direct cast throws if the item exists but is not a UnitlevelItemNodeVO; a missing
		/// item logs and returns null. Only the first cost of the requested type is considered. If
		/// its ResourceId matches, it is returned; otherwise the mismatch is logged and null is
		/// returned, without checking later costs.
		/// </summary>
		public ICostNodeVO GetCostForUnitLevel (int unitLevelId, CostType costType)
		{
			UnitlevelItemNodeVO itemVO = (UnitlevelItemNodeVO)BalancingModel.GetItemVO (unitLevelId);
			if (itemVO == null)
			{
				GGLog.LogError ("UnitLevelId not found!", LogMessageType.Balancing);
				return null;
			}
			
			List<ICostNodeVO> costs = itemVO.Costs;
			for (int i = 0; i < costs.Count; i++) {
				if (BalancingNamesConverter.GetCostTypeForString(costs [i].Type) == costType) {
					if (costs[i].ResourceId == 101000003) {
						return costs [i];
					} else {
						GGLog.LogError ("Repair cost is not steel", LogMessageType.Balancing);
						break;
					}
				}
			}

			return null;
		}

		public string GetSettingNameForSagaMapLevel (int levelId)
		{
			string result = null;

			ISagamaplevelItemNodeVO levelVo = BalancingModel.GetItemVO<ISagamaplevelItemNodeVO>(levelId);
			if (levelVo != null) {
				result = levelVo.SettingName;
			}
			else {
				GGLog.LogError ("Could Not Find Saga Map Level: " + levelId, LogMessageType.Balancing);
			}

			return result;
		}

		/// <summary>
		/// Returns -1 and logs when the saga-map level is missing.
		/// </summary>
		public int GetSagaMapChapterIdForSagaMapLevel (int levelId)
		{
			int result = -1;

			ISagamaplevelItemNodeVO levelVo = BalancingModel.GetItemVO<ISagamaplevelItemNodeVO>(levelId);
			if (levelVo != null) {
				result = levelVo.SagaMapChapterId;
			}
			else {
				GGLog.LogError ("Could Not Find Saga Map Level: " + levelId, LogMessageType.Balancing);
			}

			return result;
		}

		/// <summary>
		/// Compares mapId against the first two difficulty entries of each saga-map level. It
		/// returns the first matching level's Id, or 0 when none matches.
		/// </summary>
		public int  GetSagaMapIdFromMapId (int mapId)
		{
			List<ISagamaplevelItemNodeVO> levelVos = BalancingModel.GetItemsByIdMask<ISagamaplevelItemNodeVO> (100000015);

			for (int i = 0, l = levelVos.Count; i < l; ++i) {
				ISagamaplevelItemNodeVO levelVo = levelVos [i];

				if (levelVo.Difficultys [0].MapId == mapId || levelVo.Difficultys [1].MapId == mapId) {
					return levelVo.Id;
				}
			}

			return 0;
		}

		/// <summary>
		/// levelId must be the Id of a player-level item loaded by Init, not a level number; the
		/// indexer throws for any other key. The returned list is the cached instance.
		/// </summary>
		public List<IBuildinglevelItemNodeVO> GetUnlockedBuildingsForPlayerLevel(int levelId)
		{
			return cachedBuildingUnlocks [levelId];
		}

		public IConsumableItemNodeVO GetConsumableItem(int consumableId) 
		{

			IConsumableItemNodeVO result = null;

			result = BalancingModel.GetItemVO<IConsumableItemNodeVO>(consumableId);

			return result;
		}


		public IConsumablelevelItemNodeVO GetConsumableLevelItem(int consumableLevelId) 
		{

			IConsumablelevelItemNodeVO result = null;
			result = BalancingModel.GetItemVO<IConsumablelevelItemNodeVO> (consumableLevelId);

			return result;
		}

		/// <summary>
		/// Returns only packages flagged SoldInShop. A null or empty package list yields an empty
		/// result.
		/// </summary>
		public List<IPackageItemNodeVO> GetAllPackagesSellableInItemShop() {

			List<IPackageItemNodeVO> result = new List<IPackageItemNodeVO>();	

			List<IPackageItemNodeVO> itemNodeVos = BalancingModel.GetItemsByIdMask<IPackageItemNodeVO>(100000031);
			if (itemNodeVos != null && itemNodeVos.Count > 0) {
				for (var i = 0; i < itemNodeVos.Count; ++i) {
					var item = itemNodeVos[i];
					if (item.SoldInShop) {
						result.Add(item);
					}
				}
			}

			return result;
		}

		public IPackageItemNodeVO GetPackageById(int packageId) {
			return BalancingModel.GetItemVO<IPackageItemNodeVO>(packageId);
		}

		/// <summary>
		/// Matches on the item's Id rather than its Level, scanning the list on each call, and
		/// returns null when nothing matches.
		/// </summary>
		public IPlayerlevelItemNodeVO GetPlayerLevelVoFromXmlId(int playerLevelXmlId) {

			IPlayerlevelItemNodeVO levelVo = null;
			List<IPlayerlevelItemNodeVO> playerLevelVos = BalancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO>(100000013);
			for (int i = 0; i < playerLevelVos.Count; i++) {
				if (playerLevelVos[i].Id == playerLevelXmlId) {
					levelVo = playerLevelVos[i];
					break;
				}
			}
			return levelVo;
		}
	}
}
