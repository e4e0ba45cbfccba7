/*
 * StrangeIoC signal carrying the member id and rank for a kick request.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class KickMemberSignal : Signal<KickMemberVo>
	{
	}
}
