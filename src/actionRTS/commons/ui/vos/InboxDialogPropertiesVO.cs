/*
 * Carries the received and sent message lists for the inbox dialog; both are null until assigned.
 */
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class InboxDialogPropertiesVO : IScreenPropertiesVO {
		public InboxDialogPropertiesVO() {
		}

		public List<IInboxMessageModel> InboxMessages {
			get;
			set;
		}
		
		public List<IInboxMessageModel> SentMessages {
			get;
			set;
		}
	}	
}
