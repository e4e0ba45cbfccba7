/*
 * StrangeIoC signal that passes one ServerEntityKey to every listener added to it when dispatched.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals
{
    public class CheckResourceSignal: Signal<ServerEntityKey>
    {
        public CheckResourceSignal() : base() {}
    }
}
