using System;
using System.Collections.Generic;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.signals;

namespace com.elroria.gameEntity.systems
{
    /// <summary>
    /// The buffs on one entity. Stored buffs are the entity's own (from the server or the client);
    /// the others came down from parent entities. Each buff is applied to the buffable inventory
    /// item it targets. Once a second, buffs whose time is over are removed.
    /// </summary>
    public class BuffSystem : IDisposable
    {
        private GameEntityUpdateIntervalBuffsSignal updateSignal;
        private Inventory inventory;
        private AGameEntity entity;
        private readonly List<Buff> allBuffs = new List<Buff>();
        private readonly List<Buff> storedBuffs = new List<Buff>();

        public BuffSystem(GameEntityUpdateIntervalBuffsSignal updateSignal, Inventory inventory, AGameEntity entity)
        {
            this.updateSignal = updateSignal;
            this.inventory = inventory;
            this.entity = entity;
            if (updateSignal != null)
            {
                updateSignal.AddListener(OnSecondPassed);
            }
        }

        /// <summary>
        /// A buff cascaded from a parent that is already here (the same object) is not added
        /// twice, so cascading again is harmless.
        /// </summary>
        public void AddBuff(Buff buff, bool storeBuff)
        {
            if (!storeBuff && IndexOfSame(allBuffs, buff) >= 0)
            {
                return;
            }
            allBuffs.Add(buff);
            if (storeBuff)
            {
                storedBuffs.Add(buff);
            }
            BuffablePropertyItem item = inventory != null ? inventory.GetItem(buff.TargetItemId) as BuffablePropertyItem : null;
            if (item != null)
            {
                item.AddBuff(buff);
            }
        }

        /// <summary>
        /// Removes the buff (the same object, or else an equal one) from the effect on this entity,
        /// and also from the stored buffs when removeStoredBuff is set.
        /// </summary>
        public void RemoveBuff(Buff buff, bool removeStoredBuff)
        {
            if (removeStoredBuff)
            {
                RemoveFrom(storedBuffs, buff);
            }
            Buff removed = RemoveFrom(allBuffs, buff);
            BuffablePropertyItem item = inventory != null ? inventory.GetItem(buff.TargetItemId) as BuffablePropertyItem : null;
            if (item != null && removed != null)
            {
                item.RemoveBuff(removed);
            }
        }

        /// <summary>
        /// Every buff acting on this entity, its own and its parents'.
        /// </summary>
        public List<Buff> GetAllBuffs()
        {
            return allBuffs;
        }

        public List<Buff> GetStoredBuffs()
        {
            return storedBuffs;
        }

        /// <summary>
        /// The buffs acting on one property.
        /// </summary>
        public List<Buff> GetCascadingBuffsForPropertyId(int propertyId)
        {
            List<Buff> result = new List<Buff>();
            for (int i = 0; i < allBuffs.Count; i++)
            {
                if (allBuffs[i].TargetItemId == propertyId)
                {
                    result.Add(allBuffs[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes over the buffs of all parent entities, up to the root.
        /// </summary>
        public void LookupForBuffsInParentEntities()
        {
            if (entity == null)
            {
                return;
            }
            for (AGameEntity parent = entity.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.BuffSystem == null)
                {
                    continue;
                }
                List<Buff> parentBuffs = parent.BuffSystem.GetAllBuffs();
                for (int i = 0; i < parentBuffs.Count; i++)
                {
                    AddBuff(parentBuffs[i], false);
                }
            }
        }

        /// <summary>
        /// Forgets every buff; the inventory's items keep theirs until the inventory is reset.
        /// </summary>
        public void Reset()
        {
            allBuffs.Clear();
            storedBuffs.Clear();
        }

        public void Dispose()
        {
            if (updateSignal != null)
            {
                updateSignal.RemoveListener(OnSecondPassed);
                updateSignal = null;
            }
            Reset();
            inventory = null;
            entity = null;
        }

        private void OnSecondPassed()
        {
            double now = Buff.Now;
            for (int i = allBuffs.Count - 1; i >= 0; i--)
            {
                Buff buff = allBuffs[i];
                if (!buff.HasEnded(now))
                {
                    continue;
                }
                allBuffs.RemoveAt(i);
                int stored = IndexOfSame(storedBuffs, buff);
                if (stored >= 0)
                {
                    storedBuffs.RemoveAt(stored);
                }
                BuffablePropertyItem item = inventory != null ? inventory.GetItem(buff.TargetItemId) as BuffablePropertyItem : null;
                if (item != null)
                {
                    item.RemoveBuff(buff);
                }
            }
        }

        private static int IndexOfSame(List<Buff> list, Buff buff)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], buff))
                {
                    return i;
                }
            }
            return -1;
        }

        private static Buff RemoveFrom(List<Buff> list, Buff buff)
        {
            int index = IndexOfSame(list, buff);
            if (index < 0)
            {
                index = list.IndexOf(buff);
            }
            if (index < 0)
            {
                return null;
            }
            Buff removed = list[index];
            list.RemoveAt(index);
            return removed;
        }
    }
}
