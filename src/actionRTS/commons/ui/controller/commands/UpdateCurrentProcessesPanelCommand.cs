/*
 * Rebuilds the current-processes panel properties with the inherited GetProperties. Only when that
 * panel is already registered with the panel service does it swap in the new contents and confirm
 * the update.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class UpdateCurrentProcessesPanelCommand : OpenCurrentProcessesPanelCommand
    {
        [Inject]
        public IPanelService PanelService { get; set; }

        [Inject]
        public UpdatePanelConfirmSignal UpdatePanelConfirmSignal { get; set; }

        public override void Execute()
        {
            var properties = GetProperties();
            var vo = new OpenPanelVO(new ScreenIdentifier(ScreenIdentifier.Panel.CurrentProcessesPanel, "Default"), properties, PanelLayerType.HUD);
            
            // A panel that is not registered is not opened here, and the command then does
            // nothing.
            if (PanelService.Contains(vo.Id))
            {
                PanelService.ReplaceContents(vo);
                UpdatePanelConfirmSignal.Dispatch(vo);
            }
        }
    }
}
