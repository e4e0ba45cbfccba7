/*
 * Mediates the dialog shown when a construction slot is busy. It counts down the remaining time
 * once per second, showing the hard currency price to skip the wait and whether the player can
 * afford it, and closes itself when the time runs out. Choosing instant finish opens a waiting
 * panel and dispatches a finish request. The server confirmation closes that panel and then either
 * closes the dialog, opens the missing hard currency dialog, or restarts the countdown from the
 * slot's construction data. Registering the dialog also sends a teaching event.
 */
using System.Collections;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.signals;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using com.elroria.network.enums;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
    public class ConstructionBusyDialogMediator : DialogMediator<ConstructionBusyDialogView, ConstructionBusyDialogPropertiesVO>
    {
        /// <summary>
        /// Resource id looked up among the finish costs to find how much hard currency is missing.
        /// </summary>
        private const int HardCurrencyResourceId = 101000001;

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public FinishBuildingConstructionSignal FinishBuildingConstructionSignal { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal FinishBuildingConstructionConfirmSignal { get; set; }

        [Inject]
        public ClosePanelSignal ClosePanelSignal { get; set; }

        [Inject]
        public OpenShopDialogSignal OpenShopDialogSignal { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        protected override void OnDialogRegister()
        {
            FinishBuildingConstructionConfirmSignal.AddListener(FinishBuildingConstructionConfirm);

            View.SetCallbacks(OnBack, OnCancel);
            View.InstantFinish += OnInstantFinish;

            TeachingGameEventSignal.Dispatch(TeachingGameEvent.ConstructionSlotBusyDialogDisplayed);
        }

        protected override void OnDialogRemove()
        {
            View.InstantFinish -= OnInstantFinish;

            FinishBuildingConstructionConfirmSignal.RemoveListener(FinishBuildingConstructionConfirm);
        }

        protected override void OnPropertiesUpdate(ConstructionBusyDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
            // Each property update restarts the countdown with the new finishing time.
            StartUpdateConstructionProgress(newScreenProperties.FinishingTimeInFuture);
        }

        private void FinishBuildingConstructionConfirm(ServerCommandStatus status, FinishBuildingConstructionConfirmVO confirmVo)
        {
            // The waiting panel opened by OnInstantFinish is closed first, whatever the outcome;
            // the switch then reads confirmVo.Status, not the transport status.
            ClosePanelSignal.Dispatch(new ScreenIdentifier("WaitingPanel", "Default"));

            switch (confirmVo.Status)
            {
                case CommandStatusEnum.Success:
                {
                    Close();
                    break;
                }
                case CommandStatusEnum.NotEnoughHardCurrency:
                {
                    // The missing amount comes from the first cost entry that is insufficient and
                    // carries the hard currency id; the buy callback opens the hard currency shop
                    // tagged with the finish-building click source.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(
                        new ScreenIdentifier("MissingHCDialog", "Default"),
                        new commons.ui.vos.MissingHCDialogPropertiesVO
                        {
                            MissingHardCurrency = confirmVo.Cost.Find(cost => !cost.IsSufficient && cost.ResourceId == HardCurrencyResourceId).MissingAmount,
                            OnBuyHardCurrency = () => { OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.FinishBuilding, ShopTypeEnum.HardCurrencyShop); }
                        }), DialogPriority.ForceForeground);
                }
                    break;
                default:
                {
                    // Any other status keeps the dialog open and resumes the countdown from the
                    // server's finishing time, but only when slot, building and construction are
                    // all present; otherwise the countdown already running continues.
                    if (confirmVo.Slot != null && confirmVo.Slot.Building != null && confirmVo.Slot.Building.Construction != null)
                    {
                        StartUpdateConstructionProgress(confirmVo.Slot.Building.Construction.FinishingTimeInFuture);
                    }
                }
                    break;
            }
        }

        private void StartUpdateConstructionProgress(float finishingTimeInFuture)
        {
            // StopAllCoroutines stops every coroutine on this mediator, so only one countdown loop
            // runs at a time even when a property update and a confirmation both restart it.
            StopAllCoroutines();
            StartCoroutine(UpdateConstructionProgress(finishingTimeInFuture, 1));
        }

        /// <summary>
        /// finishingTimeInFuture is a point on the realtimeSinceStartup clock. With a finish at 130
        /// and the clock at 100, there are 30 seconds remaining; their skip cost is shown and
        /// compared with the player's hard currency, and the loop then waits interval seconds
        /// before repeating.
        /// </summary>
        private IEnumerator UpdateConstructionProgress(float finishingTimeInFuture, float interval)
        {
            while (finishingTimeInFuture > UnityEngine.Time.realtimeSinceStartup)
            {
                float remainingTime = finishingTimeInFuture - UnityEngine.Time.realtimeSinceStartup;
                long skipCost = FormulaService.CalculateSkipWaitingTimeCost(remainingTime);

                View.UpdateInstantFinishCost(skipCost);
                View.UpdateHasEnoughResourcesForInstantFinish(skipCost <= ResourcesService.GetPlayerHardCurrencyAmount());
                View.UpdateTime(remainingTime);

                yield return new UnityEngine.WaitForSeconds(interval);
            }

            // Reached once the finishing time has passed, including when it had already passed at
            // the first check, so the dialog closes itself.
            Close();
        }

        private void OnBack()
        {
            Close();
        }

        private void OnCancel()
        {
            Close();
        }

        private void OnInstantFinish(ServerEntityKey itemId)
        {
            // The waiting panel sits on the loading layer until FinishBuildingConstructionConfirm
            // closes it.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("WaitingPanel", "Default"), PanelLayerType.Loading, null));
            FinishBuildingConstructionSignal.Dispatch(new FinishBuildingConstructionVO
            {
                ItemId = itemId,
                IsInstant = true
            });
        }
    }
}
