/*
 * Shows the quest list. Each registration dispatches the first-solo-mission check and listens for
 * quest updates, which are answered by dispatching a dialog refresh signal instead of updating the
 * view directly. The show-me button closes the dialog and then reports the chosen quest id.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.ui.controller.signals;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class QuestDialogMediator : DialogMediator<QuestDialogView, QuestDialogPropertiesVO>
    {

        #region Injects

        [Inject]
        public CheckFirstSoloMissionDialogSignal CheckFirstSoloMissionDialogSignal { get; set; }

        [Inject]
        public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }

        [Inject]
        public UpdateQuestDialogSignal UpdateQuestDialogSignal { get; set; }

        [Inject]
        public ShowMeQuestSignal ShowMeQuestSignal { get; set; }

        #endregion

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnBack, OnShowMe);
            QuestsUpdatedEventSignal.AddListener(OnQuestsUpdatedEvent);
            // Dispatched on every registration, after the update listener is in place.
            CheckFirstSoloMissionDialogSignal.Dispatch();
        }

        protected override void OnDialogRemove()
        {
            QuestsUpdatedEventSignal.RemoveListener(OnQuestsUpdatedEvent);
        }

        protected override void OnPropertiesUpdate(QuestDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        #region callbacks & stuff

        private void OnBack()
        {
            Close();
        }

        /// <summary>
        /// Closes first, then dispatches the tapped entry's quest id.
        /// </summary>
        private void OnShowMe(QuestInfoView questInfoView)
        {
            Close();
            ShowMeQuestSignal.Dispatch(questInfoView.QuestId);
        }

        /// <summary>
        /// The update payload is ignored; the refresh signal carries no data.
        /// </summary>
        private void OnQuestsUpdatedEvent(QuestsUpdatedEventVO vo)
        {
            UpdateQuestDialogSignal.Dispatch();
        }

        #endregion //callbacks & stuff
    }
}
