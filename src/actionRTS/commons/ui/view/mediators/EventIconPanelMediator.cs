/*
 * Mediates the event icon panel. It wires the view's prime time and prime days buttons to the
 * signals that open their dialogs, and refreshes every event icon whenever any of four event
 * signals fires or focus returns. Each refresh pulls current info from the prime time, prime days
 * and private offer chest services and passes all three to the view in one call. The four
 * listeners added in OnPanelRegister are removed in OnPanelRemove.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.privateoffers.controller.commands.services;
using com.elroria.actionRTS.privateoffers.signals;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class EventIconPanelMediator:PanelMediator<EventIconPanelView, EventIconPanelPropertiesVO>
    {
        [Inject]
        public OpenPrimeDaysDialogSignal OpenPrimeDaysDialogSignal { get; set; }

        [Inject]
        public OpenPrimeTimeDialogSignal OpenPrimeTimeDialogSignal { get; set; }

        [Inject]
        public PrimeDaysEventSignal PrimeDaysEventSignal { get; set; }

        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }
        [Inject]
        public PrimeTimeEventSignal PrimeTimeEventSignal { get; set; }

        [Inject]
        public IPrimeTimeService PrimeTimeService { get; set; }

        [Inject]
        public PrivateOfferChestEventSignal PrivateOfferChestEventSignal { get; set; } 

        [Inject]
        public IPrivateOfferChestsService PrivateOfferChestsService { get; set; }

        [Inject]
        public GivePrimeDayRewardSignal GivePrimeDayRewardSignal { get; set; }

        /// <summary>
        /// Only a true focusStatus refreshes the icons, using the same three service calls as
        /// OnEvents; losing focus leaves the icons as they are.
        /// </summary>
        public void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
                View.UpdateEventIcons(PrimeTimeService.GetPrimeTimeInfo(), PrimeDaysService.GetPrimeDaysInfo(), PrivateOfferChestsService.GetPrivateOfferChestInfo());
            }
        }

        protected override void OnPanelRegister()
        {
            // Callback order matters: the first argument is the prime time handler and the second
            // is the prime days handler.
            View.SetCallbacks(OnPrimeTime, OnPrimeDay);
            PrimeTimeEventSignal.AddListener(OnEvents);
            PrimeDaysEventSignal.AddListener(OnEvents);
            PrivateOfferChestEventSignal.AddListener(OnEvents);
            GivePrimeDayRewardSignal.AddListener(OnEvents);
        }

        protected override void OnPanelRemove()
        {
            PrimeTimeEventSignal.RemoveListener(OnEvents);
            PrimeDaysEventSignal.RemoveListener(OnEvents);
            PrivateOfferChestEventSignal.RemoveListener(OnEvents);
            GivePrimeDayRewardSignal.RemoveListener(OnEvents);
        }

        protected override void OnPropertiesUpdate(EventIconPanelPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        /// <summary>
        /// All four event signals share this handler, so any one of them refreshes all three kinds
        /// of event info at once.
        /// </summary>
        private void OnEvents()
        {
            View.UpdateEventIcons(PrimeTimeService.GetPrimeTimeInfo(), PrimeDaysService.GetPrimeDaysInfo(), PrivateOfferChestsService.GetPrivateOfferChestInfo());
        }

        private void OnPrimeDay()
        {
            OpenPrimeDaysDialogSignal.Dispatch();
        }

        private void OnPrimeTime()
        {
            OpenPrimeTimeDialogSignal.Dispatch();
        }
    }
}
