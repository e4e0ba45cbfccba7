/*
 * Builds and opens warning dialogs on the ConfirmationDialog screen, each with the warning title,
 * a given body text id and one button.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.utils
{
    public static class DialogUtil
    {
        /// <summary>
        /// Button text defaults to generic_button_okay and the callback may be null; the result is
        /// only built here, not dispatched.
        /// </summary>
        public static OpenDialogVO GetWarningDialogOpenVo(string errorTextId, string buttonTextId = "generic_button_okay", System.Action callback = null)
        {
            return new OpenDialogVO(new ScreenIdentifier("ConfirmationDialog", "Default"),
                new ConfirmationDialogPropertiesVO("warning_dialog_title", errorTextId,
                    new List<ConfirmationButtonVO>() { new ConfirmationButtonVO(buttonTextId, false, callback) }));
        }

        /// <summary>
        /// Shows a warning dialog with the text in front of any other dialog.
        /// </summary>
        public static void OpenWarningDialog(OpenDialogSignal openDialogSignal, string errorTextId)
        {
            // Uses the default button text and no button callback, and dispatches at
            // ForceForeground priority.
            openDialogSignal.Dispatch(GetWarningDialogOpenVo(errorTextId), DialogPriority.ForceForeground);
        }
    }
}
