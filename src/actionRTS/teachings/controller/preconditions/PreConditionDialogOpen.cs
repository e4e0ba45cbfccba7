/*
 * Precondition that compares the dialog service's current dialog identifier against one fixed at
 * construction.
 */
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Checks if the dialog with given identifier is open.
    /// </summary>
    public class PreConditionDialogOpen : IPreConditionValidator
    {
        private readonly ScreenIdentifier dialogId;
        private readonly IDialogService dialogService;

        public PreConditionDialogOpen(ScreenIdentifier dialogId, IDialogService dialogService)
        {
            this.dialogId = dialogId;
            this.dialogService = dialogService;
        }

        /// <summary>
        /// Never assigned by this class, so it stays null.
        /// </summary>
        public object Target { get; private set; }

        public bool Validate()
        {
            // A null current dialog means nothing is open, so the check fails without reading an
            // Id.
            if (dialogService.CurrentDialog != null && dialogService.CurrentDialog.Id == dialogId)
            {
                return true;
            }
            return false;
        }
    }
}
