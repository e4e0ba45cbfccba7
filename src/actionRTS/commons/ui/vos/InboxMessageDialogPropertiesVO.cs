/*
 * Carries the single message model that the inbox message dialog displays.
 */
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class InboxMessageDialogPropertiesVO : IScreenPropertiesVO {
		public IInboxMessageModel MessageModel;

		public InboxMessageDialogPropertiesVO() {
		}
	}	
}
