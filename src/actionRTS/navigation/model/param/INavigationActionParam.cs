/*
 * Common parameters of a navigation action: its type, and whether to wait for it to finish.
 */
using com.elroria.actionRTS.navigation.enums;

namespace com.elroria.actionRTS.navigation.model.param
{
	public interface INavigationActionParam
	{
		NavigationActionType Type { get; }
		bool WaitUntilActionIsFinished { get; }
	}
}
