/*
 * Parameterless StrangeIoC signal that carries no data about which action finished.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.navigation.signals
{
    public class NavigationActionFinishedSignal : Signal
    {
    }
}
