/*
 * Opens the text alert panel on the foreground layer, using the alert type and text from the
 * injected ShowTextAlertVO.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class ShowTextAlertCommand : Command
	{
		#region Injection

		[Inject]
		public OpenPanelSignal OpenPanelSignal { get; set; }
		
		[Inject]
		public ShowTextAlertVO Params { get; set; }
		
		#endregion

		public override void Execute()
		{
			// An alert whose text id is null or empty is not shown and only logs a user interface
			// warning, so blank alerts never reach the panel.
			if (!string.IsNullOrEmpty(Params.Text.TextId))
			{
				OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(ScreenIdentifier.Panel.TextAlertPanel, "Default"), 
					new TextAlertPropertiesVO{ AlertType = Params.Type, 
						AlertTextVO = Params.Text }, 
					PanelLayerType.Foreground));
			}
			else
			{
				GGLog.LogWarning("Alert Message is Empty, Ignoring!", LogMessageType.UserInterface);
			}
		} 
	}
}
