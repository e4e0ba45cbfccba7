/*
 * Strange signal type carrying a FloatingNumberVO payload to its listeners.
 */
using com.elroria.actionRTS.commons.ui.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class ShowFloatingNumberSignal : Signal<FloatingNumberVO>
    {
    }
}
