/*
 * StrangeIoC signal whose dispatch hands one ServerEntityKey to its listeners; it adds nothing to
 * its generic base.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals
{
    public class OpenContextMenuNavigationEventSignal: Signal<ServerEntityKey>
    {
        public OpenContextMenuNavigationEventSignal() : base() {}
    }
}
