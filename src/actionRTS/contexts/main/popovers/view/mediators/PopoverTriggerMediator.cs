/*
 * Forwards a click on a popover trigger as a ShowPopoverSignal carrying the trigger's button
 * object, the target area and the configured texts. It subscribes on register and unsubscribes on
 * remove.
 */
using com.elroria.actionRTS.contexts.main.popovers.controller.signals;
using com.elroria.actionRTS.contexts.main.popovers.controller.vos;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.main.popovers.view.mediators
{
    public class PopoverTriggerMediator : Mediator
    {
        #region Injects

        [Inject]
        public ShowPopoverSignal ShowPopoverSignal { get; set; }


        [Inject]
        public PopoverTriggerView View { get; set; }

        #endregion


        #region Methods

        public override void OnRegister()
        {
            View.ShowPopover += OnShowPopover;
        }

        public override void OnRemove()
        {
            // The view may already be gone when the mediator is removed, so the unsubscribe is
            // guarded.
            if (View != null)
            {
                View.ShowPopover -= OnShowPopover;
            }
        }
        #endregion


        #region Event Handling

        private void OnShowPopover()
        {
            // The view's Texts list is passed as it is, not copied.
            ShowPopoverSignal.Dispatch(new ShowPopoverVO
            {
                Trigger = View.Trigger.gameObject,
                Target = View.TargetArea,
                Texts = View.Texts,
            });
        }
        #endregion
    }
}
