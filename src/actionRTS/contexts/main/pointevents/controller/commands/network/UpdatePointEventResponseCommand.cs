/*
 * Handles a successful point-event update response from the server by passing its event id and new
 * point total to the injected point-event service, which overwrites the player points of the
 * matching stored event.
 */
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Pointevent;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands.network
{
    public class UpdatePointEventResponseCommand : AsyncServerCommand<ResponseUpdatePointEventNetwork>
    {
        [Inject]
        public IPointEventService PointEventService { get; set; }

        /// <summary>
        /// Ids that match no stored event are ignored by UpdatePoints, so a late response for an
        /// already removed event changes nothing.
        /// </summary>
        protected override void HandleSuccessfulResponse(ResponseUpdatePointEventNetwork message)
        {
            PointEventService.UpdatePoints(message.EventId, message.NewPoints);
        }
    }
}
