/*
 * Keeps the saga map HUD panel in step with star totals and the retention chest quest. On register
 * it hooks the view's retention-chest event and the confirm and quest-update signals, then
 * requests stars and the chest quest, and the confirm replies are written into the view. Any quest
 * update re-requests the chest quest, and a chest click is forwarded as a dialog-open signal
 * carrying the quest id.
 */
using com.elroria.actionRTS.contexts.sagamap.view.views.ui;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.contexts.main.view.signals;

namespace com.elroria.actionRTS.contexts.sagamap.view.mediators.ui
{
    public class SagaMapHudPanelMediator: PanelMediator<SagaMapHudPanelView>
    {
        [Inject]
        public GetRetentionChestQuestConfirmSignal GetRetentionChestQuestConfirmSignal { get; set; }

        [Inject]
        public GetRetentionChestQuestSignal GetRetentionChestQuestSignal { get; set; }

        [Inject]
        public GetSagaMapStarsInfoConfirmSignal GetSagaMapStarsInfoConfirmSignal { get; set; }

        [Inject]
        public GetSagaMapStarsInfoSignal GetSagaMapStarsInfoSignal { get; set; }

        [Inject]
        public OpenRetentionChestDialogSignal OpenRetentionChestDialogSignal { get; set; }

        [Inject]
        public QuestsUpdatedEventSignal QuestsUpdatedEventSignal { get; set; }

        protected override void OnAssetsLoaded()
        {

        }

        protected override void OnPanelRegister()
        {
            View.OpenRetentionChest += OnOpenRetentionChest;

            // Listeners are attached before the two requests below, so a reply dispatched
            // synchronously by those requests is not missed.
            GetSagaMapStarsInfoConfirmSignal.AddListener(OnGetSagaMapStarsInfoConfirm);
            GetRetentionChestQuestConfirmSignal.AddListener(OnGetRetentionChestQuestConfirm);
            QuestsUpdatedEventSignal.AddListener(OnQuestsUpdated);
            GetSagaMapStarsInfoSignal.Dispatch();
            GetRetentionChestQuestSignal.Dispatch();
        }

        protected override void OnPanelRemove()
        {
            // Unhooks exactly what OnPanelRegister attached; the two request signals are only
            // dispatched and have no listener here to remove.
            View.OpenRetentionChest -= OnOpenRetentionChest;

            GetSagaMapStarsInfoConfirmSignal.RemoveListener(OnGetSagaMapStarsInfoConfirm);
            GetRetentionChestQuestConfirmSignal.RemoveListener(OnGetRetentionChestQuestConfirm);
            QuestsUpdatedEventSignal.RemoveListener(OnQuestsUpdated);
        }

        private void OnGetRetentionChestQuestConfirm(GetRetentionChestQuestConfirmVO vo)
        {
            View.SetRetentionChestQuest(vo.RetentionChestQuest);
        }

        private void OnGetSagaMapStarsInfoConfirm(SagaMapStarsInfoVO vo)
        {
            // Normal and hard stars are shown as separate current/max pairs taken from the same
            // reply.
            View.SetNormalStars(vo.CurrentNormalStars, vo.MaxNormalStars);
            View.SetHardStars(vo.CurrentHardStars, vo.MaxHardStars);
        }

        private void OnOpenRetentionChest(int retentionChestQuestId)
        {
            OpenRetentionChestDialogSignal.Dispatch(retentionChestQuestId);
        }

        private void OnQuestsUpdated(QuestsUpdatedEventVO vo)
        {
            // The update's contents are ignored; it only triggers a fresh chest-quest request,
            // whose reply comes back through OnGetRetentionChestQuestConfirm.
            GetRetentionChestQuestSignal.Dispatch();
        }
    }
}
