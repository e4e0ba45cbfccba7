/*
 * StrangeIoC signal asking to open the alliance dialog, carrying which page to show first.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.ui
{
	using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;

	using strange.extensions.signal.impl;

	public class OpenAllianceDialogSignal : Signal<OpenAllianceDialogVO>
	{
	}
}
