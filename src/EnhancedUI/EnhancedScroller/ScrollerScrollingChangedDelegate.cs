/*
 * Callback with the scroller and a flag for whether it is now scrolling.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
}
