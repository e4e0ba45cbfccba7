/*
 * Declares a signal carrying a GridIndex and then a ServerEntityKey, in that order.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class CreateTargetSignal : Signal<GridIndex, ServerEntityKey> {}
}
