/*
 * Opens one of two shop dialogs, chosen by the injected ShopType. The item shop is built
 * synchronously from the packages available at the player's level, grouped by category. The
 * hard-currency shop needs package data fetched asynchronously. For it, the command retains
 * itself, listens on GetPaymentPackageListConfirmSignal and finishes in
 * OnGetPaymentPackageConfirm, which opens either the shop or a warning dialog and then releases.
 * HardCurrencyShopService.IsOpeningShopDialog is shared state that blocks a second hard-currency
 * request while one is still in flight.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.utils;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.itemshop;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.Tracking.signals;
using Core.Payment;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class OpenShopDialogCommand : Command
	{
		#region Injection

		[Inject]
		public ShopTypeEnum ShopType { get; set; }
		
		[Inject]
		public Int32 ClickSourceId { get; set; }

		[Inject]
		public GetPaymentPackageListConfirmSignal GetPaymentPackageListConfirmSignal { get; set; }

		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public IHardCurrencyShopService HardCurrencyShopService { get; set; }
		
		[Inject]
		public TrackPaymentShopClickSignal TrackPaymentShopClickSignal { get; set; }

		[Inject]
		public IPrimeTimeService PrimeTimeService { get; set; }

		[Inject]
		public ISceneModel SceneModel { get; set; }
		
		[Inject]
		public IItemShopService ItemShopService { get; set; }
		
		[Inject]
		public IStaticDataService StaticDataService { get; set; }
		
		/// <summary>
		/// True only when the active scene is gameplay. Both shop dialogs receive it as
		/// IsOnlyCurrentShopAvailable; it is set at the start of Execute and read again in the
		/// asynchronous callback.
		/// </summary>
		private bool ShowOnlyCurrentShop { get; set; }
		
		#endregion

		public override void Execute()
		{
			ShowOnlyCurrentShop = SceneModel.ActiveScene == SceneEnum.Gameplay;

			// ShopType values other than the two handled cases open nothing.
			switch (ShopType)
			{
				case ShopTypeEnum.ItemShop:
					OpenItemShop();
					break;
				case ShopTypeEnum.HardCurrencyShop:
					
					// The request is skipped while an earlier one is still waiting for package
					// data, so repeated clicks neither start parallel fetches nor stack dialogs.
					if (!HardCurrencyShopService.IsOpeningShopDialog)
					{
						OpenHardCurrencyShop();
					}

					break;
			}
		}

		private void OpenItemShop()
		{
			var properties = new ShopDialogPropertiesVO
			{
				ShopType = ShopType,
				IsOnlyCurrentShopAvailable = ShowOnlyCurrentShop,
				ItemShopPackageListByCategory = new Dictionary<PackageType, List<ItemShopVO>>()
			};

			var packageList = ItemShopService.GetItemShopPackagesForCurrentPlayerLevel();

			for (var i = 0; i < packageList.Count; i++)
			{
				var itemShopVo = CreateItemShopVo(packageList[i]);

				// Each category list is created on first use, so only categories that have
				// packages become keys.
				if (!properties.ItemShopPackageListByCategory.ContainsKey(itemShopVo.ItemCategory))
				{
					properties.ItemShopPackageListByCategory.Add(itemShopVo.ItemCategory, new List<ItemShopVO>());
				}

				properties.ItemShopPackageListByCategory[itemShopVo.ItemCategory].Add(itemShopVo);
			}

			// Each category present is sorted with ItemShopVO's default comparison. Every list is
			// sorted on its own, so the enum order in which categories are visited does not change
			// the result.
			var values = Enum.GetValues(typeof(PackageType));
			for (var i = 0; i < values.Length; i++)
			{
				var packageType = (PackageType)values.GetValue(i);
				if (properties.ItemShopPackageListByCategory.ContainsKey(packageType))
				{
					properties.ItemShopPackageListByCategory[packageType].Sort();
				}
			}

			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier(ScreenIdentifier.Dialog.ShopDialog, "Default"), properties), DialogPriority.ForceForeground);
		}

		private ItemShopVO CreateItemShopVo(IItemShopPackageModel package)
		{
			// Defaults to an empty list so AllowedUnit is not null when the consumable item lookup
			// returns null.
			var allowedUnits = new List<IAllowedUnitItemNodeVO>();
			var item = StaticDataService.GetConsumableItem(package.PackageConsumableId);
			if (item != null)
				allowedUnits = item.AllowedUnits;

			return  new ItemShopVO
			{
				ItemId = package.ItemId,
				ItemTier = package.ItemTier,
				ItemUnitType = package.ItemUnitType,
				ItemCategory = package.ItemCategory,
				ItemPackageContentSize = package.ItemPackageContentSize,
				ItemPackageCostInHardCurrency = package.ItemPackageCostInHardCurrency,
				PackagePriority = package.PackagePriority,
				PackageConsumableId = package.PackageConsumableId,
				PackagePurchaseLimit = package.PackagePurchaseLimit,
				PackageConsumableName = package.PackageConsumableName,
				PackageMinPlayerLevel = package.PackageMinPlayerLevel,
				PackageConsumableLevelId = package.PackageConsumableLevelId,
				PackageConsumableBuffedPropertyXmlId = package.PackageConsumableBuffedPropertyXmlId,
				PackageConsumableBuffedPropertyValue = package.PackageConsumableBuffedPropertyValue,
				AllowedUnit = allowedUnits
			};
		}

		private void OpenHardCurrencyShop()
		{
			// Keeps the command alive after Execute returns, until Release in the callback,
			// because the package list arrives asynchronously.
			Retain();
			TrackPaymentShopClickSignal.Dispatch(ClickSourceId);
			HardCurrencyShopService.IsOpeningShopDialog = true;
			// The listener is added before the fetch starts, so a confirmation dispatched during
			// GetProductInfoAsync itself is not missed.
			GetPaymentPackageListConfirmSignal.AddListener(OnGetPaymentPackageConfirm);
			HardCurrencyShopService.GetProductInfoAsync();
		}

		private void OnGetPaymentPackageConfirm(IGamePaymentPackage[] packages, PaymentErrorVO errorVo)
		{
			OpenDialogVO vo = null;
			// A null or empty package array, whatever the error value, leads to the warning dialog
			// instead of an empty shop.
			if (packages != null && packages.Length > 0)
			{
				vo = new OpenDialogVO(
					new ScreenIdentifier(ScreenIdentifier.Dialog.ShopDialog, "Default"),
					new ShopDialogPropertiesVO
					{
						ShopType = ShopType,
						HardCurrencyPackages = packages,
						IsOnlyCurrentShopAvailable = ShowOnlyCurrentShop,
						PrimeTimeModel = PrimeTimeService.GetPrimeTimeInfo()
					});
			}
			else
			{
				vo = DialogUtil.GetWarningDialogOpenVo("paymentShop_info_shopUnavailable",
					"generic_button_okay", null);
			}

			OpenDialogSignal.Dispatch(vo, DialogPriority.ForceForeground);

			// The busy flag is only cleared here, so new hard-currency requests are ignored until
			// this callback runs. Removing the listener before Release keeps later confirmations
			// from reaching this finished command.
			HardCurrencyShopService.IsOpeningShopDialog = false;
			GetPaymentPackageListConfirmSignal.RemoveListener(OnGetPaymentPackageConfirm);
			Release();
		}
	}
}
