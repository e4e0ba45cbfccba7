/*
 * Deletes mailbox messages by id. The request sends the ids from the injected parameters. On
 * success each id the server returns is removed from the inbox service, and the same ids are
 * copied into the confirm object. No local validation is overridden here.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
    using com.elroria.actionRTS.contexts.main.vos;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
    using Gen.Com.Elroria.Rts.Commands.Data;
    using Gen.Com.Elroria.Rts.Commands.Requests.Mailbox;
    using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;

    public class DeleteMessagesServerCommand : ConfirmActionSyncServerCommand<RequestDeleteMessagesNetwork, ResponseDeleteMessagesNetwork, DeleteMessagesConfirmSignal, DeleteMessagesConfirmVO>
    {
        #region injected objects
        [Inject]
        public DeleteMessagesVO Params { get; set; }

		[Inject]
		public IInboxService InboxService { get; set; }
		
		[Inject]
		public DeleteMessagesConfirmSignal DeleteMessagesConfirmSignal { get; set; }
        #endregion

        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.DeleteMessages;
        }

        protected override RequestDeleteMessagesNetwork ServerRequestParams()
        {
            return new RequestDeleteMessagesNetwork
			{
				MessageIds = Params.MessageIds
			};
        }

        protected override void OnSuccessfulResponse(ResponseDeleteMessagesNetwork message, DeleteMessagesConfirmVO confirmVo)
        {
            // Any list already on the confirm object is replaced, so it ends up holding only this
            // response's ids.
            confirmVo.MessageIds = new System.Collections.Generic.List<int>();
            // Iterates the server's id list rather than the requested one, so ids the server did
            // not return stay in the inbox; an empty list removes nothing.
            for (int i = 0; i < message.MessageIds.Count; i++)
            {
                int id = message.MessageIds[i];
                InboxService.RemoveMessage(id);
            }
            confirmVo.MessageIds.AddRange(message.MessageIds);
        }
        #endregion
    }
}
