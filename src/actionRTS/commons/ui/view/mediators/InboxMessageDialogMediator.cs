/*
 * Dialog mediator for a single mailbox message: the view's close button closes the dialog, and its
 * replay button requests a battle replay. The dialog stays open while the replay request runs and
 * closes only when the confirm signal reports success. Any other status is logged as a game-logic
 * error, and the dialog stays open.
 */
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;
using Log = com.elroria.ggLog.GGLog;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class InboxMessageDialogMediator : DialogMediator<InboxMessageDialogView, InboxMessageDialogPropertiesVO>
    {
        [Inject]
        public StartBattleReplaySignal StartBattleReplaySignal { get; set; }

        [Inject]
        public StartBattleReplayConfirmSignal StartBattleReplayConfirmSignal { get; set; }

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnClose, OnWatchReplay);
            // Listener for the replay result; OnDialogRemove removes it again so a late result
            // does not reach a removed dialog.
            StartBattleReplayConfirmSignal.AddListener(OnWatchReplayConfirm);
        }

        protected override void OnDialogRemove()
        {
            StartBattleReplayConfirmSignal.RemoveListener(OnWatchReplayConfirm);
        }

        protected override void OnPropertiesUpdate(InboxMessageDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnClose()
        {
            Close();
        }

        /// <summary>
        /// Both ids come from the view and go unchanged into the replay request.
        /// </summary>
        private void OnWatchReplay(int battleId, int messageId)
        {
            StartBattleReplaySignal.Dispatch(new StartBattleReplayVO()
            {
                ServerBattleId = battleId,
                MessageId = messageId
            });
        }

        private void OnWatchReplayConfirm(StartBattleReplayConfirmVO vo, CommandStatusEnum status)
        {
            if (status == CommandStatusEnum.Success)
            {
                Close();
            }
            else
            {
                // The failing status is included in the log text.
                Log.LogError("Could not watch replay: " + status, com.elroria.ggLog.LogMessageType.GameLogic);
            }
        }
    }
}
