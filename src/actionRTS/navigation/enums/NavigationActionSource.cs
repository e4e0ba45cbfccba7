/*
 * What started a navigation step: a tutorial, a teaching or a show-me request.
 */
namespace com.elroria.actionRTS.navigation.enums
{
	public enum NavigationActionSource
	{
		Tutorial,
		Teaching,
		ShowMe
	}
}
