/*
 * Asks the server to delete a set of inbox messages and removes locally only the ids the server
 * confirms. The request forwards Params.MessageIds without any client-side check. HandleResponse
 * turns a missing response or a non-OK server code into NotValid. It then always dispatches a
 * confirmation whose id list holds only what was actually removed.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using strange.extensions.command.impl;
using AisDataBaseEnum = Gen.Com.Elroria.Rts.Commands.Data.DataBaseEnum;


namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class DeleteMessagesCommand : AServerActionCommand<RequestDeleteMessagesNetwork, ResponseDeleteMessagesNetwork>
    {
        [Inject]
        public DeleteMessagesVO Params { get; set; }

        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public DeleteMessagesConfirmSignal DeleteMessagesConfirmSignal { get; set; }

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.DeleteMessages;
        }

        public override RequestDeleteMessagesNetwork ServerRequestParams()
        {
            return new RequestDeleteMessagesNetwork
            {
                MessageIds = Params.MessageIds
            };
        }

        public override bool ValidateAction()
        {
            // No local precondition is checked; every call passes validation.
            return true;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseDeleteMessagesNetwork message)
        {
            // The list starts empty, so a failed call still dispatches a non-null, empty id list.
            DeleteMessagesConfirmVO confirmVo = new DeleteMessagesConfirmVO
            {
                MessageIds = new System.Collections.Generic.List<int>()
            };

            if (status == ServerActionCommandStatus.OK)
            {
                if (message != null)
                {
                    if (message.StatusCode.Value == AisDataBaseEnum.EnResponseStatusCode.ResponseOK)
                    {
                        // The loop walks the ids the server reports, not the requested ones. If
                        // [3, 7] is requested and the server returns [3], only message 3 is
                        // removed locally and confirmed.
                        for (int i = 0; i < message.MessageIds.Count; i++)
                        {
                            int item = message.MessageIds[i];
                            InboxService.RemoveMessage(item);
                        }

                        // The confirmed ids are copied into the VO's own list after the local
                        // removals are done.
                        confirmVo.MessageIds.AddRange(message.MessageIds);
                    }
                    else
                    {
                        // A server error code is reported to listeners as NotValid, even though
                        // the transport succeeded.
                        status = ServerActionCommandStatus.NotValid;
                        GGLog.LogError("Delete Messages Error: " + message.StatusCode.Value, LogMessageType.Network);
                    }
                }
                else
                {
                    // A null response is treated the same way as a server error code.
                    status = ServerActionCommandStatus.NotValid;
                    GGLog.LogError("Delete Messages Error: Message returned by server is NULL", LogMessageType.Network);
                }
            }
            else
                GGLog.LogError("Delete Messages Error: " + status, LogMessageType.Network);

            // Listeners get the final status together with the removed ids; on failure the list is
            // still empty.
            DeleteMessagesConfirmSignal.Dispatch(status, confirmVo);
        }
    }
}
