/*
 * Describes one consumable item for list views: its two click callbacks, ids, view state, name,
 * cost, category, amount, unit type, tier, buff and equipped flag. Clone makes a member-by-member
 * copy, and CompareTo orders items by ConsumableLevelId.
 */
using System;
using System.Collections.Generic;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.utils.enums;

using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ConsumableItemVO : IComparable {
		public UnityAction<int, PackageType> OnPortraitClickCallback {
			get;
			set;
		}

		public UnityAction<int, PackageType> OnButtonClickCallback {
			get;
			set;
		}

		public int ConsumableId {
			get;
			set;
		}

		public int ConsumableLevelId {
			get;
			set;
		}

		public ConsumableItemViewStateEnum ItemViewStateEnum {
			get;
			set;
		}

		public string ConsumableName {
			get;
			set;
		}

		public long HardCurrencyCost {
			get;
			set;
		}

		public PackageType ItemCategory {
			get;
			set;
		}

		public int ConsumableAmount {
			get;
			set;
		}

		public UnitType ItemUnitType {
			get;
			set;
		}

		public int ItemTier {
			get;
			set;
		}

		public int BuffXmlPropertyId {
			get;
			set;
		}

		public float BuffValue {
			get;
			set;
		}

		public bool IsEquipped {
			get;
			set;
		}

		public List<IAllowedUnitItemNodeVO> AllowedUnit {
			get;
			set;
		}

		/// <summary>
		/// The copy shares the AllowedUnit list and the callback delegates with the original, so a
		/// change made to that list through either object shows in both.
		/// </summary>
		public ConsumableItemVO Clone() {
			return new ConsumableItemVO() {
				OnPortraitClickCallback        = OnPortraitClickCallback,
				OnButtonClickCallback          = OnButtonClickCallback,
				ConsumableId                   = ConsumableId,
				ConsumableLevelId              = ConsumableLevelId,
				ItemViewStateEnum              = ItemViewStateEnum,
				ConsumableName                 = ConsumableName,
				HardCurrencyCost               = HardCurrencyCost,
				ItemCategory                   = ItemCategory,
				ConsumableAmount               = ConsumableAmount,
				ItemUnitType                   = ItemUnitType,
				ItemTier                       = ItemTier,
				BuffXmlPropertyId              = BuffXmlPropertyId,
				BuffValue                      = BuffValue,
				IsEquipped                     = IsEquipped,
				AllowedUnit                    = AllowedUnit
			};
		}

		/// <summary>
		/// Compares by ConsumableLevelId only and returns -1, 0 or 1; for example, 3 against 5
		/// gives -1, and equal level ids give 0 whatever the other members hold. The argument must
		/// be a ConsumableItemVO, because otherwise item is null and reading its id throws.
		/// </summary>
		public int CompareTo(object vo) {
			int result = 0;
			ConsumableItemVO item = vo as ConsumableItemVO;

			if (ConsumableLevelId < item.ConsumableLevelId) {
				result = -1;
			} else if (ConsumableLevelId > item.ConsumableLevelId) {
				result = 1;
			}

			return result;
		}
	}	
}
