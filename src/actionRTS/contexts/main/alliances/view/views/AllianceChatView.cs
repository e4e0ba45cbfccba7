/*
 * Wraps the alliance chat panel: it shows the alliance name and re-raises each text that ChatInput
 * sends as SendChatMessage. The subscription is made in Awake and removed in OnDestroy, and
 * ChatMessages is public so that other code can fill the message list.
 */
using System;
using com.elroria.actionRTS.contexts.main.alliances.vos;
using com.elroria.actionRTS.contexts.main.chats.view.views;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceChatView : MonoBehaviour
	{
		#region Events

		public event Action<string> SendChatMessage;

		#endregion



		[SerializeField]
		public ChatMessageListView ChatMessages;

		[SerializeField]
		protected Text AllianceName;

		[SerializeField]
		protected ChatInputView ChatInput;


		#region Interface

		public void Init(AllianceEntryVO allianceInfo)
		{
			if (AllianceName != null)
			{
				AllianceName.text = allianceInfo.Name;
			}
		}

		#endregion



		protected void Awake()
		{
			if (ChatInput != null)
			{
				ChatInput.Send += OnSendChatMessage;
			}
		}

		protected void OnDestroy()
		{
			if (ChatInput != null)
			{
				ChatInput.Send -= OnSendChatMessage;
			}
		}


		private void OnSendChatMessage(string message)
		{
			// The delegate is copied to a local first, so a handler unsubscribing between the null
			// check and the call cannot leave a null to invoke.
			var sendChatMessageEvent = SendChatMessage;
			if (sendChatMessageEvent != null)
			{
				sendChatMessageEvent(message);
			}
		}
	}
}
