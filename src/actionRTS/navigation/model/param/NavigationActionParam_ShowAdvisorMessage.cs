/*
 * Holds a list of text IDs for an advisor-message step; the list is not created here, so TextIDs
 * stays null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_ShowAdvisorMessage : ANavigationActionParam
	{
		public List<string> TextIDs { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.ShowAdvisorMessage; } }
	}
}
