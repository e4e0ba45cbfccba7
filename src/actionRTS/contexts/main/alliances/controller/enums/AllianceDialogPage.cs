/*
 * Pages of the alliance dialog; None is the default value 0.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.controller.enums {
    public enum AllianceDialogPage {
        None,
        MemberList,
        Chat,
        Management
    }
}
