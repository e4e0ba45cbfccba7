/*
 * Hosts two message tabs, received and sent, together with the buttons that act on them. Awake
 * points both tabs at private handlers before any rows exist, because each row copies its tab's
 * callbacks when it is created. The click handler forwards to the action supplied later through
 * SetCallbacks. SetProperties fills both tabs, and a selection change in either tab re-evaluates
 * whether Delete is enabled for the currently visible tab.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TabView = com.elroria.actionRTS.commons.ui.view.views.TabView;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    public class InboxDialogView : DialogScreenView
    {
        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected InboxTabView InboxMessages;

        [SerializeField]
        protected InboxTabView SentMessages;

        [SerializeField]
        protected Button SendMessageButton;

        [SerializeField]
        protected Button DeleteMessageButton;

        [SerializeField]
        protected TabGroupView TabGroupView;

        public InboxTabView CurrentTab
        {
            get
            {
                // Null when there is no tab group or the active tab is not an InboxTabView; in
                // that case UpdateDeleteMessageButton disables Delete.
                return this.TabGroupView != null ? this.TabGroupView.CurrentTab as InboxTabView : null;
            }
        }

        public InboxTabView InboxTab
        {
            get
            {
                return this.InboxMessages;
            }
        }

        public InboxTabView SentTab
        {
            get
            {
                return this.SentMessages;
            }
        }

        private UnityAction<InboxMessageInfoView> onMessageClickAction;

        /// <summary>
        /// Back, Send and Delete get the given actions as button listeners directly, while the
        /// message-click action is only stored, so tab rows reach it through OnMessageClick.
        /// </summary>
        public void SetCallbacks(UnityAction onBack, UnityAction<InboxMessageInfoView> onMessageClick, UnityAction onSendMessage, UnityAction onDeleteMessage)
        {
            this.BackButton.onClick.AddListener(onBack);
            this.onMessageClickAction = onMessageClick;
            this.SendMessageButton.onClick.AddListener(onSendMessage);
            this.DeleteMessageButton.onClick.AddListener(onDeleteMessage);
        }

        public void SetProperties(InboxDialogPropertiesVO properties)
        {
            this.InboxMessages.SetProperties(properties.InboxMessages);
            this.SentMessages.SetProperties(properties.SentMessages);
            this.UpdateDeleteMessageButton();
        }

        public void UpdateDeleteMessageButton()
        {
            if(this.CurrentTab != null)
            {
                List<InboxMessageInfoView> selectedMessages = this.CurrentTab.GetSelectedMessages();
                // Delete is enabled only while at least one row in the visible tab is checked;
                // e.g. checking one row enables it, and unchecking that row disables it again.
                this.DeleteMessageButton.interactable = selectedMessages.Count > 0;
            }
            else
            {
                this.DeleteMessageButton.interactable = false;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            this.InboxMessages.SetCallbacks(OnMessageClick, OnMessageSelect);
            this.SentMessages.SetCallbacks(OnMessageClick, OnMessageSelect);
        }

        private void OnMessageClick(InboxMessageInfoView messageInfoView)
        {
            // Clicks that happen before SetCallbacks has run are ignored.
            if (onMessageClickAction != null)
            {
                onMessageClickAction(messageInfoView);
            }
        }

        private void OnMessageSelect(InboxMessageInfoView messageInfoView)
        {
            this.UpdateDeleteMessageButton();
        }
    }
}
