/*
 * Reacts to alliance events pushed by the server and adjusts the local state in AllianceService. A
 * KICK clears the alliance data and dispatches LeaveAllianceConfirmSignal with Success, so
 * listeners handle it like a confirmed leave. PROMOTE and DEMOTE move the player's rank one step.
 * JOIN and LEAVE change the cached member count by one. Any other event type passes through the
 * switch with no effect.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Attributes.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
    public class PlayerAllianceStatusResponseCommand: AsyncServerCommand<ResponseAllianceMemberEventNetwork>
	{
		[Inject]
		public IAllianceService AllianceService {get;set;}

		[Inject]
		public LeaveAllianceConfirmSignal LeaveAllianceConfirmSignal { get; set; }

        protected override void HandleSuccessfulResponse(ResponseAllianceMemberEventNetwork message)
        {
            switch (message.EventType.Value)
			{
				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.KICK:
					AllianceService.RemoveAllianceData();
					LeaveAllianceConfirmSignal.Dispatch(new EmptyConfirmVo(), CommandStatusEnum.Success);
					break;

				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.PROMOTE:
					int higherRankId = AllianceService.GetHigherRank(AllianceService.GetPlayerRank());
                    // A result of 0 means there is no rank to move to, so the current rank is
                    // kept. The demote branch below uses the same rule.
                    if (higherRankId != 0)
						AllianceService.SetPlayerRank(higherRankId);
					break;

				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.DEMOTE:
					int lowerRankId = AllianceService.GetLowerRank(AllianceService.GetPlayerRank());
                    if (lowerRankId != 0)
						AllianceService.SetPlayerRank(lowerRankId);
					break;

				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.JOIN:
					AllianceService.AllianceMemberCount++;
					break;

				case DataAllianceEventTypeNetwork.DataAllianceEventTypeType.LEAVE:
					AllianceService.AllianceMemberCount--;
					break;
			}
        }
    }
}
