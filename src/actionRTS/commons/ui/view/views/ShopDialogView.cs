/*
 * Shows a shop dialog with a gold tab and an item tab, each backed by a panel filled from a
 * ShopDialogPropertiesVO. Awake requests the icon configuration asynchronously from the asset
 * provider, and the panels receive it as it stands when a Show method runs, null if it has not
 * arrived yet. Init wires the back button and the tabs and shows the default tab. The Show methods
 * then pick the tab that matches the shop type, and tapping a tab switches to it and reports the
 * new tab through the stored callback.
 */
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.assetbundle.assetprovider;

using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class ShopDialogView : DialogScreenView
    {
        /// <summary>
        /// These ids are matched against each tab's TabId, so the scene's tab components must use
        /// exactly these strings; if none matches, no tab changes.
        /// </summary>
        public const string TAB_ID_GOLD = "ShopGoldTab";
        public const string TAB_ID_ITEM = "ShopItemTab";

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected HardCurrencyShopPanelView HardCurrencyShopTab;
		[SerializeField]
		protected ItemShopPanelView ItemShopPanelView;

		public List<TemporaryTabComponent> TabsList = new List<TemporaryTabComponent>(); 


        private IconsConfiguration iconsConfiguration;

        private TemporaryTabComponent CurrentTab;
        private UnityAction<TemporaryTabComponent> OnTabChangedCallback;

        protected override void Awake()
        {
            base.Awake();

            if (AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration",
                    (configuration) =>
                    {
                        this.iconsConfiguration = configuration;
                    });
            }

        }

		/// <summary>
		/// Listeners are only added here, so calling Init again makes the back button fire more
		/// than once; each tab keeps a single listener.
		/// </summary>
		public void Init (UnityAction onTapBackOrClose,UnityAction<TemporaryTabComponent> onTabChanged)
		{
		
			this.BackButton.onClick.AddListener (onTapBackOrClose);

			InitDialogTabs(onTabChanged);
		}


		public void ClearViews()
		{
            this.HardCurrencyShopTab.ClearItems();
			this.ItemShopPanelView.ClearItems();
		}

		public void ShowHardCurrencyShop (ShopDialogPropertiesVO shopDialogProperties, UnityAction<string> onBuyHardCurrencyPackage)
		{
            this.HardCurrencyShopTab.SetProperties(shopDialogProperties, onBuyHardCurrencyPackage, this.iconsConfiguration);

			ShowSelectedTab (shopDialogProperties);
		}

		public void ShowItemShop (ShopDialogPropertiesVO shopDialogProperties, UnityAction<ItemShopVO> onViewItemPackage)
		{
			this.ItemShopPanelView.SetProperties(shopDialogProperties, onViewItemPackage, this.iconsConfiguration);

			ShowSelectedTab (shopDialogProperties);
		}

		/// <summary>
		/// Any shop type other than ItemShop selects the gold tab, and the first tab with a
		/// matching id wins.
		/// </summary>
		private void ShowSelectedTab (ShopDialogPropertiesVO shopDialogProperties)
		{
			string tabId = TAB_ID_GOLD;
			if (shopDialogProperties.ShopType == ShopTypeEnum.ItemShop)
			{
				tabId = TAB_ID_ITEM;
			}

			for(int i = 0; i <  TabsList.Count; i++)
			{
				if (TabsList [i].TabId == tabId) {
					ShowTab (TabsList [i],shopDialogProperties.IsOnlyCurrentShopAvailable);
					break;
				}
			}
				
		}


		/// <summary>
		/// The change callback fires only for a switch caused by a tap, not for tabs shown by Init
		/// or the Show methods.
		/// </summary>
		private void OnTabTapped(TemporaryTabComponent tappedTab)
		{
			if (this.CurrentTab != tappedTab) 
			{
                ShowTab(tappedTab);
				if (OnTabChangedCallback != null) 
				{
					OnTabChangedCallback (this.CurrentTab);
				}
			}
		}

		/// <summary>
		/// Every tab is hidden before the chosen one is shown. With isOnlyCurrentTabEnabled the
		/// other tabs are also disabled and made non-interactive, and they stay locked until
		/// InitTab runs on them. Showing the tab that is already current returns at once, so no
		/// lock is applied in that case.
		/// </summary>
		private void ShowTab(TemporaryTabComponent tabToShow, bool isOnlyCurrentTabEnabled = false)
		{
			if (tabToShow == this.CurrentTab) 
			{
				return;
			}


			for(int i = 0; i <  TabsList.Count; i++)
			{
				TabsList [i].HideTab ();

				if (isOnlyCurrentTabEnabled && TabsList[i] != tabToShow) 
				{
					TabsList [i].Tab.enabled = false;
					TabsList [i].Tab.interactable = false;
				}

			}

			this.CurrentTab = tabToShow;
			this.CurrentTab.ShowTab();
		}

		/// <summary>
		/// If several tabs are flagged as default, the last one wins. The default is shown only
		/// when no tab is current, so a second Init keeps the open tab; with no default and no
		/// current tab, ShowTab(null) returns at once and every tab stays as it is.
		/// </summary>
		private void InitDialogTabs(UnityAction<TemporaryTabComponent> onTabChanged)
		{
			TemporaryTabComponent defaultTab = null;

			for(int i = 0; i <  TabsList.Count; i++)
			{
				TabsList [i].InitTab (OnTabTapped);
			
				if(TabsList [i].IsDefaultTab)
				{
					defaultTab = TabsList [i];
				}
			}

			OnTabChangedCallback = onTabChanged;

			if (this.CurrentTab == null) 
			{
				ShowTab(defaultTab);
			}
		}
    }
}
