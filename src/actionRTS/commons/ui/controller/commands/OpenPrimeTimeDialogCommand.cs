/*
 * Opens the prime time dialog with the current prime time model and the own player's name, and
 * records in the service that the dialog was displayed.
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
    public class OpenPrimeTimeDialogCommand : Command
    {

        public OpenPrimeTimeDialogCommand()
        { }

        [Inject]
        public IPrimeTimeService PrimeTimeService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        public override void Execute()
        {
            PrimeTimeDialogPropertiesVO initProps = new PrimeTimeDialogPropertiesVO
            {
                PrimeTimeModel = PrimeTimeService.GetPrimeTimeInfo(),
                PlayerName = GameEntityService.GetOwnPlayer().Name
            };

            // Marked as displayed before dispatch; Enqueue lets the dialog wait behind other
            // dialogs instead of forcing it to the front.
            PrimeTimeService.AlreadyDisplayedDialog = true;

            OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PrimetimeDialog", "Default"), initProps), DialogPriority.Enqueue);
        }
    }
}
