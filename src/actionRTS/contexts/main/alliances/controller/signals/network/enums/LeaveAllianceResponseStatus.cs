/*
 * Outcome codes for leaving an alliance, explicitly numbered 0 to 2.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.enums {
    public enum LeaveAllianceResponseStatus {
        None = 0,
        Ok = 1,
		Failed = 2
    }
}
