/*
 * StrangeIoC signal that hands its listeners a MailboxUpdatedEventVO on dispatch.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class MailboxUpdatedEventSignal : Signal<MailboxUpdatedEventVO>
	{
	}
}
