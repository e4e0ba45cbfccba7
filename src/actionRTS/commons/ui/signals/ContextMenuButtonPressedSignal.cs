/*
 * A signal that passes a ContextMenuButtonPressedVO to its listeners when dispatched.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
	public class ContextMenuButtonPressedSignal : Signal<ContextMenuButtonPressedVO>
	{
	}
}
