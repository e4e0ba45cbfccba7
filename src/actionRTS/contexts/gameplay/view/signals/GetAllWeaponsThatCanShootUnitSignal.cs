/*
 * Declares a signal whose dispatch carries one ServerEntityKey to its listeners.
 */
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class GetAllWeaponsThatCanShootUnitSignal : Signal<ServerEntityKey> {}
}
