using System;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.model.items
{
    /// <summary>
    /// One entry of an inventory. BaseValue is what was set; Value is what the entry is worth,
    /// which subclasses may compute (buffs, formulas). Property nodes start at their default value,
    /// other nodes at 0.
    /// </summary>
    public class InventoryItem
    {
        public InventoryItem(IItemNodeVO itemNodeVO)
        {
            if (itemNodeVO == null)
            {
                throw new ArgumentNullException("itemNodeVO", "The item is not in the balancing data");
            }
            ItemNodeVO = itemNodeVO;
            Id = itemNodeVO.Id;
            Name = itemNodeVO.Name;
            IPropertyItemNodeVO property = itemNodeVO as IPropertyItemNodeVO;
            DefaultValue = property != null ? property.DefaultValue : 0;
            BaseValue = DefaultValue;
        }

        public IItemNodeVO ItemNodeVO { get; private set; }
        public int Id { get; private set; }
        public string Name { get; private set; }
        public double DefaultValue { get; private set; }
        public double BaseValue { get; set; }

        /// <summary>
        /// The inventory holding this item; set by Inventory.AddItem.
        /// </summary>
        public Inventory Inventory { get; internal set; }

        public virtual double Value
        {
            get { return BaseValue; }
        }

        /// <summary>
        /// Constant items keep their value unless a forced set comes from the server.
        /// </summary>
        public virtual bool IsConstant
        {
            get { return false; }
        }

        public virtual void ResetToDefaultValue()
        {
            BaseValue = DefaultValue;
        }

        public virtual void Dispose()
        {
            Inventory = null;
        }

        public override string ToString()
        {
            return "Item " + Id + " (" + Name + "): " + Value;
        }
    }
}
