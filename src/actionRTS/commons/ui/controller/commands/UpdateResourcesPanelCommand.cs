/*
 * Refreshes an open resources panel with a new snapshot from the inherited GetProperties,
 * replacing its contents and confirming the update. When the panel is not registered with the
 * panel service, nothing happens.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class UpdateResourcesPanelCommand : OpenResourcesPanelCommand
	{
		[Inject]
		public IPanelService PanelService { get; set; }

		[Inject]
		public UpdatePanelConfirmSignal UpdatePanelConfirmSignal { get; set; }
		
		public override void Execute()
		{
			var properties = GetProperties();
			var vo = new OpenPanelVO(new ScreenIdentifier(ScreenIdentifier.Panel.ResourcesPanel, "Default"), properties, PanelLayerType.HUD);
			
			if (PanelService.Contains(vo.Id))
			{
				PanelService.ReplaceContents(vo);
				UpdatePanelConfirmSignal.Dispatch(vo);
			}
		}
	}
}
