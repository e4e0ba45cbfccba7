/*
 * Refreshes any open current-processes dialogs. It rebuilds the properties with the inherited
 * GetProperties and pushes them into every open dialog registered under the default
 * current-processes screen id. It then signals an update for that id.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class UpdateCurrentProcessesDialogCommand : OpenCurrentProcessesDialogCommand
    {
        [Inject]
        public IDialogService DialogService { get; set; }
        [Inject]
        public UpdateDialogSignal UpdateDialogSignal { get; set; }
        
        public override void Execute()
        {
            var properties = GetProperties();
            var screenId = new ScreenIdentifier(ScreenIdentifier.Dialog.CurrentProcessesDialog, "Default");
            var vo = new OpenDialogVO(screenId, properties);
            
            var openedDialogs = DialogService.Get(screenId);
            // When no such dialog is open, nothing is replaced, but the update signal below is
            // still dispatched.
            if (openedDialogs != null)
            {
                for (int i = 0; i < openedDialogs.Count; i++)
                {
                    var dialogVo = openedDialogs[i];
                    // Every open instance receives the same freshly built VO.
                    dialogVo.ReplaceContents(vo);
                }
            }
            
            UpdateDialogSignal.Dispatch(screenId);
        }
    }
}
