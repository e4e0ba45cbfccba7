/*
 * StrangeIoC signal passing one current processes value object to its listeners.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GetCurrentProcessesConfirmSignal : Signal<CurrentProcessesVO>
	{}
}
