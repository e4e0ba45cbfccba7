/*
 * Strange signal type carrying a ContextMenuOpenUpdateVO payload, the same as the open signal.
 */
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class ContextMenuUpdateSignal : Signal<ContextMenuOpenUpdateVO>
    {
    }
}
