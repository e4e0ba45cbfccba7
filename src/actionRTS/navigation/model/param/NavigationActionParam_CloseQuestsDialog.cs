/*
 * Carries no data beyond its Type, which always returns NavigationActionType.CloseQuestsDialog for
 * this parameter.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_CloseQuestsDialog : ANavigationActionParam
	{
		public override NavigationActionType Type { get { return NavigationActionType.CloseQuestsDialog; } }
	}
}
