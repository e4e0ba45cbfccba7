/*
 * Pairs a settable TargetObject with a Type fixed at NavigationActionType.Highlight, so each
 * instance describes one highlight step.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_Highlight : ANavigationActionParam
	{
		public NavigationActionTargetObject TargetObject { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.Highlight; } }
	}
}
