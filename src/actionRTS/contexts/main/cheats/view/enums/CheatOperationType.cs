/*
 * Add, Sub or Set operation used by cheat views.
 */
namespace com.elroria.actionRTS.contexts.main.cheats.view.enums {
    public enum CheatOperationType {
        Add,
        Sub,
        Set
    }
}
