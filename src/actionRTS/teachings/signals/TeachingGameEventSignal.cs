/*
 * Signal that carries a TeachingGameEvent value to its listeners.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.signals
{
    public class TeachingGameEventSignal : Signal<TeachingGameEvent>
    {

    }
}
