/*
 * StrangeIoC signal carrying an alliance name to search for; the join-or-found mediator sends only
 * non-empty names.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using strange.extensions.signal.impl;

	public class GetSearchAllianceByNameSignal : Signal<string>
	{
	}
}
