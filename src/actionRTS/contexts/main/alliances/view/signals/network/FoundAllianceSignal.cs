/*
 * StrangeIoC signal the join-or-found mediator dispatches with the FoundAllianceVo from its view.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class FoundAllianceSignal : Signal<FoundAllianceVo>
	{
	}
}
