/*
 * Builds the UI-facing ConsumableItemVO from each source a consumable can come from: a shop entry,
 * a balancing consumable level id looked up through IStaticDataService, a player inventory
 * consumable, or a player inventory package. Each builder returns null when its source is null or
 * cannot be resolved, and always starts the item unequipped. Shop items get the Shop view state
 * and inventory items get Equippable. GetAllowedUnitType folds the unit types of a consumable's
 * allowed units into one UnitType. The info-dialog and inventory-list helpers reuse the
 * single-item builders instead of mapping fields again.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.utils
{
    public static class ConsumableUtils
    {
        /// <summary>
        /// Copies the shop entry's package fields into a consumable VO. ConsumableAmount is the
        /// package content size, not a count of packages, and HardCurrencyCost is the price of one
        /// package. A null entry gives null.
        /// </summary>
        public static ConsumableItemVO CreateConsumableVoFromShopItem(ItemShopVO itemVo)
        {
            ConsumableItemVO consumableVo = null;

            if (itemVo != null)
            {
                consumableVo = new ConsumableItemVO
                {
                    ConsumableId = itemVo.PackageConsumableId,
                    ConsumableLevelId = itemVo.PackageConsumableLevelId,
                    ConsumableName = itemVo.PackageConsumableName,
                    ItemTier = itemVo.ItemTier,
                    ItemUnitType = itemVo.ItemUnitType,
                    ConsumableAmount = itemVo.ItemPackageContentSize,
                    HardCurrencyCost = itemVo.ItemPackageCostInHardCurrency,
                    ItemViewStateEnum = ConsumableItemViewStateEnum.Shop,
                    ItemCategory = itemVo.ItemCategory,
                    BuffXmlPropertyId = itemVo.PackageConsumableBuffedPropertyXmlId,
                    BuffValue = itemVo.PackageConsumableBuffedPropertyValue,
                    IsEquipped = false,
                    AllowedUnit = itemVo.AllowedUnit
                };
            }
            return consumableVo;
        }

        /// <summary>
        /// Resolves the id in two lookups: first the level node, then its parent consumable node
        /// through the level's ConsumableId. If either lookup returns null, the result is null.
        /// ConsumableAmount and HardCurrencyCost are not set here, and GetUnitInfo assigns the
        /// amount afterwards.
        /// </summary>
        public static ConsumableItemVO CreateConsumableVoFromConsumableLevelId(int consumableLevelId, IStaticDataService StaticDataService)
        {
            ConsumableItemVO consumableVo = null;

            IConsumablelevelItemNodeVO consumableLevelVo = StaticDataService.GetConsumableLevelItem(consumableLevelId);
            if (consumableLevelVo != null)
            {
                IConsumableItemNodeVO consumableItemVo = StaticDataService.GetConsumableItem(consumableLevelVo.ConsumableId);
                if (consumableItemVo != null)
                {
                    // ItemTier is the level number of the consumable level. ItemCategory comes
                    // from Enum.Parse with ignoreCase true, so SlotType matches a PackageType
                    // member regardless of letter case. A SlotType that names no member throws
                    // ArgumentException.
                    consumableVo = new ConsumableItemVO
                    {
                        ConsumableId = consumableItemVo.Id,
                        ConsumableLevelId = consumableLevelId,
                        ConsumableName = consumableItemVo.Name,
                        ItemTier = consumableLevelVo.Level,
                        ItemUnitType = GetAllowedUnitType(consumableItemVo, StaticDataService),
                        ItemCategory = (PackageType)(System.Enum.Parse(typeof(PackageType), consumableItemVo.SlotType, true)),
                        IsEquipped = false,
                        AllowedUnit = consumableItemVo.AllowedUnits
                    };

                    // Only the first buff of the level is carried over. With no buffs,
                    // BuffXmlPropertyId and BuffValue keep their default zero values, and
                    // GetBoostedStatList treats an id of 0 as no consumable buff.
                    if (consumableLevelVo.Buffs != null && consumableLevelVo.Buffs.Count > 0)
                    {
                        consumableVo.BuffXmlPropertyId = consumableLevelVo.Buffs[0].PropertyID;
                        consumableVo.BuffValue = consumableLevelVo.Buffs[0].Value;
                    }
                }
            }

            return consumableVo;
        }

        /// <summary>
        /// Maps an owned consumable. The amount is the owned inventory amount, and the Equippable
        /// state lets the UI offer it for a unit slot. A null input gives null.
        /// </summary>
        public static ConsumableItemVO CreateConsumableVoFromPlayerConsumableItem(PlayerInventoryConsumableItemVO consumableVO)
        {
            ConsumableItemVO consumableItemVo = null;

            if (consumableVO != null)
            {
                consumableItemVo = new ConsumableItemVO
                {
                    ConsumableId = consumableVO.ItemConsumableId,
                    ConsumableLevelId = consumableVO.ItemConsumableLevelId,
                    ConsumableName = consumableVO.ItemConsumableName,
                    ItemTier = consumableVO.ItemConsumableTier,
                    ItemUnitType = consumableVO.ItemUnitType,
                    ConsumableAmount = consumableVO.ItemInventoryAmount,
                    ItemViewStateEnum = ConsumableItemViewStateEnum.Equippable,
                    ItemCategory = consumableVO.ItemPackageType,
                    BuffXmlPropertyId = consumableVO.BuffXmlPropertyId,
                    BuffValue = consumableVO.BuffValue,
                    IsEquipped = false,
                    AllowedUnit = consumableVO.AllowedUnit
                };
            }
            return consumableItemVo;
        }

        /// <summary>
        /// A package carries only an xml id, an amount and a package type. Tier is fixed at 0 and
        /// unit type at None, while the level id, name, cost and buff fields stay at their
        /// defaults.
        /// </summary>
        public static ConsumableItemVO CreateConsumableVoFromPlayerPackageItem(PlayerInventoryPackageItemVO packageVo)
        {
            ConsumableItemVO consumableItemVo = null;

            if (packageVo != null)
            {
                consumableItemVo = new ConsumableItemVO
                {
                    ConsumableId = packageVo.ItemXmlId,
                    ItemTier = 0,
                    ItemUnitType = UnitType.None,
                    ConsumableAmount = packageVo.ItemInventoryAmount,
                    ItemViewStateEnum = ConsumableItemViewStateEnum.Equippable,
                    ItemCategory = packageVo.ItemPackageType,
                    IsEquipped = false
                };
            }
            return consumableItemVo;
        }

        /// <summary>
        /// An empty or null AllowedUnits list means no restriction, so the result is Both.
        /// Otherwise the result starts at None and each resolved unit's type string moves it along:
        /// for air, air, land it goes None→Air→Air→Both. Type strings other than "air" and "land"
        /// change nothing, so a list with only such units stays None.
        /// </summary>
        public static UnitType GetAllowedUnitType(IConsumableItemNodeVO consumableVo, IStaticDataService StaticDataService)
        {
            UnitType unitType = UnitType.None;
            if (consumableVo.AllowedUnits != null && consumableVo.AllowedUnits.Count > 0)
            {
                for (int i = 0; i < consumableVo.AllowedUnits.Count; i++)
                {
                    IUnitItemNodeVO unitVo = StaticDataService.GetUnit(consumableVo.AllowedUnits[i].XmlId);
                    if (unitVo != null)
                    {
                        // Once the value is Both, neither case changes it again, so Both is final
                        // for the rest of the loop.
                        switch (unitVo.Type)
                        {
                            case "air":
                                if (unitType == UnitType.None)
                                {
                                    unitType = UnitType.Air;
                                }
                                else if (unitType == UnitType.Land)
                                {
                                    unitType = UnitType.Both;
                                }
                                break;
                            case "land":
                                if (unitType == UnitType.None)
                                {
                                    unitType = UnitType.Land;
                                }
                                else if (unitType == UnitType.Air)
                                {
                                    unitType = UnitType.Both;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A unit id that static data cannot resolve is reported to external
                        // logging and skipped, and the loop continues with the next allowed unit.
                        ExtLogVO logVO = new ExtLogVO("7000", "7001", "Unable to Load Unit Model for Unit Id: " + consumableVo.AllowedUnits[i].XmlId);
                        GGLog.LogToSplunk(logVO);
                    }
                }
            }
            else
            {
                unitType = UnitType.Both;
            }
            return unitType;
        }

        /// <summary>
        /// Builds the buy dialog, where the picker steps in whole packages. For example, content
        /// size 5 and purchase limit 3 give an initial value of 5, a minimum of 5, a maximum of 15
        /// and steps of 5, with wrap-around enabled. A null entry gives null.
        /// </summary>
        public static ConsumableInfoDialogPropertiesVO CreateInfoDialogPropertiesFromShopItem(ItemShopVO itemVo)
        {
            ConsumableInfoDialogPropertiesVO dialogVo = null;

            if (itemVo != null)
            {
                ConsumableItemVO consumableVo = CreateConsumableVoFromShopItem(itemVo);
                // Replaces the Shop state set by CreateConsumableVoFromShopItem, which cannot
                // return null here because itemVo was checked.
                consumableVo.ItemViewStateEnum = ConsumableItemViewStateEnum.IconOnly;

                NumberPickerVO numberPickerVo = new NumberPickerVO
                {
                    InitialValue = itemVo.ItemPackageContentSize,
                    MinValue = itemVo.ItemPackageContentSize,
                    MaxValue = itemVo.ItemPackageContentSize * itemVo.PackagePurchaseLimit,
                    Interval = itemVo.ItemPackageContentSize,
                    ValueTextId = "consumables_inventory_ownedAmount",
                    ValueTextIdReplacement = "{AMOUNT}",
                    WrapAround = true,
                    ShowMinMaxValueText = false,
                    ShowSlider = false,
                    IntervalButtons = true
                };

                dialogVo = new ConsumableInfoDialogPropertiesVO
                {
                    ItemId = itemVo.ItemId,
                    DialogState = ConsumableInfoDialogStateEnum.BuyItem,
                    ItemVo = consumableVo,
                    NumberPickerVo = numberPickerVo
                };
            }
            return dialogVo;
        }

        /// <summary>
        /// Always returns a list, which is empty for null input. Any entry that is not a
        /// PlayerInventoryConsumableItemVO, including a null entry, is skipped by the type pattern.
        /// </summary>
        public static List<ConsumableItemVO> CreateConsumableVoListFromPlayerInventory(List<IPlayerInventoryItemVO> inventoryItems)
        {
            List<ConsumableItemVO> itemVosList = new List<ConsumableItemVO>();
            if (inventoryItems != null)
            {
                for (int i = 0; i < inventoryItems.Count; i++)
                {
                    if (inventoryItems[i] is PlayerInventoryConsumableItemVO itemVo)
                        itemVosList.Add(CreateConsumableVoFromPlayerConsumableItem(itemVo));
                }
            }
            return itemVosList;
        }
    }
}
