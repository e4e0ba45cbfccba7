/*
 * Runs when OpenRateMeFeedbackDialogSignal is dispatched. It opens the "RateMeFeedbackDialog"
 * screen, "Default" variant, at forced-foreground priority, copying the navigation callback from
 * the signal's payload into the dialog properties.
 */
using com.elroria.actionRTS.contexts.main.rateme.view.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.rateme.controller.commands
{
    public class OpenRateMeFeedbackDialogCommand : Command
    {
        #region Inject

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        /// <summary>
        /// The signal's payload. It is read without a null check, so dispatching with null would
        /// fail here.
        /// </summary>
        [Inject]
        public OpenRateMeFeedbackDialogVO OpenDialogVO { get; set; }

        #endregion

        public override void Execute()
        {
            OpenDialogSignal.Dispatch(new OpenDialogVO(
                new ScreenIdentifier("RateMeFeedbackDialog", "Default"),
                new RateMeFeedbackDialogPropertiesVO
                {
                    CallbackNavigationSystem = OpenDialogVO.CallbackNavigationSystem
                }),
                DialogPriority.ForceForeground);
        }
    }
}
