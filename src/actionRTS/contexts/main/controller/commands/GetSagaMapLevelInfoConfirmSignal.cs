/*
 * StrangeIoC signal that passes a single saga map level info value object to listeners.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetSagaMapLevelInfoConfirmSignal : Signal<SagaMapLevelInfoVO>
	{}
}
