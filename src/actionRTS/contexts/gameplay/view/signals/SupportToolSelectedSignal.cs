/*
 * Declares a signal whose dispatch carries a single int to its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class SupportToolSelectedSignal : Signal<int> { }
}
