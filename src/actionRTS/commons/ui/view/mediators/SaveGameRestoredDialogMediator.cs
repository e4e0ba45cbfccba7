/*
 * Shows the save-restored dialog. Its OK callback is wired on each properties update because it
 * needs those properties: it closes the dialog, then runs the optional OnRestoreOkTapped action.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class SaveGameRestoredDialogMediator : DialogMediator<SaveGameRestoredDialogView, SaveGameRestoredDialogPropertiesVO>
    {
        protected override void OnDialogRegister()
        {
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(SaveGameRestoredDialogPropertiesVO newScreenProperties)
        {
            View.InitCallbacks(() =>
            {
                Close();

                // The action is optional; a null value just closes the dialog.
                if (newScreenProperties.OnRestoreOkTapped != null)
                {
                    newScreenProperties.OnRestoreOkTapped();
                }
            });
        }
    }
}
