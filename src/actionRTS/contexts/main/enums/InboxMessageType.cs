/*
 * Inbox message kinds: none, or a PvE or PvP battle log.
 */
namespace com.elroria.actionRTS.contexts.main.enums {
    public enum InboxMessageType {
        None,
        PveBattleLog,
        PvpBattleLog,
    }
}
