/*
 * StrangeIoC signal carrying a JoinAllianceVO, sent once the player confirms joining an alliance.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

	using strange.extensions.signal.impl;

	public class JoinAllianceSignal : Signal<JoinAllianceVO>
	{
	}
}
