/*
 * Combines a target object with a float rotation for an arrow-showing step; Rotation starts at 0
 * and Type is fixed at ShowArrow.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_ShowArrow : ANavigationActionParam
	{
		public float Rotation { get; set; }
		public NavigationActionTargetObject TargetObject { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.ShowArrow; } }
	}
}
