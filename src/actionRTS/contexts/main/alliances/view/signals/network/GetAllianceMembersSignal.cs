/*
 * Parameterless StrangeIoC signal requesting alliance members; no alliance id is passed.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using strange.extensions.signal.impl;

	public class GetAllianceMembersSignal : Signal
	{
	}
}
