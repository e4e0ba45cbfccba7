/*
 * Parameterless signal that NavigationCheckCommand dispatches when no step is pending.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.navigation.signals
{
    public class NavigationFinishedSignal : Signal
    {
    }
}
