/*
 * Lists consumable items in a scroll view, grouped under one header per PackageType. Init wires
 * the back and shop buttons, keeps the item-tap handler and starts a one-time asynchronous load of
 * IconsConfiguration. SetProperties tears down the previous content and rebuilds it from the list.
 * Item taps come back through OnItemClicked, which looks the item up in the stored list and
 * forwards it. The list is kept so that an icon load finishing late can rebuild the same content.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.assetbundle.assetprovider;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class InventoryDialogView : DialogScreenView
	{
        #region "labels"

        #endregion

        #region "containers"

        #endregion

        #region "essential"
        [SerializeField] protected Button BackButton;
        [SerializeField] protected Button ShopButton;
        [SerializeField] protected ScrollRect ScrollView;

        [SerializeField] protected ItemCategoryView ItemCategoryTemplate;
        [SerializeField] protected ConsumableItemView ItemTemplate;

        [SerializeField] protected GameObject EmptyInventoryContainer;
        #endregion


        List<ConsumableItemVO> consumableList;
        /// <summary>
        /// Recreated on every rebuild; it maps each category to its header so that later items of
        /// that category join the same header.
        /// </summary>
        Dictionary<PackageType, ItemCategoryView> categoryDict;
        /// <summary>
        /// Null until the asset load completes, so items built before then receive null.
        /// </summary>
        IconsConfiguration iconsConfiguration;
        UnityAction<ConsumableItemVO> onItemClickAction;

        public InventoryDialogView()
		{
		}

        public void Init(UnityAction onBackButtonTapped, UnityAction onShopButtonTapped, UnityAction<ConsumableItemVO> onInventoryItemTapped)
        {
            this.BackButton.onClick.AddListener(onBackButtonTapped);
            this.ShopButton.onClick.AddListener(onShopButtonTapped);

            // Stored for OnItemClicked, which resolves the tapped item before calling it.
            this.onItemClickAction = onInventoryItemTapped;

            // Icons are loaded once; if the load finishes after SetProperties, the list is rebuilt
            // so the items already shown receive the configuration.
            if (this.iconsConfiguration == null && AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset<IconsConfiguration>(
                                                                    "IconsConfiguration",
                                                                    configuration => { this.iconsConfiguration = configuration; if (this.consumableList != null) this.SetProperties(this.consumableList); });
            }
        }

        public void SetProperties(List<ConsumableItemVO> consumableList)
        {
            this.consumableList = consumableList;
            this.ClearItems();
            // Headers are created in order of first appearance; e.g. categories A, B, A produce
            // headers A then B, with both A items under the first header.
            this.categoryDict = new Dictionary<PackageType, ItemCategoryView>();

            int numberOfItems = consumableList.Count;
            // An empty list shows the empty-inventory container and creates nothing else.
            this.EmptyInventoryContainer.SetActive(numberOfItems == 0);

            for (int i = 0; i < consumableList.Count; i++)
            {
                var vo = consumableList[i];

                ItemCategoryView categoryView;
                if (!this.categoryDict.TryGetValue(vo.ItemCategory, out categoryView))
                {
                    categoryView = Instantiate(this.ItemCategoryTemplate);
                    categoryView.InitForInventory(vo.ItemCategory);

                    categoryView.transform.SetParent(this.ScrollView.content, false);
                    categoryView.transform.localScale = Vector3.one;
                    categoryView.gameObject.SetActive(true);

                    this.categoryDict[vo.ItemCategory] = categoryView;
                }

                // Both the portrait and the button route to the same handler, which receives the
                // level id and package type.
                vo.OnPortraitClickCallback = OnItemClicked;
                vo.OnButtonClickCallback = OnItemClicked;

                ConsumableItemView itemView = Instantiate(this.ItemTemplate);
                itemView.Init(vo, this.iconsConfiguration);

                // Items are parented to their category header, so ClearItems removes them together
                // with that header.
                itemView.transform.SetParent(categoryView.transform, false);
                itemView.transform.localScale = Vector3.one;
                itemView.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Finds the first item with a matching level id and package type; an unknown id does
        /// nothing.
        /// </summary>
        private void OnItemClicked(int consumableLevelId, PackageType consumablePackageType)
        {
            ConsumableItemVO itemVo = this.consumableList.Find(vo => vo.ConsumableLevelId == consumableLevelId && vo.ItemCategory == consumablePackageType);

            if (itemVo != null)
            {
                this.onItemClickAction(itemVo);
            }
        }

        public void ClearItems()
        {
            Transform contentTransform = this.ScrollView.content.transform;

            // Iterates backwards because detaching a child shifts the indices of the children
            // after it.
            for (int i=contentTransform.childCount - 1; i >= 0; i--)
            {
                Transform child = contentTransform.GetChild(i);
                // Detached first because Destroy only takes effect at the end of the frame;
                // detaching empties the content immediately for the rebuild in SetProperties.
                child.SetParent(null);
                Destroy(child.gameObject);
            }
        }
	}
}
