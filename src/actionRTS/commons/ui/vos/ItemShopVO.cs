/*
 * Describes one package in the item shop. It holds the item's id, tier, unit type and category;
 * the package's size, hard currency cost, priority, purchase limit and minimum player level; and
 * the consumable the package contains, with its buffed property. CompareTo orders entries by
 * PackagePriority.
 */
using System;
using System.Collections.Generic;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ItemShopVO : IComparable {

		public int ItemId {
			get;
			set;
		}

		public int ItemTier {
			get;
			set;
		}

		public UnitType ItemUnitType {
			get;
			set;
		}

		public PackageType ItemCategory {
			get;
			set;
		}

		public int ItemPackageContentSize {
			get;
			set;
		}

		public long ItemPackageCostInHardCurrency {
			get;
			set;
		}

		public int PackagePriority {
			get;
			set;
		}

		public int PackagePurchaseLimit {
			get;
			set;
		}

		public int PackageMinPlayerLevel {
			get;
			set;
		}

		public int PackageConsumableId {
			get;
			set;
		}

		public int PackageConsumableLevelId {
			get;
			set;
		}
		
		public string PackageConsumableName {
			get;
			set;
		}

		public int PackageConsumableBuffedPropertyXmlId {
			get;
			set;
		}

		public float PackageConsumableBuffedPropertyValue {
			get;
			set;
		}

		public List<IAllowedUnitItemNodeVO> AllowedUnit {
			get;
			set;
		}

		/// <summary>
		/// Returns -1, 0 or 1 by PackagePriority alone; priority 1 against 4 gives -1, so a sort
		/// puts lower values first. The argument must be an ItemShopVO, because otherwise vo is
		/// null and reading its priority throws.
		/// </summary>
		public int CompareTo(object isvo) {
			int result = 0;
			ItemShopVO vo = isvo as ItemShopVO;

			if (PackagePriority < vo.PackagePriority) {
				result = -1;
			} else if (PackagePriority > vo.PackagePriority) {
				result = 1;
			}

			return result;
		}
	}	
}
