/*
 * Removes a member from the player's alliance by id, after a local permission check.
 * ValidateAction picks the permission flag that the target's rank requires, tests it against
 * AllianceService.GetPlayerPermissions and sets requestStatus when it refuses; only then does it
 * defer to the base validation. ServerRequestParams sends just the member id. MapServerError
 * translates the two kick-specific server codes before falling back to the base mapping.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using Gen.Com.Elroria.Rts.Attributes.Alliance;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.utils.helpers;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class KickMemberServerCommand: ConfirmActionSyncServerCommand<RequestKickMemberNetwork, ResponseKickMemberNetwork, KickMemberConfirmSignal, EmptyConfirmVo>
	{
		[Inject]
		public IAllianceService AllianceService {get;set;}

		[Inject]
		public KickMemberVo Params {get;set; }

        /// <summary>
        /// A server-side INVALID_RIGHT refusal maps to the same NoPermission status that the local
        /// check in ValidateAction produces, so callers see one status for both.
        /// </summary>
        protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
            switch (dataStatusCodeType)
            {
                case DataStatusCodeNetwork.DataStatusCodeType.INVALID_ALLIANCE_MEMBER:
					return CommandStatusEnum.InvalidMember;

                case DataStatusCodeNetwork.DataStatusCodeType.INVALID_RIGHT:
					return CommandStatusEnum.NoPermission;

                default:
					return base.MapServerError(dataStatusCodeType);
            }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.KickMember;
		}

        protected override RequestKickMemberNetwork ServerRequestParams()
        {
			return new RequestKickMemberNetwork
			{
				MemberId = Params.MemberId,
			};
		}

        /// <summary>
        /// Returns false with requestStatus set when the kick is refused locally. For example,
        /// kicking an OFFICER needs KickOfficer in the player's flags. If only KickMember is set,
        /// IsOptionSet fails and the result is NoPermission.
        /// </summary>
        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
			AllianceMemberPermission permissions = AllianceService.GetPlayerPermissions();

			AllianceMemberPermission requiredPermission;
            switch (Params.MemberRank)
            {
                case AllianceMemberAttributes.AllianceRankType.LEADER:
					requestStatus = CommandStatusEnum.NoPermission;
					return false; // Error: A player can never kick the leader.

                case AllianceMemberAttributes.AllianceRankType.OFFICER:
					requiredPermission = AllianceMemberPermission.KickOfficer;
                    break;

                case AllianceMemberAttributes.AllianceRankType.MEMBER:
					requiredPermission = AllianceMemberPermission.KickMember;
                    break;

                // A rank other than LEADER, OFFICER or MEMBER is reported as Failed rather than
                // NoPermission.
                default:
					requestStatus = CommandStatusEnum.Failed;
					return false; // Error: No such rank.
            }

            if (!EnumExtensions.IsOptionSet(permissions, requiredPermission))
            {
				requestStatus = CommandStatusEnum.NoPermission;
				return false;
            }

			// Reached only when the required flag is present; the base check can still reject the
			// kick.
			return base.ValidateAction(ref requestStatus);
        }
	}
}
