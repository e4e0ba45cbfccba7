/*
 * Carries a dialog name and screen properties for an open-dialog step; both are reference
 * properties left null until the caller assigns them, and Type is fixed.
 */
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_OpenDialog : ANavigationActionParam
	{
		public string DialogName { get; set; }
		public IScreenPropertiesVO ScreenProperties { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.OpenDialog; } }
	}
}
