/*
 * StrangeIoC signal whose empty payload asks for recommended alliances; the reply arrives on a
 * separate confirm signal.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class GetRecommendedAlliancesSignal : Signal<GetRecommendedAlliancesVo>
	{
	}
}
