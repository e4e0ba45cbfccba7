/*
 * Labels a category header and its help popover with localization keys built from a fixed prefix
 * plus the PackageType member name. The shop and the inventory use separate key sets.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class ItemCategoryView : MonoBehaviour
    {
        private const string ShopNamePrefix = "shop_dialog_items_category_";
        private const string ShopPopOverPrefix = "popover_itemShop_category_";
        private const string InventoryNamePrefix = "inventory_dialog_category_";
        private const string InventoryPopOverPrefix = "popover_inventory_category_";

        #region "labels"
        [SerializeField] protected TextLocalizer CategoryName;
		#endregion
        #region "containers"

        #endregion

        #region "essential"

        [SerializeField] protected PopoverTriggerView HelpPopover;

        #endregion

        public void InitForShop(PackageType categoryName)
        {
            // String concatenation with an enum uses the member's name, so each key is the prefix
            // followed by that name.
            this.CategoryName.Text = ShopNamePrefix + categoryName;
            this.HelpPopover.SetText(ShopPopOverPrefix + categoryName);
        }

        public void InitForInventory(PackageType categoryName)
        {
            this.CategoryName.Text = InventoryNamePrefix + categoryName;
            this.HelpPopover.SetText(InventoryPopOverPrefix + categoryName);
        }
    }
}
