/*
 * Carries the missing hard currency amount and the callback used to buy hard currency from its
 * dialog.
 */
using com.elroria.actionRTS.ui.vos;

using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class MissingHCDialogPropertiesVO : IScreenPropertiesVO {
		public long MissingHardCurrency {
			get;
			set;
		}

		public UnityAction OnBuyHardCurrency;

		public MissingHCDialogPropertiesVO() {
		}
	}	
}
