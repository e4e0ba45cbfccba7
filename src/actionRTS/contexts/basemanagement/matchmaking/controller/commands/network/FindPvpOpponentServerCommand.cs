/*
 * Asks the server to look for a PvP opponent after first checking locally that the player can pay
 * the matchmaking restart costs. When that check fails, ValidateAction stores the validator's cost
 * list in a field and reports NotEnoughResources. HandleValidationError later copies the same list
 * into the confirm payload, so both must run on the same command instance in that order. On a
 * successful response, the server's estimated waiting time is scaled down by 1000 into the
 * payload.
 */
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network
{
    public class FindPvpOpponentServerCommand : ConfirmActionSyncServerCommand<RequestFindPvpOpponentNetwork, ResponseFindPvpOpponentNetwork, FindPvpOpponentConfirmSignal, FindPvpOpponentConfirmVo>
    {
        [Inject]
        public ICostValidatorService CostValidatorService { get; set; }

        /// <summary>
        /// Filled by ValidateAction through the validator's out parameter and read back by
        /// HandleValidationError.
        /// </summary>
        private List<CostInfoPropertiesVO> costs;
        FindPvpOpponentConfirmVo _confirmVo = new FindPvpOpponentConfirmVo();

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FindPvpOpponent;
        }

        protected override RequestFindPvpOpponentNetwork ServerRequestParams()
        {
            RequestFindPvpOpponentNetwork requestFindPvpOpponentNetwork = new RequestFindPvpOpponentNetwork();
            return requestFindPvpOpponentNetwork;
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            bool result = true;
            // C# requires an out parameter to be assigned, so costs holds the validator's list
            // even when the check fails.
            if (!CostValidatorService.CheckCostsForRestartMatchmaking(out costs))
            {
                requestStatus = CommandStatusEnum.NotEnoughResources;
                _confirmVo.Costs = costs;
                result = false;
            }
            return result;
        }

        protected override void OnSuccessfulResponse(ResponseFindPvpOpponentNetwork responseMessage, FindPvpOpponentConfirmVo confirmVo)
        {
            // E.g. an EstimatedWaitingTime of 2500 gives 2.5, and the float literal forces float
            // division so the fraction is kept.
            confirmVo.EstimatedWaitingDuration = responseMessage.EstimatedWaitingTime / 1000f;
        }

        protected override void HandleValidationError(CommandStatusEnum requestStatus, FindPvpOpponentConfirmVo confirmVo)
        {
            confirmVo.Costs = costs;
            base.HandleValidationError(requestStatus, confirmVo);
        }
    }
}
