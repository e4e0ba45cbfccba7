/*
 * Supplies the promotion-specific parts of ChangeMemberRankServerCommand: the member id and rank
 * from the injected PromoteMemberVo, the next higher rank from AllianceService.GetHigherRank, and
 * the permission rule for promotions.
 */
using Gen.Com.Elroria.Rts.Attributes.Alliance;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class PromoteMemberCommand: ChangeMemberRankServerCommand
	{
		[Inject]
		public PromoteMemberVo Params {get;set;}

        protected override int MemberId { get { return Params.MemberId; } }

        protected override int MemberRank{ get { return Params.MemberRank; } }

        protected override int GetNewRank(int currentRank)
        {
            return AllianceService.GetHigherRank(currentRank);
        }

        /// <summary>
        /// Checks only the current rank. An OFFICER needs PromoteOfficerToLeader, a MEMBER needs
        /// PromoteMemberToOfficer, and any other rank, such as LEADER, returns false. For example,
        /// promoting a MEMBER with flags holding only PromoteOfficerToLeader fails.
        /// </summary>
        protected override bool HasPermissionToChangeRank(AllianceMemberPermission permissions, int currentRank, int newRank)
        {
			AllianceMemberPermission requiredPermission;
            switch (currentRank)
            {
                case AllianceMemberAttributes.AllianceRankType.OFFICER:
					requiredPermission = AllianceMemberPermission.PromoteOfficerToLeader;
                    break;

                case AllianceMemberAttributes.AllianceRankType.MEMBER:
					requiredPermission = AllianceMemberPermission.PromoteMemberToOfficer;
                    break;

                default:
                    return false; // Error: A player can't promote this rank.
            }

            return EnumExtensions.IsOptionSet(permissions, requiredPermission);
        }
    }
}
