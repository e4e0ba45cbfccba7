/*
 * Declares a signal carrying a ServerEntityKey and then a GridIndex to its listeners.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals
{
    public class MoveUnitSignal : Signal<ServerEntityKey, GridIndex> { }
}
