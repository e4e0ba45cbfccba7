/*
 * Describes one shop package: its item, tier, unit type and category, content size, hard-currency
 * price, priority, purchase limit and minimum player level. A further group of fields, marked by
 * the consumable comment, holds the consumable id, level, name and the buffed property id and
 * value.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.model.itemshop
{
    public class ItemShopPackageModel : IItemShopPackageModel
    {
        public ItemShopPackageModel()
        {
        }

        public int ItemId { get; set; }

        public int ItemTier { get; set; }

        public UnitType ItemUnitType { get; set; }

        public PackageType ItemCategory { get; set; }

        public int ItemPackageContentSize { get; set; }

        /// <summary>
        /// The price is a long, unlike the int fields around it.
        /// </summary>
        public long ItemPackageCostInHardCurrency { get; set; }

        public int PackagePriority { get; set; }

        public int PackagePurchaseLimit { get; set; }

        public int PackageMinPlayerLevel { get; set; }

        //Consumable Package
        public int PackageConsumableId { get; set; }

        public int PackageConsumableLevelId { get; set; }

        public string PackageConsumableName { get; set; }

        public int PackageConsumableBuffedPropertyXmlId { get; set; }

        public float PackageConsumableBuffedPropertyValue { get; set; }
    }
}
