/*
 * Carries what the consumable info dialog shows: the item, the dialog state, the number picker
 * settings and an item id.
 */
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ConsumableInfoDialogPropertiesVO : IScreenPropertiesVO {
		public ConsumableInfoDialogPropertiesVO() {
		}

		public ConsumableItemVO ItemVo {
			get;
			set;
		}

		public ConsumableInfoDialogStateEnum DialogState {
			get;
			set;
		}

		public NumberPickerVO NumberPickerVo {
			get;
			set;
		}

		public int ItemId {
			get;
			set;
		}
	}	
}
