/*
 * Opens the prime days dialog with the current prime days model and marks it in the service as
 * already displayed.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenPrimeDaysDialogCommand : Command
    {

        public OpenPrimeDaysDialogCommand()
        { }

        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            PrimeDaysDialogPropertiesVO initProps = new PrimeDaysDialogPropertiesVO
            {
                PrimeDaysModel = PrimeDaysService.GetPrimeDaysInfo()
            };

            // The flag is set before dispatch, and with Enqueue priority the dialog may wait
            // behind others while already counting as displayed.
            PrimeDaysService.AlreadyDisplayedDialog = true;

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PrimeDayDialog", "Default"), initProps), DialogPriority.Enqueue);
        }
    }
}
