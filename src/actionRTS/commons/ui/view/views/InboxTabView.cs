/*
 * Manages one list of inbox rows taken from a GameObjectPool and tracked in a dictionary keyed by
 * message id. SetProperties replaces the whole list, while AddOrUpdateMessage, RemoveMessage and
 * RemoveMessages edit single entries. Each of these ends by recounting unread rows for the badge.
 * Callbacks must be set before rows are added, because each row receives the tab's callbacks only
 * when it is created.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.model.inbox;
using com.elroria.actionRTS.localization.view.views;

using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class InboxTabView : TabView
    {
        [SerializeField]
        protected GameObject Notification;

        [SerializeField]
        protected NumberLocalizer NotificationText;

        [SerializeField]
        protected GameObjectPool InboxMessageInfoPool;

        private UnityAction<InboxMessageInfoView> onMessageClickAction;
        private UnityAction<InboxMessageInfoView> onMessageSelectAction;

        /// <summary>
        /// Holds every row currently taken from the pool; Clean and the remove methods return rows
        /// to the pool when they drop them from here.
        /// </summary>
        private readonly Dictionary<int, InboxMessageInfoView> Messages = new Dictionary<int, InboxMessageInfoView>();

        protected override void Awake()
        {
            base.Awake();
            // Hidden so the template itself never shows up as a row.
            this.InboxMessageInfoPool.Template.SetActive(false);
            this.Clean();
        }

        public void SetCallbacks(UnityAction<InboxMessageInfoView> onMessageClick, UnityAction<InboxMessageInfoView> onMessageSelect)
        {
            this.onMessageClickAction = onMessageClick;
            this.onMessageSelectAction = onMessageSelect;
        }

        public List<InboxMessageInfoView> GetSelectedMessages()
        {
            // The result follows dictionary enumeration order, not the order in which rows are
            // displayed.
            var selectedMessages = new List<InboxMessageInfoView>();
            var iterator = this.Messages.GetEnumerator();
            while (iterator.MoveNext())
            {
                var message = iterator.Current.Value;
                if (message.IsSelected)
                {
                    selectedMessages.Add(message);
                }
            }

            return selectedMessages;
        }

        public void RemoveMessage(int messageId)
        {
            InboxMessageInfoView messageInfo;
            // An unknown id does nothing and leaves the badge as it is.
            if (this.Messages.TryGetValue(messageId, out messageInfo))
            {
                this.Messages.Remove(messageId);

                this.InboxMessageInfoPool.Return(messageInfo.gameObject);
                this.UpdateNotification();
            }
        }

        public void RemoveMessages(List<int> messageIds)
        {
            // Null or empty input returns before the badge is refreshed.
            if (messageIds == null || messageIds.Count < 1)
            {
                return;
            }

            for (var i = 0; i < messageIds.Count; i++)
            {
                var messageId = messageIds[i];
                InboxMessageInfoView messageInfoView;
                if (this.Messages.TryGetValue(messageId, out messageInfoView))
                {
                    this.Messages.Remove(messageId);
                    this.InboxMessageInfoPool.Return(messageInfoView.gameObject);
                }
            }

            // The badge is recounted once after the whole batch rather than after each removal;
            // ids that are not present are skipped.
            this.UpdateNotification();
        }

        public void SetProperties(List<IInboxMessageModel> messages)
        {
            this.Clean();

            // A null list leaves the tab empty, with the badge already hidden by Clean.
            if (messages == null)
            {
                return;
            }

            for (var i = 0; i < messages.Count; i++)
            {
                var message = messages[i];
                this.AddInboxMessageInfoView(message);
            }

            this.UpdateNotification();
        }

        public void AddOrUpdateMessage(IInboxMessageModel message)
        {
            InboxMessageInfoView messageInfoView;
            // A known id refreshes the existing row in place, which also clears its checkbox; an
            // unknown id adds a new row.
            if (this.Messages.TryGetValue(message.Id, out messageInfoView))
            {
                messageInfoView.SetProperties(message);
            }
            else
            {
                this.AddInboxMessageInfoView(message);
            }

            this.UpdateNotification();
        }

        public void UpdateNotification()
        {
            var unreadMessages = 0;
            var iterator = this.Messages.GetEnumerator();
            while (iterator.MoveNext())
            {
                var messageView = iterator.Current.Value;
                if (!messageView.IsRead)
                {
                    unreadMessages++;
                }
            }

            // For example, three rows with IsRead false show the badge with 3, and none hides it.
            if (unreadMessages > 0)
            {
                this.Notification.SetActive(true);
                this.NotificationText.Value = unreadMessages;
            }
            else
            {
                this.Notification.SetActive(false);
            }
        }

        private void Clean()
        {
            this.Notification.SetActive(false);

            // Each row goes back to the pool before the dictionary is cleared, so no row stays
            // checked out of the pool.
            var iterator = this.Messages.GetEnumerator();
            while (iterator.MoveNext())
            {
                var messageInfo = iterator.Current.Value;
                this.InboxMessageInfoPool.Return(messageInfo.gameObject);
            }

            this.Messages.Clear();
        }

        private void AddInboxMessageInfoView(IInboxMessageModel message)
        {
            var messageInfoView = this.InboxMessageInfoPool.Get<InboxMessageInfoView>();
            // If the pool yields nothing, no row is added and the message is not tracked.
            if (messageInfoView != null)
            {
                messageInfoView.SetCallbacks(this.onMessageClickAction, this.onMessageSelectAction);
                messageInfoView.SetProperties(message);
                // Keyed by the id that the row just read from the model.
                this.Messages[messageInfoView.MessageId] = messageInfoView;
            }
        }
    }
}
