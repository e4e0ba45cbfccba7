/*
 * Payload for GetAllianceMembersConfirmSignal holding a list of AllianceMemberVO entries; the list
 * is null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos
{
    public class GetAllianceMembersConfirmVo
    {
        public List<AllianceMemberVO> AllianceMembers { get; set; }
    }
}
