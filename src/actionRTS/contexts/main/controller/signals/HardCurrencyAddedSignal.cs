/*
 * StrangeIoC signal whose listeners each receive one int on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class HardCurrencyAddedSignal : Signal<int> {}
}
