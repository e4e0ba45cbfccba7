/*
 * Holds the target object for a camera-focus navigation step; Type is fixed at
 * NavigationActionType.FocusCamera and TargetObject stays null until the caller sets it.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_FocusCamera : ANavigationActionParam
	{
		public NavigationActionTargetObject TargetObject { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.FocusCamera; } }
	}
}
