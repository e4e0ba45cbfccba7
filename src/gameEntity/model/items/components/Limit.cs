using System.Collections.Generic;

namespace com.elroria.gameEntity.model.items.components
{
    /// <summary>
    /// Caps the sum of the values of ItemIds at the value of the property MaxLimitPropertyId.
    /// </summary>
    public class Limit
    {
        public Limit(int itemId, int maxLimitPropertyId)
        {
            ItemIds = new List<int> { itemId };
            MaxLimitPropertyId = maxLimitPropertyId;
        }

        /// <summary>
        /// The list is kept, not copied, so every item sharing it is capped together.
        /// </summary>
        public Limit(List<int> itemIds, int maxLimitPropertyId)
        {
            ItemIds = itemIds;
            MaxLimitPropertyId = maxLimitPropertyId;
        }

        public List<int> ItemIds { get; private set; }
        public int MaxLimitPropertyId { get; private set; }

        /// <summary>
        /// The cap, or null when the inventory has no limit property (then nothing is capped).
        /// </summary>
        public double? GetMax(Inventory inventory)
        {
            if (!inventory.HasItem(MaxLimitPropertyId))
            {
                return null;
            }
            return inventory.GetValue(MaxLimitPropertyId);
        }

        /// <summary>
        /// The sum of the limited items, leaving out exceptId (-1 counts all).
        /// </summary>
        public double GetSum(Inventory inventory, int exceptId = -1)
        {
            double sum = 0;
            for (int i = 0; i < ItemIds.Count; i++)
            {
                int id = ItemIds[i];
                if (id != exceptId && inventory.HasItem(id))
                {
                    sum += inventory.GetValue(id);
                }
            }
            return sum;
        }
    }
}
