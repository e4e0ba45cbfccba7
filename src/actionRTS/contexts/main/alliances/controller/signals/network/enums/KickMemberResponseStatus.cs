/*
 * Outcome codes for a kick member response, explicitly numbered 0 to 4.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.enums {
    public enum KickMemberResponseStatus {
        None = 0,
        Ok = 1,
        NoPermission = 2,
        InvalidMember = 3,
        Failed = 4
    }
}
