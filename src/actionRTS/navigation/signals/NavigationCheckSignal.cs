/*
 * Parameterless StrangeIoC signal with no payload for its listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.navigation.signals
{
    public class NavigationCheckSignal : Signal
    {
    }
}
