/*
 * StrangeIoC signal that carries an UpdateBaseBuildingContextMenuVO, holding only a
 * ServerEntityKey, to its listeners; it has the same shape as the open-menu signal.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui
{
    public class UpdateBaseBuildingContextMenuSignal : Signal<UpdateBaseBuildingContextMenuVO>
    {
        public UpdateBaseBuildingContextMenuSignal() : base() { }
    }
}
