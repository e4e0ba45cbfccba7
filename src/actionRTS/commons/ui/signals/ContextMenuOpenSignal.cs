/*
 * Strange signal type carrying a ContextMenuOpenUpdateVO payload to its listeners.
 */
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class ContextMenuOpenSignal : Signal<ContextMenuOpenUpdateVO>
    {
    }
}
