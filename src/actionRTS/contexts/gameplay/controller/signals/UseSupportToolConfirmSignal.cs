/*
 * StrangeIoC signal carrying a UseSupportToolConfirmVO with cost, status and the resulting logic
 * actions.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class UseSupportToolConfirmSignal : Signal<UseSupportToolConfirmVO>
	{
	}
}
