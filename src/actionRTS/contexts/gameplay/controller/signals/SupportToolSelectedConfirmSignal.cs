/*
 * StrangeIoC signal whose single argument is an int.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class SupportToolSelectedConfirmSignal : Signal<int>
	{}
}
