/*
 * StrangeIoC signal that hands an OpenBaseBuildingContextMenuVO, which wraps only a
 * ServerEntityKey, to its listeners when dispatched.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    public class OpenBaseBuildingContextMenuSignal : Signal<OpenBaseBuildingContextMenuVO>
    {
        public OpenBaseBuildingContextMenuSignal() : base() { }
    }
}
