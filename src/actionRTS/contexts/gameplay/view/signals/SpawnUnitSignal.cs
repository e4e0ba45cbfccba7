/*
 * Declares a signal whose dispatch carries a ServerEntityKey, a GridIndex and a bool, in that
 * order.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class SpawnUnitSignal : Signal<ServerEntityKey, GridIndex, bool>
    {
    }
}
