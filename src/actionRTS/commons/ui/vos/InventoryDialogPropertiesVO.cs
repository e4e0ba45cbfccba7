/*
 * Carries the consumable items listed in the inventory dialog; ItemList is null until assigned.
 */
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class InventoryDialogPropertiesVO : IScreenPropertiesVO {
		public InventoryDialogPropertiesVO() {
		}

		public List<ConsumableItemVO> ItemList {
			get;
			set;
		}
	}	
}
