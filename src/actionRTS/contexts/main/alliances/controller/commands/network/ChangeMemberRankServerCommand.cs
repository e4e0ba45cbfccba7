/*
 * Abstract base for rank-change requests to the server. Subclasses supply the target member, the
 * member's current rank, the rule that picks the next rank, and the permission test.
 * ValidateAction computes the new rank and stores it in a field that ServerRequestParams later
 * sends, so validation must run before the request is built. Server rejections for members outside
 * the alliance or missing rights become client statuses, and a successful response changes no
 * local state here.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.network.enums;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public abstract class ChangeMemberRankServerCommand : ConfirmActionSyncServerCommand<RequestChangeMemberRankNetwork, ResponseChangeMemberRankNetwork, ChangeMemberRankConfirmSignal, EmptyConfirmVo>
	{
		/// <summary>
		/// Written only in ValidateAction and read in ServerRequestParams; if validation did not
		/// run first, the request would carry a stale value or the default 0.
		/// </summary>
		private int newRank;

		[Inject]
		public IAllianceService AllianceService { get; set; }

		protected abstract int MemberId { get; }
		protected abstract int MemberRank { get; }

		protected abstract int GetNewRank(int currentRank);
		protected abstract bool HasPermissionToChangeRank(AllianceMemberPermission permissions, int currentRank, int newRank);

		protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
		{
			switch (dataStatusCodeType)
			{
				case DataStatusCodeNetwork.DataStatusCodeType.NOT_IN_SAME_ALLIANCE:
					return CommandStatusEnum.InvalidMember;
				case DataStatusCodeNetwork.DataStatusCodeType.INVALID_RIGHT:
					return CommandStatusEnum.NoPermission;
				default:
					return base.MapServerError(dataStatusCodeType);
			}
		}

		protected override void OnSuccessfulResponse(ResponseChangeMemberRankNetwork message, EmptyConfirmVo confirmVo)
		{
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.ChangeMemberRank;
		}

		protected override RequestChangeMemberRankNetwork ServerRequestParams()
		{
			return new RequestChangeMemberRankNetwork
			{
				MemberId = MemberId,
				TargetRankXmlId = newRank
			};
		}

		/// <summary>
		/// Validation failures are not passed to the base logger; every other status is.
		/// </summary>
		protected override void LogDebugMessage(LogType logType, ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
		{
			if (commandStatus != ServerCommandStatus.ValidationError)
			{
				base.LogDebugMessage(logType, commandStatus, dataStatus);
			}
		}

		/// <summary>
		/// Checks run in a fixed order: is a target rank available, is the current rank 136000001,
		/// does the player have the right, and finally the base validation.
		/// </summary>
		protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			newRank = GetNewRank(MemberRank);

			// A new rank of 0 means no rank is available in that direction.
			if (newRank == 0)
			{
				// The same 0 result gives two statuses: CanOnlyHaveOneGeneral when the current
				// rank is 136000001, and NoRankAvailable for any other rank.
				requestStatus = MemberRank == 136000001 ? CommandStatusEnum.CanOnlyHaveOneGeneral : CommandStatusEnum.NoRankAvailable;
				return false;
			}

			// A member whose rank is 136000001 is refused with NoPermission even when a different
			// rank exists.
			if(MemberRank == 136000001)
			{
				requestStatus = CommandStatusEnum.NoPermission;
				return false;
			}

			// Example: demoting a member at 136000002 whose lower rank is nonzero reaches this
			// point, and the player must then hold DemoteOfficerToMember to pass.
			AllianceMemberPermission permissions = AllianceService.GetPlayerPermissions();
			if (!HasPermissionToChangeRank(permissions, MemberRank, newRank))
			{
				requestStatus = CommandStatusEnum.NoPermission;
				return false;
			}

			return base.ValidateAction(ref requestStatus);
		}
	}
}
