/*
 * Where the advisor is placed; Bottom is 0, the default.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationActionAdvisorPosition
	{
		Bottom,
		Up,
		Center
	}
}
