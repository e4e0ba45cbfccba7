/*
 * StrangeIoC signal without payload; dispatching it only notifies the listeners bound to it.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetAllPlayerInventoryItemsSignal : Signal
	{}
}
