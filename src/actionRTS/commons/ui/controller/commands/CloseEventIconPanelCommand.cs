/*
 * Closes the event icon panel by dispatching the shared close signal with that panel's key and the
 * "Default" variant.
 */
using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.commons.ui.view.views;
using strange.extensions.command.impl;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class CloseEventIconPanelCommand : Command
	{
		[Inject]
		public ClosePanelSignal ClosePanelSignal { get; set; }

		public override void Execute()
		{
			ClosePanelSignal.Dispatch(new ScreenIdentifier(PanelConstants.EventIconPanel, "Default"));
		}
	}
}
