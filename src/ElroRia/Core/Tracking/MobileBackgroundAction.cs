/*
 * Two app focus transitions: moving to the background (0) and regaining focus (1).
 */
namespace Elroria.Core.Tracking
{
	public enum MobileBackgroundAction
	{
		MOVED_TO_BACKGROUND,
		RESTORED_FOCUS
	}
}
