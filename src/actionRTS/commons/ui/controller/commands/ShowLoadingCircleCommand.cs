/*
 * Opens the loading circle panel on the Loading layer with a new LoadingCirclePropertiesVO that
 * carries no values set by this command.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class ShowLoadingCircleCommand : Command
	{
		#region Injection

		[Inject]
		public OpenPanelSignal OpenPanelSignal { get; set; }

		#endregion
		
		public override void Execute()
		{
			var owner = new LoadingCirclePropertiesVO();
			OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(ScreenIdentifier.Panel.LoadingCirclePanel, "Default"), owner, PanelLayerType.Loading));
		}
	}
}
