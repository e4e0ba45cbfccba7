/*
 * StrangeIoC signal carrying the id of the alliance whose public info the join confirmation
 * mediator requests.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class GetAlliancePublicInfoSignal : Signal<GetAlliancePublicInfoVo>
	{
	}
}
