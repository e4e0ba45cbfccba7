/*
 * Opens the private offer chest dialog when the service reports that one exists. It sends a new
 * OpenDialogVO with empty chest properties through OpenDialogSignal at DialogPriority.Enqueue.
 */
using com.elroria.actionRTS.privateoffers.controller.commands.services;
using com.elroria.actionRTS.privateoffers.model.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.privateoffers.controller.commands
{
    public class OpenPrivateOfferChestDialogCommand : Command
    {
        #region Inject

        [Inject]
        public IPrivateOfferChestsService PrivateOfferChestsService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        #endregion

        public override void Execute()
        {
            if (PrivateOfferChestsService.HasDialog)
            {
                var properties = new PrivateOfferChestDialogPropertiesVO();
                // The flag is set before dispatch so that CheckPrivateOfferChestCommand stops
                // announcing this event. UpdatePrivateOfferChest clears the flag only when the
                // event id changes.
                PrivateOfferChestsService.AlreadyDisplayedDialog = true;
                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier(string.Empty, "Default"), properties), DialogPriority.Enqueue);
            }
        }
    }
}
