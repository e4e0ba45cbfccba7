/*
 * Declares read access to balancing data. Lookups are keyed by integer balancing or XML ids, and
 * the map model getters also take a ServerEntityKey for the model instance. It covers buildings
 * and their levels, units and their levels, player levels, prime days, quests, saga map levels,
 * consumables, shop packages, constants and item category checks.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IStaticDataService {

        void Init();

        /// <summary>
        /// Each map model getter pairs a balancing id with the ServerEntityKey of the model
        /// instance, the same shape as the four getters below.
        /// </summary>
        TowerModel GetTowerById(int balancingId, ServerEntityKey modelId);

        UnitModel GetUnitById(int balancingId, ServerEntityKey modelId);
        BuildingModel GetBuildingById(int balancingId, ServerEntityKey modelId);
        BlockerModel GetBlockerById(int balancingId, ServerEntityKey modelId);
        RatingObjectModel GetRatingObjectById(int balancingId, ServerEntityKey modelId);

        IPropertyItemNodeVO GetPropertyVo(int propertyId);
        IItemNodeVO GetItemVo(int id);

        string GetBalancingVersion();

        /// <summary>
        /// Fully qualified to name the balancing UnitType enum.
        /// </summary>
        com.elroria.actionRTS.balancing.gen.enums.UnitType GetTargetForBuilding(int id);

        List<ICostNodeVO> GetSlotCosts(int slotId);
        IBuildinglevelItemNodeVO GetBuildingLevel(int buildingLevelId);
        /// <summary>
        /// Next and previous lookups step from a given building level.
        /// </summary>
        IBuildinglevelItemNodeVO GetNextBuildingLevel(int buildingLevelId);
        IBuildinglevelItemNodeVO GetPreviousBuildingLevel(int balancingId);
        List<IBuildinglevelItemNodeVO> GetSlotBuildings(int slotId);
        int GetRequiredPlayerLevel(int buildingLevelId);

        IPlayerlevelItemNodeVO GetPlayerLevel(int playerLevel);
        IPlayerlevelItemNodeVO GetPlayerLevelVoFromXmlId(int playerLevelXmlId);
        List<IBuffNodeVO> GetDefenseRequirementsForLevel(int playerLevel);

        /// <summary>
        /// Overloaded: one form narrows by prime day set id, the other takes only the prime day id.
        /// </summary>
        IPrimedayItemNodeVO GetPrimeDay(int primeDaySetId, int primeDayId);
        IPrimedayItemNodeVO GetPrimeDay(int primeDayId);
        List<IRewardItemNodeVO> GetPrimeDayRewards(int primeDayId);

        List<ILanguageItemNodeVO> GetSupportedLanguages();

        int GetBuildingMaxCount(int buildingId);

        /// <summary>
        /// The conversion rate is looked up per country code string.
        /// </summary>
        float GetMoneyConversionRate(string countryCode);

        /// <summary>
        /// Both constant getters take an optional defaultValue that is 0 when omitted.
        /// </summary>
        double GetConstant(int propertyId, double defaultValue = 0);
        int GetIntConstant(int propertyId, int defaultValue = 0);

        /// <summary>
        /// CostType is fully qualified to the balancing enum.
        /// </summary>
        ICostNodeVO GetCostForUnitLevel(int unitLevelId, com.elroria.actionRTS.balancing.gen.enums.CostType costType);
        IDecorationItemNodeVO GetDecoration(int balancingId);
        IUnitItemNodeVO GetUnit(int unitId);
        IUnitlevelItemNodeVO GetUnitLevel(int unitLevelId);
        IUnitlevelItemNodeVO GetPrevUnitLevel(int unitLevelId);
        IBuildingItemNodeVO GetBuildingItemVOById(int buildingId);
        IUnitlevelItemNodeVO GetNextUnitLevel(int unitLevelId);
        /// <summary>
        /// Resolves a unit level from a unit id and an XP amount.
        /// </summary>
        IUnitlevelItemNodeVO GetUnitLevelByXp(int unitId, int unitXp);
        int GetUnitIdByUnitLevelId(int unitLevelId);
        List<IBuildingItemNodeVO> GetUnitBuildings();
        IBuildinglevelItemNodeVO GetFirstBuildingLevel(int buildingId);
        IUnitlevelItemNodeVO GetFirstUnitLevel(int unitId);
        IObjectiveItemNodeVO GetObjectiveFromQuestID(int questID);
        List<IRewardItemNodeVO> GetQuestRewards(int questId);
        /// <summary>
        /// Saga map level limits give the allowed unit type and unit amount; the amount also has a
        /// per player level form below.
        /// </summary>
        com.elroria.actionRTS.balancing.gen.enums.UnitType GetAllowedUnitTypeForSagaMapLevel(int levelId);
        int GetAllowedUnitAmountForSagaMapLevel(int levelId);
        int GetAllowedUnitAmountForPlayerLevel(int playerLevel);

        /// <summary>
        /// The Is checks below sort an item id into a category and return a bool.
        /// </summary>
        IDefenseslotItemNodeVO GetDefenseSlotById(int slotTypeId);
        bool IsDecoration(int itemId);
        bool IsBlocker(int itemId);
        bool IsBuilding(int itemId);
        bool IsRatingObject(int itemId);
        bool IsDefenseTower(int itemId);
        bool IsDefenseBarrier(int itemId);
        bool IsDefenseMine(int itemId);
        bool IsDefenseGate(int itemId);
        bool IsStoragePackage(int itemId);
        bool IsIgnoringShadowing(int itemId);

        /// <summary>
        /// Converts saga map reward models into the RewardVO type used by gameplay signals.
        /// </summary>
        List<RewardVO> ConvertToListOfRewardVOs(List<SagaMapRewardModel> rewards);

        int GetRequiredPlayerLevelToUnlockPvp();

        string GetSettingNameForSagaMapLevel(int levelId);
        int GetSagaMapChapterIdForSagaMapLevel(int levelId);
        int GetSagaMapIdFromMapId(int mapId);
        /// <summary>
        /// The reward buff is a float chosen by star count.
        /// </summary>
        float GetRewardBuff(int starCount);

        List<IBuildinglevelItemNodeVO> GetUnlockedBuildingsForPlayerLevel(int levelId);

        IConsumableItemNodeVO GetConsumableItem(int consumableId);

        IConsumablelevelItemNodeVO GetConsumableLevelItem(int consumableLevelId);

        /// <summary>
        /// Package lookups: all packages sellable in the item shop, or one by id.
        /// </summary>
        List<IPackageItemNodeVO> GetAllPackagesSellableInItemShop();

        IPackageItemNodeVO GetPackageById(int packageId);
    }
}
