/*
 * Outcome of a get-alliance-members request, with explicit values 0 to 2.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.enums {
    public enum GetAllianceMembersRequestStatus {
        None = 0,
        Ok = 1,
        Failed = 2,
    }
}
