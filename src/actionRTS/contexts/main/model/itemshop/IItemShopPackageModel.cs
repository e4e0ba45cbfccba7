/*
 * Settable description of one shop package: the unit item it holds, with its tier, unit type and
 * category, content size, hard-currency cost, priority, purchase limit and minimum player level,
 * plus the consumable it carries and that consumable's buffed property and value.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.model.itemshop
{
	public interface IItemShopPackageModel
	{
		int ItemId { get; set; }
		int ItemTier { get; set; }
		UnitType ItemUnitType { get; set; }
		PackageType ItemCategory { get; set; }
		int ItemPackageContentSize { get; set; }
		long ItemPackageCostInHardCurrency { get; set; }
		int PackagePriority { get; set; }
		int PackagePurchaseLimit { get;  set; }
		int PackageConsumableId { get; set; }
		int PackageConsumableLevelId { get; set; }
		string PackageConsumableName { get; set; }
		int PackageMinPlayerLevel { get; set; }
		int PackageConsumableBuffedPropertyXmlId { get; set; }
		float PackageConsumableBuffedPropertyValue { get; set; }
	}
}
