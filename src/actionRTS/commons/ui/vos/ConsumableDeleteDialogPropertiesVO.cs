/*
 * Carries the consumable item that the delete dialog refers to.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ConsumableDeleteDialogPropertiesVO : IScreenPropertiesVO {
		public ConsumableDeleteDialogPropertiesVO() {
		}

		public ConsumableItemVO ItemVo {
			get;
			set;
		}
	}	
}
