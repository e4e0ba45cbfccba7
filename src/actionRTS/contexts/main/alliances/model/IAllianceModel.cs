/*
 * Alliance data contract: id, name, description, member limit, a settable member count, rank and
 * permission flags.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
namespace com.elroria.actionRTS.contexts.main.alliances.model {
    public interface IAllianceModel {
        string Description { get; }
        int Id { get; }
        int MaxNumberOfMembers { get; }
        int MemberCount { get; set; }
        string Name { get; }
        AllianceMemberPermission Permissions { get; }
        int Rank { get; }
    }
}
