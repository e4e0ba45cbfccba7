/*
 * Keeps the chat preview view in step with the alliance chat state. OnRegister subscribes to the
 * new-message, unread-count and join, found and leave confirmation signals, hooks the view's
 * click, and then does one full Refresh; OnRemove undoes each subscription. New messages and count
 * changes go straight to the view, while a successful join, found or leave triggers a full
 * Refresh, because alliance membership decides whether the preview shows at all. A click only
 * dispatches a signal to open the alliance dialog.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.logic;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.views;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators
{
    /// <summary>
    /// Feeds the chat preview with the newest alliance messages and the unread count; shown only
    /// while the player is in an alliance. A click opens the alliance dialog on its chat page.
    /// </summary>
    public class AllianceChatPreviewMediator : Mediator
    {
        [Inject]
        public AllianceChatPreviewView View { get; set; }

        [Inject]
        public IAllianceChatService AllianceChatService { get; set; }

        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public ChatMessageAddedSignal ChatMessageAddedSignal { get; set; }

        [Inject]
        public UnreadMessagesCounterChangedSignal UnreadMessagesCounterChangedSignal { get; set; }

        [Inject]
        public JoinAllianceConfirmSignal JoinAllianceConfirmSignal { get; set; }

        [Inject]
        public FoundAllianceConfirmSignal FoundAllianceConfirmSignal { get; set; }

        [Inject]
        public LeaveAllianceConfirmSignal LeaveAllianceConfirmSignal { get; set; }

        [Inject]
        public OpenAllianceDialogSignal OpenAllianceDialogSignal { get; set; }

        public override void OnRegister()
        {
            ChatMessageAddedSignal.AddListener(OnChatMessageAdded);
            UnreadMessagesCounterChangedSignal.AddListener(OnUnreadMessagesCounterChanged);
            JoinAllianceConfirmSignal.AddListener(OnJoinAllianceConfirm);
            FoundAllianceConfirmSignal.AddListener(OnFoundAllianceConfirm);
            LeaveAllianceConfirmSignal.AddListener(OnLeaveAllianceConfirm);
            View.Clicked += OnClicked;

            // Refresh runs after the listeners are added, so the view starts from the services'
            // current state instead of waiting for the first signal.
            Refresh();
        }

        public override void OnRemove()
        {
            // Removes each listener added in OnRegister, so the removed mediator no longer reacts
            // to signals or view clicks.
            ChatMessageAddedSignal.RemoveListener(OnChatMessageAdded);
            UnreadMessagesCounterChangedSignal.RemoveListener(OnUnreadMessagesCounterChanged);
            JoinAllianceConfirmSignal.RemoveListener(OnJoinAllianceConfirm);
            FoundAllianceConfirmSignal.RemoveListener(OnFoundAllianceConfirm);
            LeaveAllianceConfirmSignal.RemoveListener(OnLeaveAllianceConfirm);
            View.Clicked -= OnClicked;
        }

        /// <summary>
        /// Rebuilds the preview from the chat service: stored messages and the unseen count.
        /// </summary>
        private void Refresh()
        {
            // Without an alliance the preview is hidden and also emptied: an empty message list
            // and an unread count of 0 replace whatever was shown before.
            bool inAlliance = AllianceService.IsThereAnyAlliance();
            View.SetVisible(inAlliance);

            var messages = new List<ChatMessageVO>();
            if (inAlliance)
            {
                // The chat service converts each stored message into a view VO, kept in the order
                // GetMessages returns them.
                foreach (var message in AllianceChatService.GetMessages())
                {
                    messages.Add(AllianceChatService.CreateChatMessage(message));
                }
            }
            View.SetMessages(messages);
            View.SetUnreadMessages(inAlliance ? AllianceChatService.GetNumberOfUnseenMessages() : 0);
        }

        private void OnChatMessageAdded(ChatMessageVO message)
        {
            // Appended to the view directly, without a rebuild or a membership check.
            View.AddMessage(message);
        }

        private void OnUnreadMessagesCounterChanged(int unreadMessageCount)
        {
            // The count from the signal replaces the shown value as it is.
            View.SetUnreadMessages(unreadMessageCount);
        }

        private void OnJoinAllianceConfirm(JoinAllianceConfirmVo vo, CommandStatusEnum status)
        {
            // A failed confirmation changes nothing. Only a successful one rebuilds, because the
            // player's alliance has just changed.
            if (status == CommandStatusEnum.Success) Refresh();
        }

        private void OnFoundAllianceConfirm(FoundAllianceConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success) Refresh();
        }

        private void OnLeaveAllianceConfirm(EmptyConfirmVo vo, CommandStatusEnum status)
        {
            // The same rule applies to leaving: the rebuild reads membership again, so visibility
            // follows whatever the alliance service now reports.
            if (status == CommandStatusEnum.Success) Refresh();
        }

        private void OnClicked()
        {
            // Opens the alliance dialog directly on its chat page.
            OpenAllianceDialogSignal.Dispatch(new OpenAllianceDialogVO { InitialPage = AllianceDialogPage.Chat });
        }
    }
}
