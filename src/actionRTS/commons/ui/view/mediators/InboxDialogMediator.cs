/*
 * Dialog mediator for the mailbox, which has inbox and sent tabs. Opening a message and deleting
 * selected messages each show a waiting panel, dispatch a server request signal and wait for its
 * confirm signal. That confirm hides the panel and updates whichever tab is current when it
 * arrives. Mail that arrives while the dialog is open comes in through the mailbox-updated signal
 * and is placed into the sent or inbox tab. All three listeners are added on register and removed
 * on remove.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class InboxDialogMediator : DialogMediator<InboxDialogView, InboxDialogPropertiesVO>
    {
        [Inject]
        public OpenInboxMessageDialogSignal OpenInboxMessageDialogSignal { get; set; }

        [Inject]
        public GetBattleLogMessageInfoSignal GetBattleLogMessageInfoSignal { get; set; }

        [Inject]
        public GetBattleLogMessageInfoConfirmSignal GetBattleLogMessageInfoConfirmSignal { get; set; }

        [Inject]
        public DeleteMessagesSignal DeleteMessagesSignal { get; set; }

        [Inject]
        public DeleteMessagesConfirmSignal DeleteMessagesConfirmSignal { get; set; }

        /// <summary>
        /// If a new mail was received while the dialog is open, this signal is dispatched
        /// </summary>
        [Inject]
        public MailboxUpdatedEventSignal MailboxUpdatedEventSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnBack, OnMessageClick, OnSendMessage, OnDeleteMessage);
            GetBattleLogMessageInfoConfirmSignal.AddListener(OnGetBattleLogMessageInfoConfirm);
            DeleteMessagesConfirmSignal.AddListener(OnDeleteMessagesConfirm);

            MailboxUpdatedEventSignal.AddListener(OnMailboxUpdatedEvent);
        }

        protected override void OnDialogRemove()
        {
            GetBattleLogMessageInfoConfirmSignal.RemoveListener(OnGetBattleLogMessageInfoConfirm);
            DeleteMessagesConfirmSignal.RemoveListener(OnDeleteMessagesConfirm);

            MailboxUpdatedEventSignal.RemoveListener(OnMailboxUpdatedEvent);
        }

        protected override void OnPropertiesUpdate(InboxDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnBack()
        {
            Close();
        }

        /// <summary>
        /// The clicked item supplies only its id, so the full battle log is fetched before the
        /// message dialog opens.
        /// </summary>
        private void OnMessageClick(InboxMessageInfoView inboxMessageInfoView)
        {
            ShowWaitingPanel();

            //get entire battle log
            GetBattleLogMessageInfoSignal.Dispatch(new GetBattleLogMessageInfoVO()
            {
                MessageId = inboxMessageInfoView.MessageId
            });
        }

        private void OnSendMessage()
        {
        }

        /// <summary>
        /// Collects the ids of the selected messages in the current tab. With none selected, no
        /// request is sent and no waiting panel appears.
        /// </summary>
        private void OnDeleteMessage()
        {
            List<int> selectedMessages = new List<int>();
            List<InboxMessageInfoView> selectedTMessageViews = View.CurrentTab.GetSelectedMessages();
            for (int i = 0; i < selectedTMessageViews.Count; i++)
            {
                var tmpMessageView = selectedTMessageViews[i];
                selectedMessages.Add(tmpMessageView.MessageId);
            }

            if (selectedMessages.Count > 0)
            {
                ShowWaitingPanel();
                DeleteMessagesSignal.Dispatch(new DeleteMessagesVO()
                {
                    MessageIds = selectedMessages
                });
            }
        }

        /// <summary>
        /// The waiting panel is hidden for every response. The message is stored and opened only
        /// when the response carries one, whatever the status.
        /// </summary>
        private void OnGetBattleLogMessageInfoConfirm(GetBattleLogMessageInfoConfirmVO vo, CommandStatusEnum responseStatus)
        {
            HideWaitingPanel();
            if (vo.Message != null)
            {
                // Stores the fetched message in the current tab before opening it by id.
                View.CurrentTab.AddOrUpdateMessage(vo.Message);
                OpenInboxMessageDialogSignal.Dispatch(vo.Message.Id);
            }
        }

        /// <summary>
        /// On a failed status only the waiting panel is hidden, and the tab keeps its messages.
        /// </summary>
        private void OnDeleteMessagesConfirm(DeleteMessagesConfirmVO vo, CommandStatusEnum responseStatus)
        {
            HideWaitingPanel();
            if (responseStatus == CommandStatusEnum.Success)
            {
                // Removes the ids returned in the confirm, then lets the view refresh its delete
                // button.
                View.CurrentTab.RemoveMessages(vo.MessageIds);
                View.UpdateDeleteMessageButton();
            }            
        }

        private void OnMailboxUpdatedEvent(MailboxUpdatedEventVO vo)
        {
            if (vo.Message != null)
            {
                // Sent messages go to the sent tab and all others to the inbox tab, regardless of
                // which tab is shown.
                if (vo.Message.IsSent)
                {
                    View.SentTab.AddOrUpdateMessage(vo.Message);
                }
                else
                {
                    View.InboxTab.AddOrUpdateMessage(vo.Message);
                }
            }
        }

        /// <summary>
        /// Opens the waiting panel on the loading layer. HideWaitingPanel closes it by the same
        /// "WaitingPanel" identifier, so the two strings must match.
        /// </summary>
        private void ShowWaitingPanel()
        {
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel"),
                                                     PanelLayerType.Loading));
        }

        private void HideWaitingPanel()
        {
            ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel"));
        }
    }
}
