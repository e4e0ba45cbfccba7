/*
 * Opens the health bar panel by dispatching an open-panel request for the HealthBarPanel screen in
 * its Default variant on the world layer. The properties' Buildings list is left unset.
 */
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.healthbars.controller.commands
{
	public class InitHealthBarUICommand : Command
	{
		[Inject]
		public OpenPanelSignal OpenPanelSignal { get; set; }

		public override void Execute()
		{
			ScreenIdentifier healthBarScreen = new ScreenIdentifier("HealthBarPanel", "Default");
			OpenPanelVO openHealthBarPanelVO = new OpenPanelVO(healthBarScreen, new HealthBarPanelPropertiesVO() , PanelLayerType.World);
			
			OpenPanelSignal.Dispatch(openHealthBarPanelVO);
		}
	}
}
