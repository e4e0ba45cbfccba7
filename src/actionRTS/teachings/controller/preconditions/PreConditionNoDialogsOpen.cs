/*
 * Precondition that passes whenever the dialog service reports no current dialog.
 */
using com.elroria.actionRTS.ui.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    /// <summary>
    /// Waits until there's no dialog open.
    /// </summary>
    public class PreConditionNoDialogsOpen : IPreConditionValidator
    {
        private readonly IDialogService dialogService;

        public PreConditionNoDialogsOpen(IDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        /// <summary>
        /// The setter is public, but this class never assigns it, so it stays null unless set from
        /// outside.
        /// </summary>
        public object Target { get; set; }

        public bool Validate()
        {
            if (dialogService.CurrentDialog == null)
            {
                return true;
            }

            return false;
        }
    }
}
