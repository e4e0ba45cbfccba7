/*
 * Holds one inbox message model; the constructor leaves Message null until it is set.
 */
using com.elroria.actionRTS.contexts.main.model.inbox;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
	public class MailboxUpdatedEventVO
	{
		public IInboxMessageModel Message{ get; set; }

		public MailboxUpdatedEventVO ()
		{
		}
	}
}
