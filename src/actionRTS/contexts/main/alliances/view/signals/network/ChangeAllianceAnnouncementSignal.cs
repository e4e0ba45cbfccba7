/*
 * StrangeIoC signal carrying the new alliance announcement text as a string.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network
{
	using strange.extensions.signal.impl;

	public class ChangeAllianceAnnouncementSignal : Signal<string>
	{
	}
}
