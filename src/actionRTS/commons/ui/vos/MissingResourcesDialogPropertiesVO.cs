/*
 * Carries how much fuel, steel and titanium are missing, plus a callback for buying with hard
 * currency. Each Is...Missing property is true only when its amount is above zero.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.ui.vos;

using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.vos	{	
	public class MissingResourcesDialogPropertiesVO : IScreenPropertiesVO {
		public long MissingFuelAmount {
			get;
			set;
		}

		public long MissingSteelAmount {
			get;
			set;
		}

		/// <summary>
		/// Starts at -1, so titanium counts as not missing until a positive amount is set.
		/// </summary>
		public long MissingTitaniumAmount = -1;

		public UnityAction<CommandStatusEnum> OnTapBuyForHardCurrency;

		public bool IsFuelMissing {
			get {
				return MissingFuelAmount > 0;
			}
		}

		public bool IsSteelMissing {
			get {
				return MissingSteelAmount > 0;
			}
		}

		public bool IsTitaniumMissing {
			get {
				return MissingTitaniumAmount > 0;
			}
		}

		public MissingResourcesDialogPropertiesVO() {
		}
	}	
}
