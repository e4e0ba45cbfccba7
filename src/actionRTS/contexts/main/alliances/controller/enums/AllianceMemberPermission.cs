/*
 * Bit flags for alliance member rights, one bit each, so rights combine with bitwise OR; for
 * example UseChat | Leave is 128 + 256 = 384, and None (0) means no rights.
 */
using System;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.enums {
    [Flags]
    public enum AllianceMemberPermission {
        None = 0,
        PromoteOfficerToLeader = 1 << 0,
        PromoteMemberToOfficer = 1 << 1,
        DemoteOfficerToMember = 1 << 2,
        KickOfficer = 1 << 3,
        ChangeAnnouncement = 1 << 4,
        ChangePublicDescription = 1 << 5,
        KickMember = 1 << 6,
        UseChat = 1 << 7,
        Leave = 1 << 8,
    }
}
