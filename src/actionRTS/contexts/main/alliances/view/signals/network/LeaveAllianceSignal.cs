/*
 * StrangeIoC signal for leaving the alliance; its LeaveAllianceVo payload has no fields.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class LeaveAllianceSignal : Signal<LeaveAllianceVo>
	{
	}
}
