/*
 * Builds an in-memory list of item shop packages from static balancing data and returns it either
 * whole or filtered by the own player's level. Init walks every package sellable in the item shop
 * and resolves its first reward to a consumable level and a consumable. It adds one package model
 * for each package that passes every check, and logs each skipped package as an error. Init must
 * run before either getter, because the model list exists only after it.
 */
namespace com.elroria.actionRTS.contexts.main.controller.services
{
	using com.elroria.actionRTS.balancing.gen.vos;
	using com.elroria.actionRTS.contexts.main.model.itemshop;
	using com.elroria.actionRTS.contexts.main.utils;
	using com.elroria.externalLogging.vos;
	using ggLog;
	using UnityEngine;

	public class ItemShopService : IItemShopService
	{
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		/// <summary>
		/// Replaced on every Init call, so running Init again discards earlier packages instead of
		/// duplicating them.
		/// </summary>
		private ItemShopModel ItemShopModel;

		public void Init()
		{
			this.ItemShopModel = new ItemShopModel();

			var availablePackages = StaticDataService.GetAllPackagesSellableInItemShop();

			for (int i = 0; i < availablePackages.Count; i++)
			{
				var package = availablePackages[i];
				IConsumablelevelItemNodeVO consumableLevel = null;

				//Non-Null
				if (package.Rewards != null && package.Rewards.Count > 0 && package.Costs != null && package.Costs.Count > 0)
				{
					// Only the first reward defines the package; its XmlId is looked up as a
					// consumable level item, and any further rewards are ignored.
					consumableLevel = StaticDataService.GetConsumableLevelItem(package.Rewards[0].XmlId);
					// A consumable level without buffs is rejected because the model below reads
					// Buffs[0].
					if (consumableLevel != null && consumableLevel.Buffs != null && consumableLevel.Buffs.Count > 0)
					{
						IConsumableItemNodeVO consumable = StaticDataService.GetConsumableItem(consumableLevel.ConsumableId);
						if (consumable != null)
						{
							var consumableUnitType = ConsumableUtils.GetAllowedUnitType(consumable, StaticDataService);
							IPlayerlevelItemNodeVO requiredPlayerLevel = null;
							// A MinPlayerLevelId of 0 or less skips the lookup, and the raw id is
							// then stored as the minimum level.
							if (package.MinPlayerLevelId > 0)
							{
								requiredPlayerLevel = StaticDataService.GetPlayerLevelVoFromXmlId(package.MinPlayerLevelId);

								// On a failed lookup the package is still added, with the raw
								// MinPlayerLevelId as its minimum level.
								if (requiredPlayerLevel == null)
								{
									Log("Failed to load Player Level VO for player level id: " + package.MinPlayerLevelId, LogType.Error);
								}
							}

							// Enum.Parse matches package.Type case-insensitively and throws on an
							// unknown name, which ends Init for all remaining packages. Example:
							// MinPlayerLevelId 7 resolving to a VO with Level 3 gives
							// PackageMinPlayerLevel 3. The cost is -1 when no matching cost entry
							// exists.
							ItemShopPackageModel itemShopPackageModel = new ItemShopPackageModel
							{
								ItemId = package.Id,
								ItemTier = consumableLevel.Level,
								ItemUnitType = consumableUnitType,
								ItemCategory = (com.elroria.actionRTS.balancing.gen.enums.PackageType)System.Enum.Parse(typeof(com.elroria.actionRTS.balancing.gen.enums.PackageType), package.Type, true),
								ItemPackageContentSize = (int)package.Rewards[0].Value,
								ItemPackageCostInHardCurrency = this.GetItemPackageHardCurrencyCost(package),
								PackagePriority = package.Priority,
								PackageConsumableId = consumable.Id,
								PackageConsumableName = consumable.Name,
								PackageConsumableLevelId = consumableLevel.Id,
								PackagePurchaseLimit = package.MaxPackageCount,
								PackageMinPlayerLevel = requiredPlayerLevel != null ? requiredPlayerLevel.Level : package.MinPlayerLevelId,
								PackageConsumableBuffedPropertyXmlId = consumableLevel.Buffs[0].PropertyID,
								PackageConsumableBuffedPropertyValue = consumableLevel.Buffs[0].Value
							};
							ItemShopModel.ItemShopPackageList.Add(itemShopPackageModel);
						}
						else
						{
							Log("Unable to Load Consumable Item: " + consumableLevel.ConsumableId + " for Package: " + package.Id, LogType.Error);
						}
					}
					else
					{
						Log("Invalid Consumable Level Item: " + package.Rewards[0].XmlId + " for Package: " + package.Id + ", Either Item does not exist or there are no valid buffs.", LogType.Error);
					}
				}
				else
				{
					Log("Invalid Reward / Costs for Package: " + package.Id, LogType.Error);
				}
			}
		}

		/// <summary>
		/// Returns all ItemShop Packages for the current player.
		/// </summary>
		public IItemShopPackageModel[] GetAllItemShopPackages()
		{
			// Stays null when the list is empty, so callers get null rather than an empty array.
			IItemShopPackageModel[] itemShopPackage = null;

			if (ItemShopModel.ItemShopPackageList.Count > 0)
			{
				itemShopPackage = new IItemShopPackageModel[ItemShopModel.ItemShopPackageList.Count];
				// Copies references into a new array, so resizing or reordering the result leaves
				// the stored list untouched.
				ItemShopModel.ItemShopPackageList.CopyTo(itemShopPackage, 0);
			}
			return itemShopPackage;
		}

		/// <summary>
		/// Returns all ItemShop Packages which player is eligible for at their current player level.
		/// </summary>
		public System.Collections.Generic.List<IItemShopPackageModel> GetItemShopPackagesForCurrentPlayerLevel()
		{
			System.Collections.Generic.List<IItemShopPackageModel> m_itemShopPackageModelList = new System.Collections.Generic.List<IItemShopPackageModel>();

			if (ItemShopModel.ItemShopPackageList.Count > 0)
			{
				// Read once before the loop, and packages are kept in list order. For example,
				// level 5 keeps packages whose minimum is 5 or lower.
				var currPlayerLevel =GameEntityService.GetOwnPlayer().GetCurrentLevel();

				for (int i = 0; i < ItemShopModel.ItemShopPackageList.Count; i++)
				{
					var itemPackageModel = ItemShopModel.ItemShopPackageList[i];
					if (currPlayerLevel >= itemPackageModel.PackageMinPlayerLevel)
					{
						m_itemShopPackageModelList.Add(itemPackageModel);
					}
				}
			}
			// Unlike GetAllItemShopPackages, this returns an empty list instead of null when
			// nothing matches.
			return m_itemShopPackageModelList;
		}

		/// <summary>
		/// Gets the Package cost in Hard Currency from ItemPackageNode.
		/// </summary>
		private long GetItemPackageHardCurrencyCost(IPackageItemNodeVO package)
		{
			// -1 is returned when Costs is null or empty, or when no entry has the ResourceId
			// checked below.
			long itemPackageHardCurrencyCost = -1;

			if (package.Costs != null && package.Costs.Count > 0)
			{
				for (int i = 0; i < package.Costs.Count; i++)
				{
					// Takes the first cost entry with ResourceId 101000001 and ignores any later
					// matches.
					if (package.Costs[i].ResourceId == 101000001)
					{
						itemPackageHardCurrencyCost = package.Costs[i].Amount;
						break;
					}
				}
			}
			return itemPackageHardCurrencyCost;
		}

		/// <summary>
		/// Log helper method
		/// </summary>
		private void Log(string message, LogType logType)
		{
			// The class tag is prefixed before branching, so all three log paths carry it.
			message = "{ItemShopService} " + message;

			switch (logType)
			{
				case LogType.Error:
					GGLog.LogError(message, LogMessageType.Balancing);
					// Errors also go to the external Splunk log with these fixed codes; warnings
					// and other types reach only the balancing log.
					ExtLogVO extLogVO = new ExtLogVO("2000", "2001", message);
					GGLog.LogToSplunk(logType, extLogVO, null, LogMessageType.Splunk);
					break;

				case LogType.Warning:
					GGLog.LogWarning(message, LogMessageType.Balancing);
					break;

				default:
					GGLog.Log(message, LogMessageType.Balancing);
					break;
			}
		}
	}
}
