/*
 * Builds a scrollable shop list from a dictionary of shop items grouped by package type, and
 * reports which item the player picked. SetProperties first empties the scroll content. It then
 * clones a category header for each package type and parents that category's item views under the
 * header. Each item view calls OnItemClicked from both its portrait and its button. OnItemClicked
 * looks the clicked item up again in the stored dictionary before handing it to the caller's
 * action, so clicks always resolve against the dictionary from the latest SetProperties call.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;
using PackageType = com.elroria.actionRTS.balancing.gen.enums.PackageType;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class ItemShopPanelView : PanelScreenView
    {
        [SerializeField]
        protected ScrollRect ScrollView;

        [SerializeField]
        protected ItemCategoryView ItemCategoryTemplate;

        [SerializeField]
        protected ConsumableItemView ShopItemTemplate;

        private UnityEngine.Events.UnityAction<ItemShopVO> onItemClickAction;
        private System.Collections.Generic.Dictionary<PackageType, System.Collections.Generic.List<ItemShopVO>> itemShopPackageListByCategory;

        public void SetProperties(ShopDialogPropertiesVO propertiesVo, UnityEngine.Events.UnityAction<ItemShopVO> onItemClickAction, IconsConfiguration iconsConfiguration)
        {
            this.onItemClickAction = onItemClickAction;

            // Removes the views from any earlier call, so repeated calls replace the list instead
            // of appending to it.
            ClearItems();

            // Kept for OnItemClicked, which resolves clicks against this same dictionary.
            itemShopPackageListByCategory = propertiesVo.ItemShopPackageListByCategory;

            // !!Important!! if you feel like optimizing dont forget to change the itemShopPackageListByCategory code below

            PackageType[] keys = new PackageType[itemShopPackageListByCategory.Count];
            // Categories appear on screen in the order the dictionary enumerates its keys.
            itemShopPackageListByCategory.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                PackageType category = keys[i];

                // Add a category
                ItemCategoryView item = Instantiate(ItemCategoryTemplate);
                item.InitForShop(category);
                item.transform.SetParent(ScrollView.content, false);
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);

                // Add all of its shop items
                System.Collections.Generic.List<ItemShopVO> itemShopVos = itemShopPackageListByCategory[category];

                for (int j = 0; j < itemShopVos.Count; j++)
                {
                    ConsumableItemVO itemVo = ConsumableUtils.CreateConsumableVoFromShopItem(itemShopVos[j]);

                    // Both click targets go through OnItemClicked, which receives a level id and a
                    // package type rather than the shop entry itself.
                    itemVo.OnPortraitClickCallback = OnItemClicked;
                    itemVo.OnButtonClickCallback = OnItemClicked;

                    ConsumableItemView itemView = Instantiate(ShopItemTemplate);
                    itemView.Init(itemVo, iconsConfiguration);
                    // Item views are parented under their category header, not directly under the
                    // scroll content.
                    itemView.transform.SetParent(item.transform, false);
                    itemView.transform.localScale = Vector3.one;
                    itemView.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Finds the first entry in the package type's list whose PackageConsumableLevelId equals
        /// the given id. If no entry matches, the caller's action is not invoked. The dictionary
        /// indexer throws if the package type is not a key.
        /// </summary>
        private void OnItemClicked(int consumableLevelId, PackageType consumablePackageType)
        {
            ItemShopVO itemShopVo = null;

            System.Collections.Generic.List<ItemShopVO> itemShopVosList = itemShopPackageListByCategory[consumablePackageType];

            if (itemShopVosList != null)
            {
                for (int i = 0; i < itemShopVosList.Count; i++)
                {
                    if (itemShopVosList[i].PackageConsumableLevelId == consumableLevelId)
                    {
                        itemShopVo = itemShopVosList[i];
                        break;
                    }
                }
            }

            if (itemShopVo != null)
            {
                onItemClickAction(itemShopVo);
            }
        }

        public void ClearItems()
        {
            Transform content = ScrollView.content.transform;
            // Iterates backward because each SetParent(null) removes a child from content and
            // shifts the indices of later children.
            for (int i = content.childCount - 1; i >= 0; i--)
            {
                Transform child = content.GetChild(i);
                child.SetParent(null);
                // Detaching first matters because Destroy only takes effect at the end of the
                // frame. Without it, the child would still count toward childCount and layout
                // until then.
                Destroy(child.gameObject);
            };
        }
    }
}
