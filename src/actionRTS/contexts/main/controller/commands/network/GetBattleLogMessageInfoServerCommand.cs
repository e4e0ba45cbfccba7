/*
 * Requests the full battle log of one inbox message and stores it back into the inbox.
 * ValidateAction looks the message up and caches it in messageModel; the request is valid only for
 * a message that exists and has not been fetched yet. On success, the inbox is updated with the
 * returned battle log view and the refreshed model goes into the confirm VO. On a validation
 * error, the cached model is still handed over if it was already fetched.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class GetBattleLogMessageInfoServerCommand : ConfirmActionSyncServerCommand<RequestBattleLogReadNetwork,
        ResponseBattleLogReadNetwork, GetBattleLogMessageInfoConfirmSignal, GetBattleLogMessageInfoConfirmVO>
    {
        /// <summary>
        /// Set by ValidateAction and read by HandleValidationError, so it is only meaningful after
        /// validation has run.
        /// </summary>
        private IInboxMessageModel messageModel;

        [Inject]
        public GetBattleLogMessageInfoVO Params { get; set; }

        [Inject]
        public IInboxService InboxService { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.BattleLogRead;
        }

        protected override RequestBattleLogReadNetwork ServerRequestParams()
        {
            return new RequestBattleLogReadNetwork
            {
                MessageId = Params.MessageId
            };
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            messageModel = InboxService.GetMessage(Params.MessageId);
            return messageModel != null && !messageModel.IsFetched;
        }

        protected override void OnSuccessfulResponse(ResponseBattleLogReadNetwork message, GetBattleLogMessageInfoConfirmVO confirmVo)
        {
            InboxService.UpdateMessage(message.MessageId, message.BattleLogView);
            // The model is read again after UpdateMessage instead of reusing messageModel, so the
            // VO reflects the updated entry.
            confirmVo.Message = InboxService.GetMessage(message.MessageId);
        }

        protected override void HandleValidationError(CommandStatusEnum requestStatus, GetBattleLogMessageInfoConfirmVO confirmVo)
        {
            if (messageModel != null && messageModel.IsFetched)
            {
                confirmVo.Message = messageModel;
            }
        }
    }
}
