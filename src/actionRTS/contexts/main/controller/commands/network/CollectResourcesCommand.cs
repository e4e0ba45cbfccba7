/*
 * Requests collection of the resources produced at one base slot and reports the outcome, together
 * with the player's current fuel and steel amounts and storage capacities. ValidateAction looks up
 * the slot named by the injected SlotID and caches it. HandleResponse reuses that cached slot. It
 * folds server-side failures into the status before building the confirmation, so listeners only
 * need to check one status value.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.controller.enums;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class CollectResourcesCommand : AServerActionCommand<RequestCollectResourcesNetwork, ResponseCollectResourcesNetwork>
    {
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public CollectResourcesConfirmSignal ConfirmSignal { get; set; }

        /// <summary>
        /// A plain int identifies the slot that is collected from; it is also the only field the
        /// request carries.
        /// </summary>
        [Inject]
        public int SlotID { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        /// <summary>
        /// This is set by ValidateAction and read again in HandleResponse, so the confirmation
        /// refers to the same slot object that passed validation.
        /// </summary>
        private IPlayerBaseSlotModel SlotModel { get; set; }


        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.CollectResources;
        }

        public override RequestCollectResourcesNetwork ServerRequestParams()
        {
            RequestCollectResourcesNetwork requestCollectResourcesNetwork = new RequestCollectResourcesNetwork
            {
                SlotId = SlotID
            };
            return requestCollectResourcesNetwork;
        }

        public override bool ValidateAction()
        {
            SlotModel = PlayerBaseService.GetSlotByID(SlotID);
            // An unknown slot id fails validation, so no request is built for it.
            if (SlotModel == null)
            {
                return false;
            }
            return true;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseCollectResourcesNetwork message)
        {
            // A transport status of OK is downgraded to NotValid when the message is missing or
            // its status code is not OK. Any other transport status is kept unchanged. For
            // example, OK with an error code becomes NotValid, while a non-OK transport status
            // passes through as it is.
            if (status == ServerActionCommandStatus.OK && (message == null || message.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK))
            {
                status = ServerActionCommandStatus.NotValid;
            }

            GGLog.Log("OnCollectResourcesConfirm: " + status + " SlotdId: " + SlotID, LogMessageType.ServerSync);

            // The fuel and steel totals and capacities are read from the own player when the
            // response is handled, so they reflect whatever state the player entity holds at that
            // moment.
            CollectResourceConfirmVO confirmVo = new CollectResourceConfirmVO
            {
                SlotModel = SlotModel,
                CommandStatus = status,
                PlayerFuelAmount = GameEntityService.GetOwnPlayer().GetFuel(),
                PlayerSteelAmount = GameEntityService.GetOwnPlayer().GetSteel(),
                BaseFuelStorageCapacity = GameEntityService.GetOwnPlayer().GetFuelStorageCapacity(),
                BaseSteelStorageCapacity = GameEntityService.GetOwnPlayer().GetSteelStorageCapicity()

            };

            // The confirmation is dispatched on every path, including failures, with the possibly
            // downgraded status.
            ConfirmSignal.Dispatch(confirmVo);
        }
    }
}
