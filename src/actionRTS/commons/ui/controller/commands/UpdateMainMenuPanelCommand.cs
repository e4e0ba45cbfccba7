/*
 * Refreshes the main menu panel if it is open. The inherited CreateVO builds the panel data, the
 * panel service replaces the shown panel's contents with it, and a confirmation signal follows.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class UpdateMainMenuPanelCommand : OpenMainMenuPanelCommand
    {
        [Inject]
        public IPanelService PanelService { get; set; }
        [Inject]
        public UpdatePanelConfirmSignal UpdatePanelConfirmSignal { get; set; }
		
        public override void Execute()
        {
            var vo = CreateVO();
	
            // When the panel is absent, nothing is opened and no signal is sent.
            if (PanelService.Contains(vo.Id))
            {
                PanelService.ReplaceContents(vo);
                UpdatePanelConfirmSignal.Dispatch(vo);
            }
        }
    }
}
