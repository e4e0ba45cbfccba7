/*
 * A signal with no payload, named for closing the event icon panel.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
	public class CloseEventIconPanelSignal : Signal
	{
	}
}
