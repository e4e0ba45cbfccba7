/*
 * Handles an alliance chat event pushed by the server. It converts the message into a chat model
 * using the shared event-type mapping and stores it in the chat service. It then tells listeners
 * about the new message and about the new unseen-message count.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using Gen.Com.Elroria.Rts.Entities.Alliance;
using com.elroria.actionRTS.contexts.main.alliances.model.impl;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.alliances.model;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class ChatMessageReceivedResponseCommand : AsyncServerCommand<ResponseAllianceChatEventNetwork>
	{
		[Inject]
		public IAllianceChatService AllianceChatService { get; set; }
		[Inject]
		public ChatMessageAddedSignal ChatMessageAddedSignal { get; set; }
		[Inject]
		public UnreadMessagesCounterChangedSignal UnreadMessagesCounterChangedSignal { get; set; }

		/// <summary>
		/// Adds the message to the service before dispatching, so both dispatched values are read
		/// from service state that already includes it.
		/// </summary>
		protected override void HandleSuccessfulResponse(ResponseAllianceChatEventNetwork message)
		{
			DataAllianceChatMessageViewNetwork serverMessage = message.Message;

			var newMessage = new AllianceChatMessageModel(serverMessage.MessageId, serverMessage.Timestamp, serverMessage.PlayerId, serverMessage.PlayerName, serverMessage.XmlRankId, serverMessage.MessageText, AllianceUtility.ConvertServerMessageTypeToClientMessageType(serverMessage.Type.Value));
			AllianceChatService.AddNewMessage(newMessage);
			// Dispatches the service-built chat message, not the raw model.
			ChatMessageAddedSignal.Dispatch(AllianceChatService.CreateChatMessage(newMessage));
			// The unseen count is read fresh from the service after the add, not computed here.
			UnreadMessagesCounterChangedSignal.Dispatch(AllianceChatService.GetNumberOfUnseenMessages());
		}
	}
}
