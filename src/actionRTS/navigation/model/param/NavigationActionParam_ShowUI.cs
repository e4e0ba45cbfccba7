/*
 * A parameter for the ShowUI action with two flags for the retreat and cancel buttons; both
 * default to false until set.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_ShowUI : ANavigationActionParam
	{
		public override NavigationActionType Type { get { return NavigationActionType.ShowUI; } }
		public bool HideRetreatButton { get; set; }
		public bool HideCancelButton { get; set; }
	}
}
