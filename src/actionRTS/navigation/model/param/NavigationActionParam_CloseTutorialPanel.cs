/*
 * A navigation action parameter with no data, whose Type getter returns
 * NavigationActionType.CloseTutorialPanel every time it is read.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_CloseTutorialPanel : ANavigationActionParam
	{
		public override NavigationActionType Type { get { return NavigationActionType.CloseTutorialPanel; } }
	}
}
