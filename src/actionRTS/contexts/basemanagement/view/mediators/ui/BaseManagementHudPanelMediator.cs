/*
 * Binds BaseManagementHudPanelView to the panel mediator base and adds no asset, register or
 * remove handling of its own.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
	public class BaseManagementHudPanelMediator : PanelMediator<BaseManagementHudPanelView>
	{
		protected override void OnAssetsLoaded()
		{
		}

		protected override void OnPanelRegister()
		{
		}

		protected override void OnPanelRemove()
		{
		}
	}
}
