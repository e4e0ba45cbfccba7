/*
 * Construction states; NewBuilding, not None, is value 0 and so the default.
 */
namespace com.elroria.actionRTS.contexts.main.enums {
    public enum PlayerBaseConstructionState {
        NewBuilding,
        Upgrading,
        None
    }
}
