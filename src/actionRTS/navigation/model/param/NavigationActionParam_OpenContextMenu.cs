/*
 * Describes an open-context-menu navigation step by a ServerEntityKey and a slot number; both are
 * plain settable properties, SlotId is 0 until assigned, and Type is fixed.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_OpenContextMenu : ANavigationActionParam
	{
		public ServerEntityKey ModelUniqueId { get; set; }
		public int SlotId { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.OpenContextMenu; } }
	}
}
