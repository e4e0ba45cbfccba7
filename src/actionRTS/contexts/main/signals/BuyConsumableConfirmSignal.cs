/*
 * StrangeIoC signal carrying a command status enum followed by a long value.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class BuyConsumableConfirmSignal : Signal<CommandStatusEnum, long>
	{}
}
