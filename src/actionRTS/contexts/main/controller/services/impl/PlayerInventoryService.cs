/*
 * Reads the local player's storage through GameEntityService and turns it into inventory view
 * objects. Each stored id becomes a consumable item when the balancing model holds a
 * consumable-level node for it, and a package item looked up in static data otherwise. Every query
 * and update method returns its default (-1, false, an empty list) or does nothing until Init has
 * run. Per-package "seen" flags live in the storage DAO: GetUnseenUnitXpItemIds reads them,
 * SetPackageSeen writes them, and PackageUsed clears one once the stored amount reaches zero.
 * Errors go to the balancing log and are also forwarded to the external log.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.externalLogging.vos;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using LogType = UnityEngine.LogType;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{

    public class PlayerInventoryService : IPlayerInventoryService
    {

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IPlayerStorageDAO StorageDAO { get; set; }

        /// <summary>
        /// Set once by Init and never reset here; every public method below checks it before
        /// touching the player or the DAO.
        /// </summary>
        private bool initialized = false;
        public PlayerInventoryService()
        {

        }

        public void Init()
        {
            // A second Init only logs an error and returns, so the state is unchanged.
            if (initialized)
            {
                GGLog.LogError("PlayerStorageService already initialized", LogMessageType.Balancing);
                return;
            }
            initialized = true;
        }

        public float GetItemAmountFromInventory(int itemXmlId)
        {
            // -1 is returned when the service is not initialized, the own player is null, or it
            // has no storage, which keeps those cases apart from a real amount of 0.
            var itemAmount = -1f;

            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    itemAmount = ownPlayer.PlayerStorage.GetInventoryAmountOfItem(itemXmlId);
                }
            }

            return itemAmount;
        }

        public bool IsItemInPlayerInventory(int itemXmlId)
        {
            var hasItem = false;

            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    hasItem = ownPlayer.PlayerStorage.HasItem(itemXmlId);
                }
            }

            return hasItem;
        }

        /// <summary>
        /// Always returns a new list, which is empty in the same cases as above. Entries can be
        /// null for ids that static data cannot resolve, because CreateInventoryItemList adds
        /// whatever the factory methods return.
        /// </summary>
        public List<IPlayerInventoryItemVO> GetItemsFromPlayerInventoryOfType(PackageType type)
        {
            List<IPlayerInventoryItemVO> inventoryItemList = new List<IPlayerInventoryItemVO>();

            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    inventoryItemList = CreateInventoryItemList(ownPlayer.PlayerStorage.GetInventoryItemsOfType(type));
                }
            }

            return inventoryItemList;
        }

        public List<IPlayerInventoryItemVO> GetAllItemsFromPlayerInventory()
        {
            List<IPlayerInventoryItemVO> inventoryItemList = new List<IPlayerInventoryItemVO>();

            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    inventoryItemList = CreateInventoryItemList(ownPlayer.PlayerStorage.GetAllInventoryItems());
                }
            }

            return inventoryItemList;
        }

        /// <summary>
        /// The list has one entry per dictionary key, null entries included. For example, {501:3,
        /// 77:1}, where 501 has a consumable-level node and 77 matches no package, gives
        /// [consumable item with amount 3, null].
        /// </summary>
        private List<IPlayerInventoryItemVO> CreateInventoryItemList(Dictionary<int, int> inventoryItemsDict)
        {
            List<IPlayerInventoryItemVO> itemList = new List<IPlayerInventoryItemVO>();

            if (inventoryItemsDict != null && inventoryItemsDict.Count > 0)
            {
                // The loop indexes this snapshot of the keys and reads each amount back from the
                // dictionary by key.
                var keys = new int[inventoryItemsDict.Count];
                inventoryItemsDict.Keys.CopyTo(keys, 0);

                for (int i = 0; i < keys.Length; i++)
                {
                    var item = (IPlayerInventoryItemVO)null;

                    var itemXmlId = keys[i];

                    if (IsItemAConsumable(itemXmlId))
                    {
                        item = CreatePlayerInventoryConsumableItem(itemXmlId, inventoryItemsDict[itemXmlId]);
                    }
                    else
                    {
                        item = CreatePlayerInventoryPackageItem(itemXmlId, inventoryItemsDict[itemXmlId]);
                    }

                    itemList.Add(item);
                }
            }
            else
            {
                // A null or empty dictionary is not an error: it only logs a warning and returns
                // an empty list.
                Log("Inventory Items Dict is Empty or Null!", LogType.Warning);
            }

            return itemList;
        }

        /// <summary>
        /// The only test is whether balancing has a consumable-level node under this id. Any id
        /// without one falls through to the package path, even if it is not a package either.
        /// </summary>
        private bool IsItemAConsumable(int consumableLevelId)
        {
            var result = BalancingModel.GetItemVO<IConsumablelevelItemNodeVO>(consumableLevelId);

            return (result != null);
        }

        private PlayerInventoryPackageItemVO CreatePlayerInventoryPackageItem(int itemXmlId, int itemInventoryAmount)
        {
            PlayerInventoryPackageItemVO item = null;

            var packageVo = StaticDataService.GetPackageById(itemXmlId);

            if (packageVo != null)
            {
                item = new PlayerInventoryPackageItemVO();
                item.ItemXmlId = itemXmlId;
                item.ItemInventoryAmount = itemInventoryAmount;
                // Enum.Parse ignores case here. A Type string that names no PackageType member
                // throws ArgumentException, and nothing in this method catches it.
                item.ItemPackageType = (PackageType)System.Enum.Parse(typeof(PackageType), packageVo.Type, true);
            }
            else
            {
                Log("Invalid Package Item in player inventory: " + itemXmlId + ", Package not found.", LogType.Error);
            }

            return item;
        }

        /// <summary>
        /// Needs two lookups: the level node by id, then the consumable node by the level's
        /// ConsumableId. If either is missing, the method logs an error and returns null.
        /// </summary>
        private PlayerInventoryConsumableItemVO CreatePlayerInventoryConsumableItem(int itemLevelId, int itemInventoryAmount)
        {
            PlayerInventoryConsumableItemVO item = null;

            var consumableLevelVo = StaticDataService.GetConsumableLevelItem(itemLevelId);

            if (consumableLevelVo != null)
            {
                var propXmlID = 0;
                var propValue = 0F;

                // Only the first buff is carried into the view object. With no buffs, both the
                // property id and the value stay 0.
                if (consumableLevelVo.Buffs != null && consumableLevelVo.Buffs.Count > 0)
                {
                    propXmlID = consumableLevelVo.Buffs[0].PropertyID;
                    propValue = consumableLevelVo.Buffs[0].Value;
                }

                var consumableVo = StaticDataService.GetConsumableItem(consumableLevelVo.ConsumableId);

                if (consumableVo != null)
                {
                    // The package type comes from the consumable's SlotType, parsed
                    // case-insensitively, so consumables are grouped by slot rather than by a
                    // package Type.
                    item = new PlayerInventoryConsumableItemVO
                    {
                        ItemConsumableId = consumableVo.Id,
                        ItemConsumableName = consumableVo.Name,
                        ItemConsumableTier = consumableLevelVo.Level,
                        ItemConsumableLevelId = consumableLevelVo.Id,
                        ItemInventoryAmount = itemInventoryAmount,
                        ItemPackageType = (PackageType)System.Enum.Parse(typeof(PackageType), consumableVo.SlotType, true),
                        ItemUnitType = ConsumableUtils.GetAllowedUnitType(consumableVo, StaticDataService),
                        BuffXmlPropertyId = propXmlID,
                        BuffValue = propValue,
                        AllowedUnit = consumableVo.AllowedUnits,
                    };
                }
                else
                {
                    Log("Unable to Load Consumable Item: " + consumableLevelVo.ConsumableId, LogType.Error);
                }
            }
            else
            {
                Log("Invalid Consumable Level Item in player inventory: " + itemLevelId + ", Consumable not found.", LogType.Error);
            }

            return item;
        }

        /// <summary>
        /// Each unseen UnitXp id is repeated once per unit of its amount. For example, id 9 with
        /// amount 3 and no seen flag gives [9, 9, 9]. Ids with amount 0 or less, or already marked
        /// seen, add nothing.
        /// </summary>
        public List<int> GetUnseenUnitXpItemIds()
        {
            var result = new List<int>();

            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    var packages = ownPlayer.PlayerStorage.GetInventoryItemsOfType(PackageType.UnitXp);

                    foreach (var package in packages)
                    {
                        var id = package.Key;
                        var amount = package.Value;

                        if (amount > 0 && !StorageDAO.GetPackageWasSeen(id))
                        {
                            for (var i = 0; i < amount; i++)
                            {
                                result.Add(id);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the flag straight to the DAO without checking that the package is in the
        /// inventory.
        /// </summary>
        public void SetPackageSeen(int packageId, bool seen)
        {
            if (initialized)
            {
                StorageDAO.SetPackageWasSeen(packageId, seen);
            }
        }

        /// <summary>
        /// The amount is read at call time, so the flag is cleared only if storage already reports
        /// exactly 0 for this id. Any positive remainder leaves the flag as it is.
        /// </summary>
        public void PackageUsed(int packageId)
        {
            if (initialized)
            {
                var ownPlayer = GameEntityService.GetOwnPlayer();

                if (ownPlayer != null && ownPlayer.PlayerStorage != null)
                {
                    var packageCount = ownPlayer.PlayerStorage.GetInventoryAmountOfItem(packageId);

                    if (packageCount == 0)     // all packages of this type were used, set package to un-seen state
                    {
                        StorageDAO.SetPackageWasSeen(packageId, false);
                    }
                }
            }
        }

        /// <summary>
        /// Prefixes the runtime class name in braces, for example "{PlayerInventoryService}
        /// Inventory Items Dict is Empty or Null!". Errors go to both the balancing log and the
        /// external log; warnings and every other type go only to the local log.
        /// </summary>
        private void Log(string message, LogType logType)
        {
            message = "{" + GetType().Name + "} " + message;

            switch (logType)
            {
                case LogType.Error:
                    GGLog.LogError(message, LogMessageType.Balancing);
                    // The error text is wrapped with fixed codes and passed to LogToSplunk under
                    // the Splunk message type.
                    ExtLogVO extLogVo = new ExtLogVO("2000", "2001", message);
                    GGLog.LogToSplunk(logType, extLogVo, null, LogMessageType.Splunk);
                    break;
                case LogType.Warning:
                    GGLog.LogWarning(message, LogMessageType.Balancing);
                    break;
                default:
                    GGLog.Log(message, LogMessageType.Balancing);
                    break;
            }
        }
    }
}
