using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// A consumable in the player's inventory, keyed by its consumable level id (ItemXmlId is the
    /// same id): name, tier, the unit types it fits and its first buff.
    /// </summary>
    public class PlayerInventoryConsumableItemVO : IPlayerInventoryItemVO
    {
        public int ItemConsumableId { get; set; }

        public string ItemConsumableName { get; set; }

        public int ItemConsumableTier { get; set; }

        public int ItemConsumableLevelId { get; set; }

        public int ItemXmlId
        {
            get { return ItemConsumableLevelId; }
            set { ItemConsumableLevelId = value; }
        }

        public int ItemInventoryAmount { get; set; }

        public PackageType ItemPackageType { get; set; }

        public UnitType ItemUnitType { get; set; }

        public int BuffXmlPropertyId { get; set; }

        public float BuffValue { get; set; }

        public List<IAllowedUnitItemNodeVO> AllowedUnit { get; set; }
    }
}
