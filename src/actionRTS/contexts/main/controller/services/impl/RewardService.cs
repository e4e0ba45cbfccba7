/*
 * Turns a balancing id and amount into a RewardVO the UI can display, choosing an icon and, for
 * consumables, tier, unit-type and category details. CreateReward first resolves a package to its
 * first entry. GetSprite then looks for an icon through consumable data, the asset-name image
 * table or the reward-id icon table, and a consumable pass fills the remaining fields. The icon
 * and image configurations arrive through Init rather than injection, so Init must run before
 * rewards are created; the consumable pass uses the icon configuration without a null check.
 */
using UnityEngine;
using com.elroria.externalLogging.vos;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.ggLog;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.localization.utils;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class RewardService : IRewardService
    {
        [Inject]
        public BalancingModel BalancingModel
        {
            get; set;
        }

        [Inject]
        public IStaticDataService StaticDataService
        {
            get; set;
        }

        [Inject]
        public IAssetInfoService AssetInfoService
        {
            get; set;
        }

        /// <summary>
        /// Set once by Init and null until then.
        /// </summary>
        private IconsConfiguration IconsConfiguration;
        private ImagesConfiguration ImagesConfiguration;
        private bool Initialized;

        public RewardService () : base ()
        {
        }

        /// <summary>
        /// Only the first call stores the configurations; later calls are ignored even when they
        /// pass different arguments.
        /// </summary>
        public void Init(IconsConfiguration iconsConfiguration, ImagesConfiguration imagesConfiguration)
        {
            if (!Initialized)
            {
                IconsConfiguration = iconsConfiguration;
                ImagesConfiguration = imagesConfiguration;
                Initialized = true;
            }
        }

        /// <summary>
        /// A package with at least one entry is shown as its first entry, and the passed amount is
        /// replaced by that entry's value; anything else keeps the given id and amount. A missing
        /// sprite is only reported to external logging, so the reward is still returned without an
        /// icon.
        /// </summary>
        public RewardVO CreateReward(int xmlId, double amount, RewardType type = RewardType.Default)
        {
            RewardVO rewardVo;

            IPackageItemNodeVO packageItem = BalancingModel.GetItemVO<IPackageItemNodeVO>(xmlId);
            if (packageItem != null && packageItem.Rewards.Count > 0)
            {
                rewardVo = new RewardVO
                {
                    RewardId = packageItem.Rewards[0].XmlId,
                    Amount = packageItem.Rewards[0].Value,
                    ItemSprite = GetSprite(packageItem.Rewards[0].XmlId),
                    RewardType = type
                };
            }
            else
            {
                rewardVo = new RewardVO
                {
                    RewardId = xmlId,
                    Amount = amount,
                    ItemSprite = GetSprite(xmlId),
                    RewardType = type
                };
            }

            if (rewardVo.ItemSprite == null)
            {
                GGLog.LogToSplunk(new ExtLogVO("7000", "7001", "REWARD ID is NULL! xmlId:" + xmlId + ", rewardType: " + type));
            }

            CheckIfThisRewardIsConsumable(ref rewardVo);

            return rewardVo;
        }

        /// <summary>
        /// Applies only when the reward id is a consumable level whose consumable exists. Each
        /// allowed unit fills one of two sprite slots: air units set UnitTypeSprite2 and land units
        /// set UnitTypeSprite1, with a separate icon for one specific unit id. A later unit of the
        /// same kind overwrites an earlier one. A missing or empty allowed list shows both the land
        /// and the air icon.
        /// </summary>
        private void CheckIfThisRewardIsConsumable(ref RewardVO rewardVo)
        {
            IItemNodeVO itemNode = BalancingModel.GetItemVO(rewardVo.RewardId);

            IConsumablelevelItemNodeVO rewardNode = itemNode as IConsumablelevelItemNodeVO;

            if (rewardNode != null)
            {
                IConsumableItemNodeVO item = StaticDataService.GetConsumableItem(rewardNode.ConsumableId);

                if (item != null)
                {
                    rewardVo.IsConsumable = true;
                    rewardVo.LevelSprite = GetLevelSprite(rewardNode.Id);

                    if (item.AllowedUnits != null && item.AllowedUnits.Count > 0)
                    {
                        for (int i = 0; i < item.AllowedUnits.Count; i++)
                        {
                            IUnitItemNodeVO allowedUnit = StaticDataService.GetUnit(item.AllowedUnits[i].XmlId);

                            if (allowedUnit != null)
                            {
                                UnitType unitType = BalancingNamesConverter.GetUnitTypeForString(allowedUnit.Type);
                                if (unitType == UnitType.Air)
                                {
                                    rewardVo.UnitTypeSprite2 = GetSpriteForItemUnitType(UnitType.Air.ToString());
                                }

                                if (unitType == UnitType.Land)
                                {
                                    if (IsThisUnitMortarTank(item.AllowedUnits[i].XmlId))
                                    {
                                        rewardVo.UnitTypeSprite1 = GetSpriteForItemUnitType("mortartank");
                                    }
                                    else
                                    {
                                        rewardVo.UnitTypeSprite1 = GetSpriteForItemUnitType(UnitType.Land.ToString());
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        rewardVo.UnitTypeSprite1 = GetSpriteForItemUnitType(UnitType.Land.ToString());
                        rewardVo.UnitTypeSprite2 = GetSpriteForItemUnitType(UnitType.Air.ToString());
                    }

                    // Each of the four handled slot types maps to the package category of the same
                    // name; any other slot type leaves ItemCategory unchanged.
                    ConsumableSlotType consumableSlotType = BalancingNamesConverter.GetConsumableSlotTypeForString(item.SlotType);

                    if (consumableSlotType == ConsumableSlotType.UnitBooster)
                    {
                        rewardVo.ItemCategory = PackageType.UnitBooster;
                    }
                    else if (consumableSlotType == ConsumableSlotType.UnitCombat)
                    {
                        rewardVo.ItemCategory = PackageType.UnitCombat;
                    }
                    else if (consumableSlotType == ConsumableSlotType.DefenseCombat)
                    {
                        rewardVo.ItemCategory = PackageType.DefenseCombat;
                    }
                    else if (consumableSlotType == ConsumableSlotType.DefenseBooster)
                    {
                        rewardVo.ItemCategory = PackageType.DefenseBooster;
                    }
                }
            }
        }

        /// <summary>
        /// Matches exactly one fixed unit id; no other unit gets the separate icon.
        /// </summary>
        private bool IsThisUnitMortarTank(int unitId)
        {
            return unitId == 102000006;
        }

        private Sprite GetSpriteForItemUnitType(string unitType)
        {
            return IconsConfiguration.GetWhiteIconSpriteForUnitType(unitType);
        }

        /// <summary>
        /// Tier icon taken from the consumable level's Level; null when the id is not a consumable
        /// level.
        /// </summary>
        private Sprite GetLevelSprite(int rewardId)
        {
            IConsumablelevelItemNodeVO rewardNode = StaticDataService.GetConsumableLevelItem(rewardId);

            if (rewardNode != null)
            {
                return IconsConfiguration.GetSpriteForItemTier(rewardNode.Level);
            }
            return null;
        }

        /// <summary>
        /// A consumable level uses its consumable's icon by name when icons are configured.
        /// Otherwise an asset name, if present, is looked up only in the image table, and a miss
        /// there returns null without trying the icon table. The reward-id icon table is used only
        /// when the asset name is null or empty.
        /// </summary>
        private Sprite GetSprite(int rewardId)
        {
            IConsumablelevelItemNodeVO rewardNode = StaticDataService.GetConsumableLevelItem(rewardId);

            if (rewardNode != null)
            {
                IConsumableItemNodeVO item = StaticDataService.GetConsumableItem(rewardNode.ConsumableId);

                if (item != null && IconsConfiguration != null)
                {
                    return IconsConfiguration.GetSpriteForConsumable(item.Name);
                }
            }

            string assetId = AssetInfoService.GetAssetName(rewardId);
            if (!string.IsNullOrEmpty(assetId))
            {
                Sprite rewardSprite = null;
                if (ImagesConfiguration != null)
                {
                    if (ImagesConfiguration.TryGetSprite(assetId, out rewardSprite))
                    {
                        return rewardSprite;
                    }
                }
            }
            else if (IconsConfiguration != null)
            {
                return IconsConfiguration.GetSpriteForRewardId(rewardId);
            }

            return null;
        }
    }
}
