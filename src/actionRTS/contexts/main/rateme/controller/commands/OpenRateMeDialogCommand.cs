/*
 * Runs when OpenRateMeDialogSignal is dispatched. It asks the UI layer to open the "RateMeDialog"
 * screen, "Default" variant, at forced-foreground priority. The injected callback travels in the
 * properties object so the dialog's mediator can run it when the dialog ends.
 */
using com.elroria.actionRTS.contexts.main.rateme.view.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.rateme.controller.commands
{
    public class OpenRateMeDialogCommand : Command
    {
        #region Inject

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        /// <summary>
        /// Filled from the signal's System.Action payload. It may be null, which the mediators
        /// check before calling.
        /// </summary>
        [Inject]
        public System.Action CallbackNavigationSystem { get; set; }

        #endregion

        public override void Execute()
        {
            OpenDialogSignal.Dispatch(new OpenDialogVO(
                new ScreenIdentifier("RateMeDialog", "Default"),
                new RateMeDialogPropertiesVO
                {
                    CallbackNavigationSystem = CallbackNavigationSystem
                }),
                DialogPriority.ForceForeground);
        }
    }
}
