/*
 * Cheat command that supplies only its cheat name to the shared cheat command base and adds
 * nothing else.
 */
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.cheats {
    public class CheatAlliancePurgeCommand : CheatCommand {
        public CheatAlliancePurgeCommand() {
        }

        protected override string CheatName {
            get {
                return "deleteAllAlliances";
            }
        }
    }
}
