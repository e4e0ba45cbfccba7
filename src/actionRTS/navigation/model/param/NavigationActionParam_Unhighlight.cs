/*
 * Pairs a settable TargetObject with a Type fixed at NavigationActionType.Unhighlight, so one
 * instance describes one unhighlight step.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_Unhighlight : ANavigationActionParam
	{
		public NavigationActionTargetObject TargetObject { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.Unhighlight; } }
	}
}
