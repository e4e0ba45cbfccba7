/*
 * Shows a small preview of the newest alliance chat messages, an unread-count badge, and a
 * clickable area that raises Clicked. Each message is drawn by a ChatMessageView taken from one of
 * two GameObjectPools: System messages use one pool and every other type uses the other. Each
 * shown entry keeps its message next to its view, so the view can later go back to the pool it
 * came from. SetMessages clears the preview and replays the tail of a list, while AddMessage
 * appends one message and evicts the oldest to stay within LastMessageCount. Awake hides the pool
 * templates and hooks the button, and OnDestroy unhooks it.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.chats.view.enums;
using com.elroria.actionRTS.contexts.main.chats.view.views;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.localization.view.views;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Math = System.Math;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceChatPreviewView : View
	{
		[SerializeField]
		protected Button Button;

		[SerializeField]
		protected GameObject ContentContainer;

		[SerializeField]
		protected GameObjectPool LastPlayerMessagePool;

		[SerializeField]
		protected int LastMessageCount = 2;

		[SerializeField]
		protected GameObjectPool LastSystemMessagePool;

		[SerializeField]
		protected NumberLocalizer UnreadMessages;

		[SerializeField]
		protected GameObject UnreadMessagesContainer;


		/// <summary>
		/// Ordered oldest first: index 0 is always the entry evicted next.
		/// </summary>
		private readonly List<LastMessage> lastMessages = new List<LastMessage>();


		#region Interface

		public event Action Clicked;

		public void AddMessage(ChatMessageVO message)
		{
			AddLastMessage(message);
		}

		public void SetMessages(List<ChatMessageVO> chatMessages)
		{
			RemoveLastMessages();

			// Math.Max keeps the start index from going negative. For example, 5 messages with
			// LastMessageCount 2 give startIndex 3, so messages 3 and 4 are added; 1 message gives
			// startIndex 0.
			int startIndex = Math.Max(0, chatMessages.Count - LastMessageCount);
			for (int i = startIndex; i < chatMessages.Count; i++)
			{
				AddLastMessage(chatMessages[i]);
			}
		}

		public void SetUnreadMessages(int unreadMessageCount)
		{
			if (UnreadMessagesContainer != null)
			{
				UnreadMessagesContainer.SetActive(unreadMessageCount > 0);
			}
			if (UnreadMessages != null)
			{
				UnreadMessages.Value = unreadMessageCount;
			}
		}

		public void SetVisible(bool isVisible)
		{
			ContentContainer.SetActive(isVisible);
		}

		#endregion



		protected override void Awake()
		{
			base.Awake();

			// Either pool or its Template may be unassigned, and those cases are skipped.
			if (LastPlayerMessagePool != null && LastPlayerMessagePool.Template != null)
			{
				LastPlayerMessagePool.Template.SetActive(false);
			}
			if (LastSystemMessagePool != null && LastSystemMessagePool.Template != null)
			{
				LastSystemMessagePool.Template.SetActive(false);
			}

			if (Button != null)
			{
				Button.onClick.AddListener(OnClicked);
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (Button != null)
			{
				Button.onClick.RemoveListener(OnClicked);
			}
		}


		private void AddLastMessage(ChatMessageVO chatMessage)
		{
			// With a count of zero or below nothing is shown. Without this return, the loop below
			// would test Count > -1 on an empty list and index [0].
			if (LastMessageCount <= 0)
			{
				return;
			}

			// Frees exactly one slot. With LastMessageCount 2 and two entries shown, the oldest is
			// removed once, leaving 1 before the new one is added.
			while (lastMessages.Count > LastMessageCount - 1)
			{
				RemoveLastMessage(lastMessages[0]);
			}

			var messageView = GetMessageView(chatMessage.Type);
			messageView.Init(chatMessage);

			var lastMessage = new LastMessage
			{
				View = messageView,
				ChatMessage = chatMessage
			};
			lastMessages.Add(lastMessage);
		}

		private ChatMessageView GetMessageView(ChatMessageType type)
		{
			// ReturnMessageView must use this same type-to-pool mapping so that a view is returned
			// to the pool it was taken from.
			switch (type)
			{
				case ChatMessageType.System:
					return LastSystemMessagePool.Get<ChatMessageView>();

				default:
					return LastPlayerMessagePool.Get<ChatMessageView>();
			}
		}

		private void OnClicked()
		{
			var clickedEvent = Clicked;
			if (clickedEvent != null)
			{
				clickedEvent();
			}
		}

		private void RemoveLastMessage(LastMessage lastMessage)
		{
			// Uses the type stored with the entry, not the view, to pick the pool.
			ReturnMessageView(lastMessage.ChatMessage.Type, lastMessage.View);
			lastMessages.Remove(lastMessage);
		}

		private void RemoveLastMessages()
		{
			// Returns every view first and then clears the list in one step, instead of removing
			// entries while iterating.
			for (int i = 0; i < lastMessages.Count; i++)
			{
				var lastMessage = lastMessages[i];
				ReturnMessageView(lastMessage.ChatMessage.Type, lastMessage.View);
			}
			lastMessages.Clear();
		}

		private void ReturnMessageView(ChatMessageType type, ChatMessageView view)
		{
			switch (type)
			{
				case ChatMessageType.System:
					LastSystemMessagePool.Return(view.gameObject);
					break;

				default:
					LastPlayerMessagePool.Return(view.gameObject);
					break;
			}
		}


		private class LastMessage
		{
			public ChatMessageVO ChatMessage { get; set; }

			public ChatMessageView View { get; set; }
		}
	}
}
