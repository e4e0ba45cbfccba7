/*
 * Fetches the battle log details of one inbox message and stores them in the inbox service.
 * ValidateAction caches the message model and only allows a request for a known message that has
 * not yet been fetched. HandleResponse answers straight from that cached model when it is already
 * fetched. Otherwise it applies the server's BattleLogView and dispatches the refreshed message,
 * or null with an error status.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class GetBattleLogMessageInfoCommand : AServerActionCommand<RequestBattleLogReadNetwork, ResponseBattleLogReadNetwork>
    {
        [Inject]
        public GetBattleLogMessageInfoVO Params { get; set; }

        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public GetBattleLogMessageInfoConfirmSignal ConfirmSignal { get; set; }

        /// <summary>
        /// This is set by ValidateAction and checked again in HandleResponse to decide whether the
        /// server data is needed at all.
        /// </summary>
        private IInboxMessageModel messageModel;

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.BattleLogRead;
        }

        public override RequestBattleLogReadNetwork ServerRequestParams()
        {
            return new RequestBattleLogReadNetwork
            {
                MessageId = Params.MessageId
            };
        }

        public override bool ValidateAction()
        {
            messageModel = InboxService.GetMessage(Params.MessageId);
            // An unknown message or one whose details were already fetched fails validation, so no
            // request is built for it.
            if (messageModel == null || messageModel.IsFetched)
                return false;

            return true;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseBattleLogReadNetwork message)
        {
            var confirmVo = new GetBattleLogMessageInfoConfirmVO();
            // When the cached model is already fetched, the confirmation reports OK with that
            // model and ignores both status and message.
            if (messageModel != null && messageModel.IsFetched)
            {
                confirmVo.Message = messageModel;
                ConfirmSignal.Dispatch(ServerActionCommandStatus.OK, confirmVo);
            }
            else
            {
                if (status == ServerActionCommandStatus.OK)
                {
                    if (message != null)
                    {
                        if (message.StatusCode.Value == DataBaseEnum.EnResponseStatusCode.ResponseOK)
                        {
                            // The server's battle log view is written into the inbox, and the
                            // message is then re-read by the id the server returned, so listeners
                            // get the updated model.
                            InboxService.UpdateMessage(message.MessageId, message.BattleLogView);
                            confirmVo.Message = InboxService.GetMessage(message.MessageId);
                        }
                        else
                        {
                            // A server error code becomes NotValid for listeners, even though the
                            // transport succeeded.
                            status = ServerActionCommandStatus.NotValid;
                            GGLog.LogError("Get Battle Log Message Info Error: " + message.StatusCode.Value, LogMessageType.Network);
                        }
                    }
                    else
                    {
                        status = ServerActionCommandStatus.NotValid;
                        GGLog.LogError("Get Battle Log Message Info Error: Message returned by server is NULL", LogMessageType.Network);
                    }
                }
                else
                    GGLog.LogError("Get Battle Log Message Info Error: " + status, LogMessageType.Network);

                // On any failure the dispatched Message stays null, because it is only set on the
                // success path.
                ConfirmSignal.Dispatch(status, confirmVo);
            }
        }
    }
}
