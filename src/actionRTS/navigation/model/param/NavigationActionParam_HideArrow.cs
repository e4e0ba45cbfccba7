/*
 * Pairs a settable TargetObject with a Type fixed at NavigationActionType.HideArrow, so one
 * instance describes one arrow-hiding step.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_HideArrow : ANavigationActionParam
	{
		public NavigationActionTargetObject TargetObject { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.HideArrow; } }
	}
}
