/*
 * Shows a completed quest and collects its reward in two steps. The collect button opens a waiting
 * panel on the loading layer and dispatches a collect request with the quest's id. When the
 * confirm signal arrives, the handler closes the waiting panel, reports the dialog closing to the
 * teaching system and closes the dialog.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.signals;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class QuestCompletedDialogMediator : DialogMediator<QuestCompletedDialogView, QuestCompletedDialogPropertiesVO>
    {

        #region Injects

        [Inject]
        public CollectQuestRewardsSignal CollectQuestRewardsSignal { get; set; }


        [Inject]
        public CollectQuestRewardsConfirmSignal CollectQuestRewardsConfirmSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        #endregion

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnCollect);
            CollectQuestRewardsConfirmSignal.AddListener(OnCollectQuestRewardsConfirm);
        }

        protected override void OnDialogRemove()
        {
            // Removes the confirm listener added at registration so a later confirm cannot reach a
            // closed dialog.
            CollectQuestRewardsConfirmSignal.RemoveListener(OnCollectQuestRewardsConfirm);
        }

        protected override void OnPropertiesUpdate(QuestCompletedDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        #region callbacks & stuff

        /// <summary>
        /// The status argument is not inspected, so the waiting panel and dialog close whatever the
        /// outcome.
        /// </summary>
        private void OnCollectQuestRewardsConfirm(CollectQuestRewardsConfirmVO confirmVO, CommandStatusEnum error)
        {
            ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));
            TeachingGameEventSignal.Dispatch(TeachingGameEvent.QuestCompleteDialogClosed);
            Close();
        }

        private void OnCollect()
        {
            // The waiting panel stays up until the confirm handler closes it.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading));
            CollectQuestRewardsSignal.Dispatch(new CollectQuestRewardsVO {QuestId = PreviousScreenProperties.Quest.Id});
        }

        #endregion //callbacks & stuff
    }
}
