using System;
using System.Collections.Generic;
using com.elroria.gameEntity.helpers;
using com.elroria.gameEntity.model.items.components;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// The values of one entity, keyed by balancing item id, kept in the order they were added.
    /// Limits cap groups of items at the value of a limit property.
    /// </summary>
    public class Inventory : IDisposable
    {
        private readonly BalancingModel balancingModel;
        private readonly Dictionary<int, InventoryItem> items = new Dictionary<int, InventoryItem>();
        private readonly List<int> itemIds = new List<int>();
        private readonly Dictionary<int, List<Limit>> limits = new Dictionary<int, List<Limit>>();

        public Inventory(BalancingModel balancingModel)
        {
            this.balancingModel = balancingModel;
        }

        /// <summary>
        /// Raised with the item id and its new value whenever a value is set.
        /// </summary>
        public event UpdatePropertyValueDelegate ValueChanged;

        /// <summary>
        /// An id that is already present keeps its first item; null is ignored.
        /// </summary>
        public void AddItem(InventoryItem item)
        {
            if (item == null || items.ContainsKey(item.Id))
            {
                return;
            }
            item.Inventory = this;
            items[item.Id] = item;
            itemIds.Add(item.Id);
        }

        public bool HasItem(int itemId)
        {
            return items.ContainsKey(itemId);
        }

        public InventoryItem GetItem(int itemId)
        {
            InventoryItem item;
            items.TryGetValue(itemId, out item);
            return item;
        }

        /// <summary>
        /// The live list of ids in adding order; do not change it.
        /// </summary>
        public List<int> GetAllItemIDs()
        {
            return itemIds;
        }

        /// <summary>
        /// The ids of this inventory that the id mask item maskId selects.
        /// </summary>
        public List<int> GetFilteredItemIDs(int maskId)
        {
            return IdMaskHelper.FilterItemsByMask(balancingModel.GetMask(maskId), itemIds);
        }

        /// <summary>
        /// 0 for an id the inventory does not hold.
        /// </summary>
        public double GetValue(int itemId)
        {
            InventoryItem item = GetItem(itemId);
            return item != null ? item.Value : 0;
        }

        /// <summary>
        /// Rounds toward zero, allowing for the tiny errors of buff arithmetic (114.99999999 is
        /// 115).
        /// </summary>
        public int GetIntValue(int itemId)
        {
            return (int)GetLongValue(itemId);
        }

        public long GetLongValue(int itemId)
        {
            double v = GetValue(itemId);
            return (long)(v + (v >= 0 ? 1e-7 : -1e-7));
        }

        /// <summary>
        /// Sets the base value. Without force, constant items are left alone and an increase is
        /// capped by the item's limits. A forced value (from the server) is taken as it is.
        /// </summary>
        public void SetValue(int itemId, double value, bool force = false)
        {
            InventoryItem item = GetItem(itemId);
            if (item == null)
            {
                GGLog.Log(LogType.Warning, "Inventory has no item " + itemId, LogMessageType.GameEntitySystem);
                return;
            }
            if (!force)
            {
                if (item.IsConstant)
                {
                    return;
                }
                value = ApplyLimits(item, value);
            }
            item.BaseValue = value;
            if (ValueChanged != null)
            {
                ValueChanged(itemId, item.Value);
            }
        }

        /// <summary>
        /// Adds delta to the base value, within the limits.
        /// </summary>
        public void AddValue(int itemId, double delta)
        {
            InventoryItem item = GetItem(itemId);
            if (item != null)
            {
                SetValue(itemId, item.BaseValue + delta);
            }
        }

        public void AddLimit(int itemId, Limit limit)
        {
            List<Limit> list;
            if (!limits.TryGetValue(itemId, out list))
            {
                list = new List<Limit>();
                limits[itemId] = list;
            }
            list.Add(limit);
        }

        /// <summary>
        /// True when one of the item's limits is reached.
        /// </summary>
        public bool IsMaxed(int itemId)
        {
            List<Limit> list;
            if (!limits.TryGetValue(itemId, out list))
            {
                return false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                double? max = list[i].GetMax(this);
                if (max.HasValue && list[i].GetSum(this) >= max.Value)
                {
                    return true;
                }
            }
            return false;
        }

        private double ApplyLimits(InventoryItem item, double value)
        {
            List<Limit> list;
            if (value <= item.BaseValue || !limits.TryGetValue(item.Id, out list))
            {
                return value;
            }
            for (int i = 0; i < list.Count; i++)
            {
                double? max = list[i].GetMax(this);
                if (!max.HasValue)
                {
                    continue;
                }
                double room = Math.Max(item.BaseValue, max.Value - list[i].GetSum(this, item.Id));
                value = Math.Min(value, room);
            }
            return value;
        }

        /// <summary>
        /// Every item back to its default value, without buffs.
        /// </summary>
        public void ResetToDefaultValues()
        {
            for (int i = 0; i < itemIds.Count; i++)
            {
                items[itemIds[i]].ResetToDefaultValue();
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < itemIds.Count; i++)
            {
                items[itemIds[i]].Dispose();
            }
            items.Clear();
            itemIds.Clear();
            limits.Clear();
            ValueChanged = null;
        }
    }
}
