/*
 * Declares a StrangeIoC signal type whose listeners receive a single int.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.signals
{
    public class SetBaseBuildingConstructionTimeCheatSignal : Signal<int>
    {
    }
}
