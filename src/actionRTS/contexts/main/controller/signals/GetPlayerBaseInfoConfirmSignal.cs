/*
 * StrangeIoC signal passing an IPlayerBaseModel instance to each bound listener.
 */
using com.elroria.actionRTS.contexts.main.model.playerBase;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GetPlayerBaseInfoConfirmSignal : Signal<IPlayerBaseModel>
	{}
}
