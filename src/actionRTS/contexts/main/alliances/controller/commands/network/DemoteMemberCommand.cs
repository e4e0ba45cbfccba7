/*
 * Demotes an alliance member one rank down by asking the alliance service for the rank below the
 * member's current one.
 */
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.utils.helpers;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class DemoteMemberCommand : ChangeMemberRankServerCommand
	{
		[Inject]
		public DemoteMemberVo Params { get; set; }

		protected override int MemberId { get { return Params.MemberId; } }
		protected override int MemberRank { get { return Params.MemberRank; } }

		protected override int GetNewRank(int currentRank)
		{
			return AllianceService.GetLowerRank(currentRank);
		}

		/// <summary>
		/// Only a member at rank 136000002 can be demoted here, and only with the
		/// DemoteOfficerToMember flag; any other rank returns false, which the base turns into
		/// NoPermission.
		/// </summary>
		protected override bool HasPermissionToChangeRank(AllianceMemberPermission permissions, int currentRank, int newRank)
		{
			AllianceMemberPermission neededRight;
			switch (currentRank)
			{
				case 136000002:
					neededRight = AllianceMemberPermission.DemoteOfficerToMember;
					break;
				default:
					return false;
			}
			return permissions.IsOptionSet(neededRight);
		}
	}
}
