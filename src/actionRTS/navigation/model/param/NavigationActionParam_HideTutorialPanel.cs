/*
 * A parameter with no data of its own, exposing only a constant value from its overridden Type
 * getter.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_HideTutorialPanel : ANavigationActionParam
	{
		public override NavigationActionType Type { get { return NavigationActionType.CloseTutorialPanel; } }
	}
}
