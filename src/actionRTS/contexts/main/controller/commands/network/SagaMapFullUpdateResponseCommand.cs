/*
 * Handles a saga map info response by copying the normal and hard earned stars of every node into
 * the saga map service.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests.Sagamap;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class SagaMapFullUpdateResponseCommand : AsyncServerCommand<ResponseSagaMapInfoNetwork>
    {
        [Inject]
        public ISagaMapService SagaMapService { get; set; }

        protected override void HandleSuccessfulResponse(ResponseSagaMapInfoNetwork message)
        {
            var list = message.SagaMap.Nodes;
            // Each node's star counts overwrite the service's values for that level id. Nodes must
            // be non-null here, and an empty list changes nothing.
            foreach (var node in list)
            {
                SagaMapService.UpdateEarnedStars(node.SagaMapLevelId, node.EarnedStarsNormal, node.EarnedStarsHard);   
            }
        }
    }

}
