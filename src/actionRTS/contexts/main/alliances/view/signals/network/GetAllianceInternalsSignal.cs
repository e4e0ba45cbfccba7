/*
 * Parameterless StrangeIoC signal that requests alliance internals; it carries no data.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using strange.extensions.signal.impl;

	public class GetAllianceInternalsSignal : Signal
	{
	}
}
