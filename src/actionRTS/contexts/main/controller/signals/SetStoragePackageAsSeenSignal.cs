/*
 * StrangeIoC signal whose listeners receive a single int argument.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class SetStoragePackageAsSeenSignal : Signal<int>
    {
    }
}
