/*
 * Holds the NavigationGameEventType for a wait step; the property is set by the caller and holds
 * the enum's zero value until then.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_WaitForGameEvent : ANavigationActionParam
	{
		public NavigationGameEventType GameEventType { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.WaitForGameEvent; } }
	}
}
