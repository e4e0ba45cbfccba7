/*
 * StrangeIoC signal that passes a UnitEntity followed by an int to its listeners.
 */
using com.elroria.actionRTS.entities;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class UpdateLastSeenUnitLevelUpSignal : Signal<UnitEntity, int>
    {
    }
}
