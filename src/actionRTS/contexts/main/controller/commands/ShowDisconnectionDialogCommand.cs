/*
 * Tells the player the connection was lost, using a forced-foreground warning dialog. The dialog's
 * button restarts the game flow through the Reset scene.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class ShowDisconnectionDialogCommand : Command
    {
        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }
        
        public override void Execute()
        {
            
            // ForceForeground puts the dialog in front of any other dialog, and
            // OnOkayButtonPressed is handed to DialogUtil as the button's callback.
            OpenDialogSignal.Dispatch(DialogUtil.GetWarningDialogOpenVo("alert_connectionLost_dialog_text", "generic_button_reconnect", OnOkayButtonPressed), DialogPriority.ForceForeground);
        }
        
        private void OnOkayButtonPressed()
        {
            // LoadSceneCommand sends Reset to LoadResetScene regardless of the DallaBex state, so
            // this reload works even while disconnected.
            LoadSceneSignal.Dispatch(SceneEnum.Reset, new Dictionary<string, object>(), true);
        }
    }
}
