/*
 * Posts the injected text to the alliance chat. After the server accepts it, the message is added
 * to the local chat history and listeners are notified. The reply supplies the message id and
 * timestamp, while the author id, name and rank come from the own player and AllianceService at
 * reply time. AllianceChatService stores the model first, and only then is ChatMessageAddedSignal
 * dispatched with a view VO built from it.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class SendChatMessageServerCommand: ConfirmActionSyncServerCommand<RequestPostInAllianceChatNetwork, ResponsePostInAllianceChatNetwork, SendChatMessageConfirmSignal, EmptyConfirmVo>
	{
		[Inject]
		public string Message {get;set;}

		[Inject]
		public IAllianceChatService AllianceChatService {get;set;}

        [Inject]
        public IGameEntityService GameEntityService {get;set;}

        [Inject]
        public IAllianceService AllianceService {get;set;}

        [Inject]
        public ChatMessageAddedSignal ChatMessageAddedSignal {get;set;}

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
			return DataNetworkCommandNetwork.DataNetworkCommandType.PostInAllianceChat;
		}

        protected override RequestPostInAllianceChatNetwork ServerRequestParams()
        {
			return new RequestPostInAllianceChatNetwork
			{
				MessageText = Message
			};
		}

        /// <summary>
        /// Nothing is added locally before this point, so a failed post leaves the local chat
        /// history unchanged.
        /// </summary>
        protected override void OnSuccessfulResponse(ResponsePostInAllianceChatNetwork message, EmptyConfirmVo confirmVo)
        {
			// Create chat message model.
			PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();

			// That happens if the user changes account while this service is in progress.
			if (ownPlayer == null)
				return;

			// The rank is read when the reply arrives, not when the message was sent, so a rank
			// change in between shows up in the local entry.
			AllianceChatMessageModel chatMessageModel = new AllianceChatMessageModel(message.MessageId, message.Timestamp, ownPlayer.GameEntityToken.EntityId, ownPlayer.Name,
                                                                    AllianceService.GetPlayerRank(), Message, AllianceChatMessageType.UserMessage);

			// Sync to services
			AllianceChatService.AddNewMessage(chatMessageModel);
			// Because this dispatch comes after AddNewMessage, listeners that read
			// AllianceChatService already find the new message.
			ChatMessageAddedSignal.Dispatch(AllianceChatService.CreateChatMessage(chatMessageModel));
        }
	}
}
