/*
 * StrangeIoC signal carrying a DemoteMemberVo with the member id and rank.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class DemoteMemberSignal : Signal<DemoteMemberVo>
	{
	}
}
