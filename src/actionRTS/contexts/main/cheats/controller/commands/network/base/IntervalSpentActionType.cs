/*
 * Interval-spent cheat action: Add is 0 and Clear follows as 1.
 */
namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base {
    public enum IntervalSpentActionType {
        Add = 0,
        Clear
    }
}
